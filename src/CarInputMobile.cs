/*
 * While SetInputs' last value is positive, each Update zeroes the Rigidbody's velocity.
 */
using UnityEngine;

public class CarInputMobile : MonoBehaviour
{
	private float handbrake;

	public void SetInputs(float h)
	{
		handbrake=h;
	}

	private void Update()
	{
		if(handbrake>0f)GetComponent<Rigidbody>().velocity=Vector3.zero;
	}
}
