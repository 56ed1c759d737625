/*
 * Destroys every child of a container. Indices are walked from last to first so that children
 * removed at once do not shift the ones still to visit. ClearContainer waits until the end of the
 * frame to destroy them, while ClearContainerImmediate removes them at once.
 */
using UnityEngine;

public static class TransformExt
{
    public static void ClearContainer(this Transform containerToClear)
    {
        for (int i = containerToClear.childCount - 1; i >= 0; i--)
            Object.Destroy(containerToClear.GetChild(i).gameObject);
    }

    public static void ClearContainerImmediate(this Transform containerToClear)
    {
        for (int i = containerToClear.childCount - 1; i >= 0; i--)
            Object.DestroyImmediate(containerToClear.GetChild(i).gameObject);
    }
}
