/*
 * Dragging the mouse over this object spins it around the world up axis.
 */
using UnityEngine;

public class RotateOnTouch : MonoBehaviour {

	float rotSpeed = 20f;
	
	void OnMouseDrag(){

		float rotX=Input.GetAxis("Mouse X")*rotSpeed*Mathf.Deg2Rad;

		transform.RotateAround(Vector3.up, -rotX);

	}
}
