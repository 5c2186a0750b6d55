// Stand-in for the engine's collision geometry: world shapes and the point, overlap, ray and sweep tests.
using System;

namespace UnityEngine
{
    /// <summary>A collider's shape in world space: an oriented box, or a capsule (a sphere when P0 == P1).</summary>
    internal struct PhysicsShape
    {
        /// <summary>
        /// Only oriented boxes and capsules (a sphere being a capsule whose ends coincide) can be
        /// described here, so every query in this stub works on those two kinds alone, unlike
        /// Unity, whose physics also has mesh, terrain and wheel colliders.
        /// </summary>
        public bool IsBox;
        public Vector3 Center;
        public Vector3 Axis0;
        public Vector3 Axis1;
        public Vector3 Axis2;
        public Vector3 HalfExtents;
        public Vector3 P0;
        public Vector3 P1;
        public float Radius;
        public float BoundsRadius;

        public static PhysicsShape Box(Vector3 center, Quaternion rotation, Vector3 halfExtents)
        {
            PhysicsShape shape = new PhysicsShape();
            shape.IsBox = true;
            shape.Center = center;
            shape.Axis0 = rotation * Vector3.right;
            shape.Axis1 = rotation * Vector3.up;
            shape.Axis2 = rotation * Vector3.forward;
            shape.HalfExtents = halfExtents;
            shape.BoundsRadius = halfExtents.magnitude;
            return shape;
        }

        public static PhysicsShape Capsule(Vector3 p0, Vector3 p1, float radius)
        {
            PhysicsShape shape = new PhysicsShape();
            shape.IsBox = false;
            shape.Center = (p0 + p1) * 0.5f;
            shape.P0 = p0;
            shape.P1 = p1;
            shape.Radius = radius;
            shape.BoundsRadius = (p1 - p0).magnitude * 0.5f + radius;
            return shape;
        }

        public readonly PhysicsShape Moved(Vector3 offset)
        {
            PhysicsShape shape = this;
            shape.Center += offset;
            shape.P0 += offset;
            shape.P1 += offset;
            return shape;
        }

        public readonly Vector3 Axis(int i)
        {
            return i == 0 ? Axis0 : (i == 1 ? Axis1 : Axis2);
        }

        public readonly float Half(int i)
        {
            return i == 0 ? HalfExtents.x : (i == 1 ? HalfExtents.y : HalfExtents.z);
        }

        /// <summary>Half the thinnest extent: how far it may move in one go without passing through things.</summary>
        public readonly float Thickness
        {
            get
            {
                return IsBox ? Mathf.Min(HalfExtents.x, Mathf.Min(HalfExtents.y, HalfExtents.z)) : Radius;
            }
        }

        /// <summary>Half the extent along a unit axis.</summary>
        public readonly float ProjectedRadius(Vector3 axis)
        {
            return Mathf.Abs(Vector3.Dot(Axis0, axis)) * HalfExtents.x
                + Mathf.Abs(Vector3.Dot(Axis1, axis)) * HalfExtents.y
                + Mathf.Abs(Vector3.Dot(Axis2, axis)) * HalfExtents.z;
        }

        public readonly Vector3 ToLocal(Vector3 point)
        {
            Vector3 d = point - Center;
            return new Vector3(Vector3.Dot(d, Axis0), Vector3.Dot(d, Axis1), Vector3.Dot(d, Axis2));
        }

        public readonly Vector3 ToWorld(Vector3 local)
        {
            return Center + Axis0 * local.x + Axis1 * local.y + Axis2 * local.z;
        }
    }

    internal static class PhysicsGeometry
    {
        /// <summary>Overlaps shallower than this do not count, so resting contacts computed exactly stay apart.</summary>
        public const float MinDepth = 1e-5f;

        private const float ContactDistance = 1e-4f;

        public static bool BoundsOverlap(in PhysicsShape a, in PhysicsShape b, float margin)
        {
            float reach = a.BoundsRadius + b.BoundsRadius + margin;
            return (a.Center - b.Center).sqrMagnitude <= reach * reach;
        }

        public static float Sqrt(float value)
        {
            return MathF.Sqrt(Mathf.Max(value, 0f));
        }

        private static float Clamp01(float value)
        {
            return Mathf.Clamp(value, 0f, 1f);
        }

