/*
 * Lets any Component fetch its RectTransform with a single method call.
 */
using UnityEngine;

public static class RectTransformExtension
{
    public static RectTransform rectTransform(this Component c)
    {
        return c.GetComponent<RectTransform>();
    }
}
