using UnityEngine;

/// <summary>
/// Scene holder of the camera that follows the player.
/// </summary>
public class AIContoller : MonoBehaviour
{
    private static AIContoller _manager;
    public PlayerCamera playerCamera;

    /// <summary>
    /// Found lazily on first access; null while no AIContoller exists in the scene.
    /// </summary>
    public static AIContoller manager
    {
        get
        {
            if (_manager == null)
            {
                _manager = GameObject.FindObjectOfType<AIContoller>();
            }
            return _manager;
        }
    }
}