        private static float Component(Vector3 v, int i)
        {
            return i == 0 ? v.x : (i == 1 ? v.y : v.z);
        }

        // ---- closest points ----

        public static Vector3 ClosestPointOnSegment(Vector3 a, Vector3 b, Vector3 point, out float t)
        {
            Vector3 ab = b - a;
            float length2 = ab.sqrMagnitude;
            t = length2 < 1e-12f ? 0f : Clamp01(Vector3.Dot(point - a, ab) / length2);
            return a + ab * t;
        }

        public static Vector3 ClosestPointOnBox(in PhysicsShape box, Vector3 point, out bool inside)
        {
            Vector3 local = box.ToLocal(point);
            Vector3 h = box.HalfExtents;
            Vector3 clamped = new Vector3(
                Mathf.Clamp(local.x, -h.x, h.x),
                Mathf.Clamp(local.y, -h.y, h.y),
                Mathf.Clamp(local.z, -h.z, h.z));
            inside = clamped.x == local.x && clamped.y == local.y && clamped.z == local.z;
            return inside ? point : box.ToWorld(clamped);
        }

        /// <summary>The point of the shape nearest to point; point itself when inside.</summary>
        public static Vector3 ClosestPoint(in PhysicsShape shape, Vector3 point)
        {
            if (shape.IsBox)
            {
                return ClosestPointOnBox(shape, point, out bool _);
            }

            Vector3 onSegment = ClosestPointOnSegment(shape.P0, shape.P1, point, out float _);
            Vector3 offset = point - onSegment;
            float distance = offset.magnitude;
            if (distance <= shape.Radius)
            {
                return point;
            }
            return onSegment + offset * (shape.Radius / distance);
        }

        public static float DistanceToPoint(in PhysicsShape shape, Vector3 point)
        {
            if (shape.IsBox)
            {
                return (point - ClosestPointOnBox(shape, point, out bool _)).magnitude;
            }

            Vector3 onSegment = ClosestPointOnSegment(shape.P0, shape.P1, point, out float _);
            return Mathf.Max((point - onSegment).magnitude - shape.Radius, 0f);
        }

        /// <summary>Closest points of segments p1-q1 and p2-q2; returns their squared distance.</summary>
        public static float ClosestPointsSegmentSegment(
            Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
        {
            Vector3 d1 = q1 - p1;
            Vector3 d2 = q2 - p2;
            Vector3 r = p1 - p2;
            float a = Vector3.Dot(d1, d1);
            float e = Vector3.Dot(d2, d2);
            float f = Vector3.Dot(d2, r);
            float s;
            float t;
            const float epsilon = 1e-12f;

            if (a <= epsilon && e <= epsilon)
            {
                s = 0f;
                t = 0f;
            }
            else if (a <= epsilon)
            {
                s = 0f;
                t = Clamp01(f / e);
            }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e <= epsilon)
                {
                    t = 0f;
                    s = Clamp01(-c / a);
                }
                else
                {
                    float b = Vector3.Dot(d1, d2);
                    float denominator = a * e - b * b;
                    s = denominator > 1e-9f * a * e ? Clamp01((b * f - c * e) / denominator) : 0f;
                    t = (b * s + f) / e;
                    if (t < 0f)
                    {
                        t = 0f;
                        s = Clamp01(-c / a);
                    }
                    else if (t > 1f)
                    {
                        t = 1f;
                        s = Clamp01((b - c) / a);
                    }
                }
            }

            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
            return (c1 - c2).sqrMagnitude;
        }

        /// <summary>Whether segment a-b enters the box, and the fraction along it where it does.</summary>
        private static bool SegmentIntersectsBox(in PhysicsShape box, Vector3 a, Vector3 b, out float enter)
        {
            Vector3 la = box.ToLocal(a);
            Vector3 d = box.ToLocal(b) - la;
            float tMin = 0f;
            float tMax = 1f;
            enter = 0f;

            for (int i = 0; i < 3; i++)
            {
                if (!Slab(Component(la, i), Component(d, i), box.Half(i), out float t1, out float t2))
                {
                    return false;
                }
                tMin = Mathf.Max(tMin, t1);
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax)
                {
                    return false;
                }
            }

