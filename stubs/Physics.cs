// Stand-in for the engine's Physics: queries over live colliders, ignored pairs and a simple step with its messages.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        private static readonly HashSet<ColliderPair> s_ignored = new HashSet<ColliderPair>();
        private static HashSet<ColliderPair> s_contacts = new HashSet<ColliderPair>();
        private static HashSet<ColliderPair> s_triggers = new HashSet<ColliderPair>();

        // Colliders of the current step, their bodies and world shapes (parallel lists, reused).
        private static readonly List<Collider> s_colliders = new List<Collider>();
        private static readonly List<Rigidbody> s_owners = new List<Rigidbody>();
        private static readonly List<PhysicsShape> s_shapes = new List<PhysicsShape>();

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        /// <summary>
        /// The engine lets scripts set this value. Here it is fixed at 6, and Simulate never reads
        /// it.
        /// </summary>
        public static int defaultSolverIterations { get; } = 6;

        /// <summary>Forgets ignored pairs and current contacts (Engine.Reset, for tests).</summary>
        internal static void ResetState()
        {
            s_ignored.Clear();
            s_contacts = new HashSet<ColliderPair>();
            s_triggers = new HashSet<ColliderPair>();
            gravity = new Vector3(0f, -9.81f, 0f);
        }

        // ---- ignored pairs ----

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            ColliderPair pair = new ColliderPair(collider1, collider2);
            if (ignore)
            {
                s_ignored.Add(pair);
            }
            else
            {
                s_ignored.Remove(pair);
            }
        }

        public static bool GetIgnoreCollision(Collider collider1, Collider collider2)
        {
            return s_ignored.Count > 0 && s_ignored.Contains(new ColliderPair(collider1, collider2));
        }

        // ---- queries ----

        private static bool Seen(Collider collider, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            if (!collider.enabled)
            {
                return false;
            }
            if ((layerMask & (1 << collider.gameObject.layer)) == 0)
            {
                return false;
            }
            // UseGlobal follows the engine's default setting, under which queries hit triggers.
            return !collider.isTrigger || queryTriggerInteraction != QueryTriggerInteraction.Ignore;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return RaycastNearest(origin, direction, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal, out RaycastHit _);
        }

        public static bool Raycast(
            Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return RaycastNearest(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction, out hitInfo);
        }

        private static bool RaycastNearest(
            Vector3 origin, Vector3 direction, float maxDistance, int layerMask,
            QueryTriggerInteraction queryTriggerInteraction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            if (direction.sqrMagnitude < 1e-12f || !(maxDistance >= 0f))
            {
                return false;
            }
            direction = direction.normalized;

            bool found = false;
            float nearest = maxDistance;
            foreach (Collider collider in Engine.Live<Collider>())
            {
                if (!Seen(collider, layerMask, queryTriggerInteraction))
                {
                    continue;
                }

                PhysicsShape shape = collider.GetShape();
                // Skip shapes whose bounding sphere the ray does not come near.
                float along = Mathf.Clamp(Vector3.Dot(shape.Center - origin, direction), 0f, nearest);
                if ((origin + direction * along - shape.Center).sqrMagnitude > shape.BoundsRadius * shape.BoundsRadius)
                {
                    continue;
                }

                if (PhysicsGeometry.Raycast(shape, origin, direction, nearest, out float distance, out Vector3 normal)
                    && (!found || distance < nearest))
                {
                    found = true;
                    nearest = distance;
                    hitInfo.point = origin + direction * distance;
                    hitInfo.normal = normal;
                    hitInfo.distance = distance;
                    hitInfo.collider = collider;
                }
            }
            return found;
        }

        /// <summary>Every collider within radius of the swept segment, each with the point where the sphere first touches it.</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            direction = direction.sqrMagnitude > 1e-12f ? direction.normalized : Vector3.zero;
            Vector3 end = origin + direction * maxDistance;
            PhysicsShape swept = PhysicsShape.Capsule(origin, end, radius);

            foreach (Collider collider in Engine.Live<Collider>())
            {
                if (!Seen(collider, layerMask, QueryTriggerInteraction.UseGlobal))
                {
                    continue;
                }

                PhysicsShape shape = collider.GetShape();
                if (!PhysicsGeometry.BoundsOverlap(swept, shape, 0f))
                {
                    continue;
                }

                if (PhysicsGeometry.SegmentDistance(shape, origin, end, out Vector3 _, out Vector3 _) > radius)
                {
                    continue;
                }

                // Where the sphere first touches it on the way, found by stepping on by the gap left.
                float travelled = 0f;
                Vector3 onShape = PhysicsGeometry.ClosestPoint(shape, origin);
                for (int iteration = 0; iteration < 32; iteration++)
                {
                    Vector3 sphereCenter = origin + direction * travelled;
                    onShape = PhysicsGeometry.ClosestPoint(shape, sphereCenter);
                    float gap = (sphereCenter - onShape).magnitude - radius;
                    if (gap <= 1e-4f || travelled + gap > maxDistance)
                    {
                        break;
                    }
                    travelled += gap;
                }

                Vector3 outward = origin + direction * travelled - onShape;
                RaycastHit hit = new RaycastHit();
                // When the sphere already touches a collider at the origin, the engine reports
                // point zero, distance 0 and a normal against the sweep. Here the loop stops at
                // once with travelled 0, so the point is the nearest spot on the shape and the
                // normal runs from that spot to the origin.
                hit.point = onShape;
                hit.normal = outward.sqrMagnitude > 1e-12f ? outward.normalized : -direction;
                hit.distance = travelled;
                hit.collider = collider;
                hits.Add(hit);
            }
            return hits.ToArray();
        }

        /// <summary>
        /// Sweeps an oriented box. Colliders the box starts inside are reported the engine's way:
        /// distance 0, point zero, normal against the sweep.
        /// </summary>
        public static int BoxCastNonAlloc(
            Vector3 center, Vector3 halfExtents, Vector3 direction, RaycastHit[] results, Quaternion orientation,
            float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            if (direction.sqrMagnitude < 1e-12f)
            {
                return 0;
            }
            direction = direction.normalized;
            PhysicsShape box = PhysicsShape.Box(
                center, orientation, new Vector3(Mathf.Abs(halfExtents.x), Mathf.Abs(halfExtents.y), Mathf.Abs(halfExtents.z)));
            PhysicsShape swept = PhysicsShape.Capsule(center, center + direction * maxDistance, box.BoundsRadius);

            int count = 0;
            foreach (Collider collider in Engine.Live<Collider>())
            {
                if (count >= results.Length)
                {
                    break;
                }
                if (!Seen(collider, layerMask, queryTriggerInteraction))
                {
                    continue;
                }

                PhysicsShape shape = collider.GetShape();
                if (!PhysicsGeometry.BoundsOverlap(swept, shape, 0f))
                {
                    continue;
                }

                if (!PhysicsGeometry.SweepBox(
                    box, direction, maxDistance, shape,
                    out float distance, out Vector3 point, out Vector3 normal, out bool startsInside))
                {
                    continue;
                }

                RaycastHit hit = new RaycastHit();
                hit.collider = collider;
                if (startsInside)
                {
                    hit.point = Vector3.zero;
                    hit.normal = -direction;
                    hit.distance = 0f;
                }
                else
                {
                    hit.point = point;
                    hit.normal = normal;
                    hit.distance = distance;
                }
                results[count++] = hit;
            }
            return count;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider collider in Engine.Live<Collider>())
            {
                if (Seen(collider, layerMask, QueryTriggerInteraction.UseGlobal) && TouchesSphere(collider, position, radius))
                {
                    found.Add(collider);
                }
            }
            return found.ToArray();
        }

        public static int OverlapSphereNonAlloc(
            Vector3 position, float radius, Collider[] results, int layerMask,
            QueryTriggerInteraction queryTriggerInteraction)
        {
            int count = 0;
            foreach (Collider collider in Engine.Live<Collider>())
            {
                if (count >= results.Length)
                {
                    break;
                }
                if (Seen(collider, layerMask, queryTriggerInteraction) && TouchesSphere(collider, position, radius))
                {
                    results[count++] = collider;
                }
            }
            return count;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            foreach (Collider collider in Engine.Live<Collider>())
            {
                if (Seen(collider, layerMask, QueryTriggerInteraction.UseGlobal) && TouchesSphere(collider, position, radius))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool TouchesSphere(Collider collider, Vector3 position, float radius)
        {
            PhysicsShape shape = collider.GetShape();
            float reach = shape.BoundsRadius + radius;
            if ((shape.Center - position).sqrMagnitude > reach * reach)
            {
                return false;
            }
            return PhysicsGeometry.DistanceToPoint(shape, position) <= radius;
        }

        /// <summary>
        /// How far and which way (unit) to move colliderA, posed at positionA and rotationA, out of
        /// colliderB posed at positionB and rotationB; false when they do not overlap.
        /// </summary>
        public static bool ComputePenetration(
            Collider colliderA, Vector3 positionA, Quaternion rotationA,
            Collider colliderB, Vector3 positionB, Quaternion rotationB,
            out Vector3 direction, out float distance)
        {
            PhysicsShape a = colliderA.GetShape(positionA, rotationA);
            PhysicsShape b = colliderB.GetShape(positionB, rotationB);
            if (!PhysicsGeometry.BoundsOverlap(a, b, 0f))
            {
                direction = Vector3.zero;
                distance = 0f;
                return false;
            }
            return PhysicsGeometry.Penetration(a, b, out direction, out distance);
        }

        // ---- the step ----

        private struct Contact
        {
            public Collider Self;
            public Collider Other;
            public Vector3 SelfVelocity;
            public Vector3 OtherVelocity;
            public Vector3 Point;
            public Vector3 Normal;
        }

        private struct TriggerOverlap
        {
            public Collider First;
            public Collider Second;
            public bool Entered;
        }

        /// <summary>
        /// One physics step, run by the frame loop after each round of FixedUpdate: non-kinematic
        /// bodies fall and move, are pushed out of what they overlap, then collision and trigger
        /// messages go out.
        /// </summary>
        internal static void Simulate(float dt)
        {
            if (s_ignored.Count > 0)
            {
                s_ignored.RemoveWhere(pair => pair.A == null || pair.B == null);
            }

            GatherColliders();

            // Unlike the engine, bodies here never rotate and have no mass, drag, friction or
            // bounce. Each moves by its velocity plus gravity, is pushed out of what it overlaps,
            // and loses only the part of its velocity that goes into the surface.
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                if (!body.isKinematic)
                {
                    bodies.Add(body);
                }
            }

            // Parents before children, each from where it started, so a body moved with its parent
            // is not moved twice.
            int[] depths = new int[bodies.Count];
            Vector3[] starts = new Vector3[bodies.Count];
            int[] order = new int[bodies.Count];
            for (int i = 0; i < bodies.Count; i++)
            {
                order[i] = i;
                starts[i] = bodies[i].transform.position;
                for (Transform parent = bodies[i].transform.parent; parent != null; parent = parent.parent)
                {
                    depths[i]++;
                }
            }
            System.Array.Sort(order, (x, y) => depths[x] != depths[y] ? depths[x].CompareTo(depths[y]) : x.CompareTo(y));

            HashSet<ColliderPair> contacts = new HashSet<ColliderPair>();
            List<Contact> entered = new List<Contact>();
            foreach (int index in order)
            {
                MoveBody(bodies[index], starts[index], dt, contacts, entered);
            }
            s_contacts = contacts;

            // Anything moved with a body has moved too.
            if (bodies.Count > 0)
            {
                for (int i = 0; i < s_colliders.Count; i++)
                {
                    s_shapes[i] = s_colliders[i].GetShape();
                }
            }

            List<TriggerOverlap> overlaps = FindTriggerOverlaps();

            // Only OnCollisionEnter is sent here. The engine also sends OnCollisionStay while
            // contact lasts and OnCollisionExit when it ends.
            foreach (Contact contact in entered)
            {
                Collision forSelf = new Collision(
                    contact.Other, contact.OtherVelocity - contact.SelfVelocity, contact.Point, contact.Normal);
                Send(contact.Self, "OnCollisionEnter", forSelf);
                Collision forOther = new Collision(
                    contact.Self, contact.SelfVelocity - contact.OtherVelocity, contact.Point, -contact.Normal);
                Send(contact.Other, "OnCollisionEnter", forOther);
            }

            // The engine also sends OnTriggerExit when a pair stops overlapping. Here such a pair
            // just drops out of s_triggers and gets no message.
            foreach (TriggerOverlap overlap in overlaps)
            {
                if (overlap.Entered)
                {
                    Send(overlap.First, "OnTriggerEnter", overlap.Second);
                    Send(overlap.Second, "OnTriggerEnter", overlap.First);
                }
                Send(overlap.First, "OnTriggerStay", overlap.Second);
                Send(overlap.Second, "OnTriggerStay", overlap.First);
            }

            s_colliders.Clear();
            s_owners.Clear();
            s_shapes.Clear();
        }

        private static void GatherColliders()
        {
            s_colliders.Clear();
            s_owners.Clear();
            s_shapes.Clear();
            foreach (Collider collider in Engine.Live<Collider>())
            {
                if (collider.enabled)
                {
                    s_colliders.Add(collider);
                    s_owners.Add(collider.attachedRigidbody);
                    s_shapes.Add(collider.GetShape());
                }
            }
        }

        private static void MoveBody(
            Rigidbody body, Vector3 start, float dt, HashSet<ColliderPair> contacts, List<Contact> entered)
        {
            List<int> own = new List<int>();
            float thickness = float.PositiveInfinity;
            for (int i = 0; i < s_colliders.Count; i++)
            {
                if (ReferenceEquals(s_owners[i], body))
                {
                    own.Add(i);
                    if (!s_colliders[i].isTrigger)
                    {
                        thickness = Mathf.Min(thickness, s_shapes[i].Thickness);
                    }
                }
            }

            Vector3 velocity = body.velocity;
            if (body.useGravity)
            {
                velocity += gravity * dt;
            }

            // Small moves, none longer than the body is thin, so fast bodies do not pass through things.
            float step = Mathf.Max(float.IsPositiveInfinity(thickness) ? 1f : thickness, 0.01f);
            int moves = Mathf.Clamp((int)System.Math.Ceiling(velocity.magnitude * dt / step), 1, 32);
            float moveTime = dt / moves;
            Vector3 position = start;

            for (int move = 0; move < moves; move++)
            {
                position += velocity * moveTime;
                body.transform.position = position;
                RefreshShapes(own);

                foreach (int self in own)
                {
                    if (s_colliders[self].isTrigger)
                    {
                        continue;
                    }

                    for (int other = 0; other < s_colliders.Count; other++)
                    {
                        if (s_colliders[other].isTrigger
                            || ReferenceEquals(s_owners[other], body)
                            || !PhysicsGeometry.BoundsOverlap(s_shapes[self], s_shapes[other], 0f)
                            || GetIgnoreCollision(s_colliders[self], s_colliders[other]))
                        {
                            continue;
                        }

                        if (!PhysicsGeometry.Penetration(s_shapes[self], s_shapes[other], out Vector3 normal, out float depth))
                        {
                            continue;
                        }

                        // Only the moving body is pushed out, by the whole depth. The engine
                        // shares the push between two non-kinematic bodies by mass, but here the
                        // other collider neither moves nor gains velocity from this contact.
                        position += normal * depth;
                        body.transform.position = position;
                        RefreshShapes(own);

                        ColliderPair pair = new ColliderPair(s_colliders[self], s_colliders[other]);
                        if (contacts.Add(pair) && !s_contacts.Contains(pair))
                        {
                            Rigidbody otherBody = s_owners[other];
                            Contact contact = new Contact();
                            contact.Self = s_colliders[self];
                            contact.Other = s_colliders[other];
                            contact.SelfVelocity = velocity;
                            contact.OtherVelocity = otherBody != null ? otherBody.velocity : Vector3.zero;
                            contact.Point = PhysicsGeometry.ClosestPoint(s_shapes[other], s_shapes[self].Center);
                            contact.Normal = normal;
                            entered.Add(contact);
                        }

                        // The velocity into the surface is lost.
                        float into = Vector3.Dot(velocity, normal);
                        if (into < 0f)
                        {
                            velocity -= normal * into;
                        }
                    }
                }
            }

            body.velocity = velocity;
        }

        private static void RefreshShapes(List<int> indices)
        {
            foreach (int i in indices)
            {
                s_shapes[i] = s_colliders[i].GetShape();
            }
        }

        /// <summary>Trigger colliders overlapping another collider where either side has a Rigidbody.</summary>
        private static List<TriggerOverlap> FindTriggerOverlaps()
        {
            HashSet<ColliderPair> triggers = new HashSet<ColliderPair>();
            List<TriggerOverlap> overlaps = new List<TriggerOverlap>();
            for (int i = 0; i < s_colliders.Count; i++)
            {
                if (!s_colliders[i].isTrigger)
                {
                    continue;
                }

                for (int j = 0; j < s_colliders.Count; j++)
                {
                    Rigidbody first = s_owners[i];
                    Rigidbody second = s_owners[j];
                    if (j == i
                        || (s_colliders[j].isTrigger && j < i)
                        || (first == null && second == null)
                        || (first != null && ReferenceEquals(first, second))
                        || !PhysicsGeometry.BoundsOverlap(s_shapes[i], s_shapes[j], 0f)
                        || GetIgnoreCollision(s_colliders[i], s_colliders[j])
                        || !PhysicsGeometry.Penetration(s_shapes[i], s_shapes[j], out Vector3 _, out float _))
                    {
                        continue;
                    }

                    ColliderPair pair = new ColliderPair(s_colliders[i], s_colliders[j]);
                    triggers.Add(pair);
                    TriggerOverlap overlap = new TriggerOverlap();
                    overlap.First = s_colliders[i];
                    overlap.Second = s_colliders[j];
                    overlap.Entered = !s_triggers.Contains(pair);
                    overlaps.Add(overlap);
                }
            }
            s_triggers = triggers;
            return overlaps;
        }

        /// <summary>A message goes to the collider's object, and to its Rigidbody's object when that is another one.</summary>
        private static void Send(Collider collider, string message, object argument)
        {
            if (collider == null || !collider.gameObject.activeInHierarchy)
            {
                return;
            }

            GameObject target = collider.gameObject;
            Engine.SendMessage(target, message, argument);

            Rigidbody body = collider.attachedRigidbody;
            if (body != null && !ReferenceEquals(body.gameObject, target) && body.gameObject.activeInHierarchy)
            {
                Engine.SendMessage(body.gameObject, message, argument);
            }
        }

        /// <summary>An unordered pair of colliders, compared by reference.</summary>
        private readonly struct ColliderPair : System.IEquatable<ColliderPair>
        {
            public readonly Collider A;
            public readonly Collider B;

            public ColliderPair(Collider a, Collider b)
            {
                A = a;
                B = b;
            }

            public bool Equals(ColliderPair other)
            {
                return (ReferenceEquals(A, other.A) && ReferenceEquals(B, other.B))
                    || (ReferenceEquals(A, other.B) && ReferenceEquals(B, other.A));
            }

            public override bool Equals(object obj)
            {
                return obj is ColliderPair other && Equals(other);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(A) ^ RuntimeHelpers.GetHashCode(B);
            }
        }
    }
}
