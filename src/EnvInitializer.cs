/* This script instantiates the environment of the scene.
All the environment related assets should be a child of Environment Object and this script should be attached to the same.
*/

using UnityEngine;

public class EnvInitializer : MonoBehaviour
{
	public GameObject Environment;

	/// <summary>
	/// Spawns the environment at this object's position and rotation before any Start runs.
	/// </summary>
	void Awake()
    => Instantiate(Environment, transform.position, transform.rotation);

}
