using UnityEngine;

public static class Utility
{
    /// <summary>
    /// Screen position of the touch, or of the mouse in the editor.
    /// </summary>
    public static Vector3 touchPosition()
    {
        return Input.mousePosition;
    }
}
