/*
 * ResetVehicle keeps only the yaw and stops the Rigidbody.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
	public void ResetVehicle()
	{
		transform.eulerAngles=new Vector3(0f,transform.eulerAngles.y,0f);
		GetComponent<Rigidbody>().velocity=Vector3.zero;
	}
}
