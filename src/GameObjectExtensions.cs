using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// Puts this object and all its children, hidden ones too, on the layer.
    /// </summary>
    public static void SetLayerRecursively(this GameObject gameObject, int layer)
    {
        gameObject.layer = layer;
        var transform = gameObject.transform;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetLayerRecursively(layer);
        }
    }

    /// <summary>
    /// Whether the object's scene is still loaded; false while that scene is being torn down.
    /// </summary>
    public static bool SceneExists(this GameObject gameObject)
    {
        return gameObject.scene.isLoaded;
    }
}
