using UnityEngine;

public class InstantiateEnv : MonoBehaviour
{
    public GameObject Env;
    // Use this for initialization
    void Start()
    {
        // Spawns one copy of Env at this object's position and rotation when the scene starts.
        Instantiate(Env, transform.position, transform.rotation);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
