/*
 * Launches a thrown rigidbody from a fixed starting pose whenever an arrow key is pressed. Start
 * records the pose once. Each launch resets position, rotation and both velocities, then applies a
 * forward force and a spin about the local up axis.
 */
using System;
using UnityEngine;

[Serializable]
public class Shuriken : MonoBehaviour {

	public Rigidbody myRigidbody; 
	public Transform myTransform; 
	public Vector3 myInitPos; 
	public Quaternion myInitRot; 

	public Transform planet; 
	
	/// <summary>
	/// The saved pose must be captured before any launch, because every launch restores it.
	/// </summary>
	public virtual void Start() {
		myRigidbody = GetComponent<Rigidbody>();
		myTransform = transform;
		myInitPos = myTransform.position;
		myInitRot = myTransform.rotation;
	}

	public virtual void Update() {
		// Velocities are cleared before the forces are added, so a throw never inherits motion
		// from the previous one.
		if(Input.GetKeyDown(KeyCode.UpArrow)) {

			myTransform.position = myInitPos;
			myTransform.rotation = myInitRot;
			myRigidbody.velocity = new Vector3( 0,0,0 );
			myRigidbody.angularVelocity = new Vector3( 0,0,0 );

			myRigidbody.AddForce( myTransform.TransformDirection( Vector3.forward) * 300 );
			myRigidbody.AddTorque( myTransform.TransformDirection( Vector3.up) * 300 );
		} else {
			if(Input.GetKeyDown(KeyCode.RightArrow)) {
				
				myTransform.position = myInitPos;
				myTransform.rotation = myInitRot;
				myRigidbody.velocity = new Vector3( 0,0,0 );
				myRigidbody.angularVelocity = new Vector3( 0,0,0 );

				// Local direction (0.4, 0, 1) angles the throw to the right. The left-arrow branch
				// mirrors it with -0.4.
				myRigidbody.AddForce( myTransform.TransformDirection( new Vector3( 0.4f,0,1 )) * 300);
				myRigidbody.AddTorque( myTransform.TransformDirection( Vector3.up) * 300 );
			} else {
				if(Input.GetKeyDown(KeyCode.LeftArrow)) {
					
					myTransform.position = myInitPos;
					myTransform.rotation = myInitRot;
					myRigidbody.velocity = new Vector3( 0,0,0 );
					myRigidbody.angularVelocity = new Vector3( 0,0,0 );
					
					myRigidbody.AddForce( myTransform.TransformDirection( new Vector3( -0.4f,0,1 ) ) * 300);
					myRigidbody.AddTorque( myTransform.TransformDirection( Vector3.up) * 300 );
				}
			}
		}
	}
}
