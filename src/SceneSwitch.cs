/*
 * Loads build scene number scene once, time seconds after the object starts.
 */
using UnityEngine;

public class SceneSwitch : MonoBehaviour
{
    public int time;
    public int scene;

    private void Start()
    {
        Invoke("Switch", time);
    }

    private void Switch()
    {
        Application.LoadLevel(scene);
    }

    private void Update()
    {
    }
}
