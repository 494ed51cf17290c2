using UnityEngine;

/// <summary>
/// Follows the target at a fixed offset. LevelSpawner and Hudscript point it at the player.
/// </summary>
public class PlayerCamera : MonoBehaviour
{
    private static PlayerCamera _instance;
    [HideInInspector]
    public Transform target;
    public Vector3 offset = new Vector3(0, 3, -6);

    /// <summary>
    /// Found lazily on first access; null while no PlayerCamera exists in the scene.
    /// </summary>
    public static PlayerCamera Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<PlayerCamera>();
            }
            return _instance;
        }
    }

    void LateUpdate()
    {
        if (target != null)
        {
            transform.position = target.position + offset;
        }
    }
}
