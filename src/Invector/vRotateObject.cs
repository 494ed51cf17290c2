/*
 * Spins its object every frame about its own axes, at rotationSpeed degrees per second on each
 * axis.
 */
using UnityEngine;

namespace Invector
{
    public class vRotateObject : MonoBehaviour
    {
        public Vector3 rotationSpeed;

       

        void Update()
        {
            transform.Rotate(rotationSpeed * Time.deltaTime, Space.Self);
        }
    }
}
