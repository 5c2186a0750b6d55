using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Moves and turns the transform. With keepChildrenInPlace the direct children keep their world
    /// pose instead of moving with it.
    /// </summary>
    public static void SetPositionAndRotation(this Transform transform, Vector3 position, Quaternion rotation, bool keepChildrenInPlace)
    {
        if (!keepChildrenInPlace)
        {
            transform.SetPositionAndRotation(position, rotation);
            return;
        }

        int childCount = transform.childCount;
        var childPositions = new Vector3[childCount];
        var childRotations = new Quaternion[childCount];
        for (int i = 0; i < childCount; i++)
        {
            childPositions[i] = transform.GetChild(i).position;
            childRotations[i] = transform.GetChild(i).rotation;
        }

        transform.SetPositionAndRotation(position, rotation);

        for (int i = 0; i < childCount; i++)
        {
            transform.GetChild(i).SetPositionAndRotation(childPositions[i], childRotations[i]);
        }
    }
}