            enter = tMin;
            return true;
        }

        /// <summary>
        /// Where the line origin + t·direction crosses the slab -half..half of one box axis: t1 &lt;= t2, or
        /// -infinity and +infinity when it runs along the slab inside it; false when it runs along it outside.
        /// </summary>
        private static bool Slab(float origin, float direction, float half, out float t1, out float t2)
        {
            t1 = float.NegativeInfinity;
            t2 = float.PositiveInfinity;
            if (Mathf.Abs(direction) < 1e-12f)
            {
                return !(origin < -half || origin > half);
            }

            t1 = (-half - origin) / direction;
            t2 = (half - origin) / direction;
            if (t1 > t2)
            {
                float swap = t1;
                t1 = t2;
                t2 = swap;
            }
            return true;
        }

        /// <summary>
        /// Distance between segment a-b and a box with the closest points; 0 when the segment
        /// enters the box. Outside, the nearest pair lies at an end of the segment or on a box edge.
        /// </summary>
        public static float SegmentBoxDistance(
            in PhysicsShape box, Vector3 a, Vector3 b, out Vector3 onSegment, out Vector3 onBox)
        {
            if (SegmentIntersectsBox(box, a, b, out float enter))
            {
                onSegment = a + (b - a) * enter;
                onBox = onSegment;
                return 0f;
            }

            onSegment = a;
            onBox = ClosestPointOnBox(box, a, out bool _);
            float best = (onBox - a).sqrMagnitude;

            Vector3 toB = ClosestPointOnBox(box, b, out bool _);
            float distanceB = (toB - b).sqrMagnitude;
            if (distanceB < best)
            {
                best = distanceB;
                onSegment = b;
                onBox = toB;
            }

            if ((b - a).sqrMagnitude > 1e-12f)
            {
                for (int i = 0; i < 3; i++)
                {
                    int j = (i + 1) % 3;
                    int k = (i + 2) % 3;
                    Vector3 along = box.Axis(i) * box.Half(i);
                    for (int sj = -1; sj <= 1; sj += 2)
                    {
                        for (int sk = -1; sk <= 1; sk += 2)
                        {
                            Vector3 middle = box.Center + box.Axis(j) * (box.Half(j) * sj) + box.Axis(k) * (box.Half(k) * sk);
                            float distance = ClosestPointsSegmentSegment(
                                a, b, middle - along, middle + along, out Vector3 c1, out Vector3 c2);
                            if (distance < best)
                            {
                                best = distance;
                                onSegment = c1;
                                onBox = c2;
                            }
                        }
                    }
                }
            }

            return Sqrt(best);
        }

        /// <summary>Distance between a shape and segment a-b, with the nearest point of the shape (inside it when they meet).</summary>
        public static float SegmentDistance(
            in PhysicsShape shape, Vector3 a, Vector3 b, out Vector3 onShape, out Vector3 onSegment)
        {
            if (shape.IsBox)
            {
                return SegmentBoxDistance(shape, a, b, out onSegment, out onShape);
            }

            float distance = Sqrt(ClosestPointsSegmentSegment(
                a, b, shape.P0, shape.P1, out onSegment, out Vector3 core));
            onShape = ClosestPoint(shape, onSegment);
            return Mathf.Max(distance - shape.Radius, 0f);
        }

        // ---- penetration ----

        /// <summary>
        /// Whether two shapes overlap; direction (unit) and depth move a out of b.
        /// </summary>
        public static bool Penetration(in PhysicsShape a, in PhysicsShape b, out Vector3 direction, out float depth)
        {
            bool overlapping;
            if (!a.IsBox && !b.IsBox)
            {
                overlapping = CapsuleCapsule(a, b, out direction, out depth);
            }
            else if (!a.IsBox)
            {
                overlapping = CapsuleBox(a, b, out direction, out depth);
            }
            else if (!b.IsBox)
            {
                overlapping = CapsuleBox(b, a, out direction, out depth);
                direction = -direction;
            }
            else
            {
                overlapping = BoxBox(a, b, out direction, out depth);
            }

            if (!overlapping || depth <= MinDepth)
            {
                direction = Vector3.zero;
                depth = 0f;
                return false;
            }
            return true;
        }

        private static bool CapsuleCapsule(in PhysicsShape a, in PhysicsShape b, out Vector3 direction, out float depth)
        {
            float distance2 = ClosestPointsSegmentSegment(a.P0, a.P1, b.P0, b.P1, out Vector3 onA, out Vector3 onB);
            float reach = a.Radius + b.Radius;
            direction = Vector3.zero;
            depth = 0f;
            if (distance2 >= reach * reach)
            {
                return false;
            }

            float distance = Sqrt(distance2);
            if (distance > 1e-6f)
            {
                direction = (onA - onB) / distance;
            }
            else
            {
                // The cores cross: leave across both axes, else away from the other centre, else up.
                Vector3 across = Vector3.Cross(a.P1 - a.P0, b.P1 - b.P0);
                Vector3 apart = a.Center - b.Center;
                direction = across.sqrMagnitude > 1e-12f ? across.normalized
                    : (apart.sqrMagnitude > 1e-12f ? apart.normalized : Vector3.up);
                if (Vector3.Dot(direction, apart) < 0f)
                {
                    direction = -direction;
                }
            }
            depth = reach - distance;
            return true;
        }

        private static bool CapsuleBox(in PhysicsShape capsule, in PhysicsShape box, out Vector3 direction, out float depth)
        {
            direction = Vector3.zero;
            depth = 0f;
            float distance = SegmentBoxDistance(box, capsule.P0, capsule.P1, out Vector3 onSegment, out Vector3 onBox);
            if (distance > 1e-6f)
            {
                if (distance >= capsule.Radius)
                {
                    return false;
                }
                direction = (onSegment - onBox) / distance;
                depth = capsule.Radius - distance;
                return true;
            }

            // The core segment reaches into the box: the shallowest way out over the box's axes
            // and the axes across the segment.
            Vector3 segment = capsule.P1 - capsule.P0;
            float best = float.PositiveInfinity;
            for (int i = 0; i < 6; i++)
            {
                Vector3 axis;
                if (i < 3)
                {
                    axis = box.Axis(i);
                }
                else
                {
                    axis = Vector3.Cross(segment, box.Axis(i - 3));
                    if (axis.sqrMagnitude < 1e-10f)
                    {
                        continue;
                    }
                    axis = axis.normalized;
                }

                float boxCenter = Vector3.Dot(box.Center, axis);
                float boxRadius = box.ProjectedRadius(axis);
                float s0 = Vector3.Dot(capsule.P0, axis);
                float s1 = Vector3.Dot(capsule.P1, axis);
                float capsuleMin = Mathf.Min(s0, s1) - capsule.Radius;
                float capsuleMax = Mathf.Max(s0, s1) + capsule.Radius;
                float outPositive = boxCenter + boxRadius - capsuleMin;
                float outNegative = capsuleMax - (boxCenter - boxRadius);
                if (outPositive < best)
                {
                    best = outPositive;
                    direction = axis;
                }
                if (outNegative < best)
                {
                    best = outNegative;
                    direction = -axis;
                }
            }
            depth = best;
            return true;
        }

        /// <summary>The i-th of the 15 separating axes of two boxes: 3 faces each, then 9 edge crosses; false when a cross is degenerate.</summary>
        private static bool BoxAxis(in PhysicsShape a, in PhysicsShape b, int i, out Vector3 axis)
        {
            if (i < 6)
            {
                axis = i < 3 ? a.Axis(i) : b.Axis(i - 3);
                return true;
            }
            axis = Vector3.Cross(a.Axis((i - 6) / 3), b.Axis((i - 6) % 3));
            if (axis.sqrMagnitude < 1e-10f)
            {
                return false;
            }
            axis = axis.normalized;
            return true;
        }

        private static bool BoxBox(in PhysicsShape a, in PhysicsShape b, out Vector3 direction, out float depth)
        {
            direction = Vector3.zero;
            depth = float.PositiveInfinity;
            float bestScore = float.PositiveInfinity;
            Vector3 apart = a.Center - b.Center;

            for (int i = 0; i < 15; i++)
            {
                bool edge = i >= 6;
                if (!BoxAxis(a, b, i, out Vector3 axis))
                {
                    continue;
                }

                float distance = Vector3.Dot(apart, axis);
                float overlap = a.ProjectedRadius(axis) + b.ProjectedRadius(axis) - Mathf.Abs(distance);
                if (overlap <= 0f)
                {
                    return false;
                }

                // Face axes are preferred over edge axes of nearly the same depth.
                float score = edge ? overlap * 1.05f + 1e-4f : overlap;
                if (score < bestScore)
                {
                    bestScore = score;
                    depth = overlap;
                    direction = distance >= 0f ? axis : -axis;
                }
            }
            return true;
        }

        // ---- rays ----

        /// <summary>A ray (unit direction) against a shape; a ray starting inside does not hit it.</summary>
        public static bool Raycast(
            in PhysicsShape shape, Vector3 origin, Vector3 direction, float maxDistance,
            out float distance, out Vector3 normal)
        {
            return shape.IsBox
                ? RaycastBox(shape, origin, direction, maxDistance, out distance, out normal)
                : RaycastCapsule(shape, origin, direction, maxDistance, out distance, out normal);
        }

        private static bool RaycastBox(
            in PhysicsShape box, Vector3 origin, Vector3 direction, float maxDistance,
            out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 local = box.ToLocal(origin);
            Vector3 localDirection = new Vector3(
                Vector3.Dot(direction, box.Axis0), Vector3.Dot(direction, box.Axis1), Vector3.Dot(direction, box.Axis2));

            if (Mathf.Abs(local.x) < box.HalfExtents.x
                && Mathf.Abs(local.y) < box.HalfExtents.y
                && Mathf.Abs(local.z) < box.HalfExtents.z)
            {
                return false;
            }

            float tMin = float.NegativeInfinity;
            float tMax = float.PositiveInfinity;
            int enterAxis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (!Slab(Component(local, i), Component(localDirection, i), box.Half(i), out float t1, out float t2))
                {
                    return false;
                }
                if (t1 > tMin)
                {
                    tMin = t1;
                    enterAxis = i;
                }
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax)
                {
                    return false;
                }
            }

            if (enterAxis < 0 || tMin < 0f || tMin > maxDistance)
            {
                return false;
            }

            distance = tMin;
            normal = Component(localDirection, enterAxis) > 0f ? -box.Axis(enterAxis) : box.Axis(enterAxis);
            return true;
        }

        private static bool RaycastSphere(Vector3 origin, Vector3 direction, Vector3 center, float radius, out float distance)
        {
            Vector3 offset = origin - center;
            float b = Vector3.Dot(offset, direction);
            float c = offset.sqrMagnitude - radius * radius;
            float h = b * b - c;
            distance = 0f;
            if (h < 0f)
            {
                return false;
            }
            distance = -b - Sqrt(h);
            return distance >= 0f;
        }

        private static bool RaycastCapsule(
            in PhysicsShape capsule, Vector3 origin, Vector3 direction, float maxDistance,
            out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            float radius = capsule.Radius;
            Vector3 core = ClosestPointOnSegment(capsule.P0, capsule.P1, origin, out float _);
            if ((origin - core).sqrMagnitude < radius * radius)
            {
                return false;
            }

            // The first entry into the union of the two end spheres and the side of the cylinder.
            float best = float.PositiveInfinity;
            if (RaycastSphere(origin, direction, capsule.P0, radius, out float t0))
            {
                best = t0;
            }
            if (RaycastSphere(origin, direction, capsule.P1, radius, out float t1) && t1 < best)
            {
                best = t1;
            }

            Vector3 ba = capsule.P1 - capsule.P0;
            float baba = Vector3.Dot(ba, ba);
            if (baba > 1e-12f)
            {
                Vector3 oa = origin - capsule.P0;
                float bard = Vector3.Dot(ba, direction);
                float baoa = Vector3.Dot(ba, oa);
                float rdoa = Vector3.Dot(direction, oa);
                float oaoa = Vector3.Dot(oa, oa);
                float a = baba - bard * bard;
                float b = baba * rdoa - baoa * bard;
                float c = baba * oaoa - baoa * baoa - radius * radius * baba;
                float h = b * b - a * c;
                if (a > 1e-12f && h >= 0f)
                {
                    float t = (-b - Sqrt(h)) / a;
                    float y = baoa + t * bard;
                    if (t >= 0f && y > 0f && y < baba && t < best)
                    {
                        best = t;
                    }
                }
            }

            if (best > maxDistance)
            {
                return false;
            }

            distance = best;
            Vector3 point = origin + direction * best;
            Vector3 onCore = ClosestPointOnSegment(capsule.P0, capsule.P1, point, out float _);
            Vector3 outward = point - onCore;
            normal = outward.sqrMagnitude > 1e-12f ? outward.normalized : -direction;
            return true;
        }

        // ---- box sweeps ----

        /// <summary>
        /// Sweeps a box along a unit direction up to maxDistance against a shape. A shape the box
        /// already overlaps reports startsInside (no distance, point or normal); otherwise the
        /// distance travelled, the point of contact on the shape and its normal facing the box.
        /// </summary>
        public static bool SweepBox(
            in PhysicsShape box, Vector3 direction, float maxDistance, in PhysicsShape shape,
            out float distance, out Vector3 point, out Vector3 normal, out bool startsInside)
        {
            return shape.IsBox
                ? SweepBoxBox(box, direction, maxDistance, shape, out distance, out point, out normal, out startsInside)
                : SweepBoxCapsule(box, direction, maxDistance, shape, out distance, out point, out normal, out startsInside);
        }

        private static bool SweepBoxBox(
            in PhysicsShape a, Vector3 direction, float maxDistance, in PhysicsShape b,
            out float distance, out Vector3 point, out Vector3 normal, out bool startsInside)
        {
            distance = 0f;
            point = Vector3.zero;
            normal = Vector3.zero;
            startsInside = false;
            float first = float.NegativeInfinity;
            float last = float.PositiveInfinity;

            for (int i = 0; i < 15; i++)
            {
                if (!BoxAxis(a, b, i, out Vector3 axis))
                {
                    continue;
                }

                float centerA = Vector3.Dot(a.Center, axis);
                float radiusA = a.ProjectedRadius(axis);
                float centerB = Vector3.Dot(b.Center, axis);
                float radiusB = b.ProjectedRadius(axis);
                float gapLow = (centerB - radiusB) - (centerA + radiusA);
                float gapHigh = (centerB + radiusB) - (centerA - radiusA);
                float speed = Vector3.Dot(direction, axis);

                if (Mathf.Abs(speed) < 1e-9f)
                {
                    if (gapLow >= 0f || gapHigh <= 0f)
                    {
                        return false;
                    }
                    continue;
                }

                float enter = gapLow / speed;
                float exit = gapHigh / speed;
                if (enter > exit)
                {
                    float swap = enter;
                    enter = exit;
                    exit = swap;
                }
                if (enter > first)
                {
                    first = enter;
                    normal = speed > 0f ? -axis : axis;
                }
                last = Mathf.Min(last, exit);
                if (first > last)
                {
                    return false;
                }
            }

            if (last <= 0f)
            {
                return false;
            }
            if (first < 0f)
            {
                normal = Vector3.zero;
                startsInside = true;
                return true;
            }
            if (first > maxDistance)
            {
                return false;
            }

            distance = first;
            point = ClosestPointOnBox(b, a.Center + direction * first, out bool _);
            return true;
        }

        private static bool SweepBoxCapsule(
            in PhysicsShape box, Vector3 direction, float maxDistance, in PhysicsShape capsule,
            out float distance, out Vector3 point, out Vector3 normal, out bool startsInside)
        {
            distance = 0f;
            point = Vector3.zero;
            normal = Vector3.zero;
            startsInside = false;

            float travelled = 0f;
            for (int iteration = 0; iteration < 64; iteration++)
            {
                PhysicsShape moved = box.Moved(direction * travelled);
                float gap = SegmentBoxDistance(moved, capsule.P0, capsule.P1, out Vector3 onCore, out Vector3 onBox)
                    - capsule.Radius;
                if (iteration == 0 && gap < -MinDepth)
                {
                    startsInside = true;
                    return true;
                }
                if (gap <= ContactDistance)
                {
                    Vector3 outward = onBox - onCore;
                    normal = outward.sqrMagnitude > 1e-12f ? outward.normalized : -direction;
                    point = onCore + normal * capsule.Radius;
                    distance = travelled;
                    return true;
                }

                // Moving one unit brings the box at most one unit closer, so this never passes the shape.
                travelled += gap;
                if (travelled > maxDistance)
                {
                    return false;
                }
            }
            return false;
        }
    }
}
