using UnityEngine;

public static class ColliderExtensions
{
    /// <summary>
    /// Makes every one of these colliders ignore, or stop ignoring, every one of the others.
    /// </summary>
    public static void IgnoreCollisions(this Collider[] colliders, Collider[] others, bool ignore)
    {
        for (int i = 0; i < others.Length; i++)
        {
            colliders.IgnoreCollisions(others[i], ignore);
        }
    }

    public static void IgnoreCollisions(this Collider[] colliders, Collider other, bool ignore)
    {
        for (int i = 0; i < colliders.Length; i++)
        {
            Physics.IgnoreCollision(colliders[i], other, ignore);
        }
    }
}
