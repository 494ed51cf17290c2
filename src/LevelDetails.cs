/*
 * Holds inspector-set data for one level: the player and task positions, a timer, a reward, flags
 * for which tasks the level uses, and a string; SerClass pairs a player object with an outfit
 * object.
 */
using UnityEngine;
[System.Serializable]
public class SerClass
{
    public GameObject player;
    public GameObject outfit;
}
public class LevelDetails : MonoBehaviour
{
    public Transform player;
    public float timer;
    public int reward;
    public Transform LockPickPos;
    public Transform EnterKeyCodePos;
    public Transform key;
    public Transform hackPos;
    public Transform[] weaponPickUpPos;
    public bool hasToPickLock;
    public bool hasToEnterKeyCode;
    public bool hasSecurityCameras;
    public bool isEscapeLevel;
    public string mainString;
}
