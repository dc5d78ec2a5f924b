/*
 * Drives a player with the arrow keys, picks up a ball on contact, and kicks it with Space. Update
 * moves forward and turns toward a side. The collision handler hands the ball to SoccerBall and
 * shows the joint object. A kick releases the ball through SoccerBall.Kick and hides the joint
 * again.
 */
using System;
using UnityEngine;

[Serializable]
public class SoccerPlayer : MonoBehaviour {

	public GameObject myGO ; 
	public Transform myTransform ; 
	public Rigidbody myRigidbody ; 
	public SoccerBall ball; 
	public Transform ballJoint;
	private GameObject jointGO;
	private int up;
	private int down;
	private int left;
	private int right;
	private int nothing;

	private GameObject thisGO;
	private Vector3 thisVector;
	
	public Vector3 myPosition;
	private int currentKey;
	public bool hasBall;
	
	/// <summary>
	/// The field nothing is never assigned here, so it keeps the default 0, distinct from these
	/// four codes.
	/// </summary>
	public SoccerPlayer() {
		up = 1;
		down = 2;
		left = 3;
		right = 4;
	}

	public virtual void Start() {
		myTransform = transform;
		myGO = gameObject;
		jointGO = ballJoint.gameObject;
		Application.targetFrameRate = 1000;
	}

	public virtual void Update() {
		currentKey = nothing;
		if(Input.GetKey(KeyCode.UpArrow)) {
			// Moves 10 units per second along the player's own forward axis, whatever the frame
			// rate.
			myTransform.position = myTransform.position + myTransform.TransformDirection(Vector3.forward) * 10 * Time.deltaTime;
		}
		if(Input.GetKey(KeyCode.RightArrow)) {
			// The target rotation turns forward onto local direction (4, 0, 1), and each frame
			// covers 10% of the way there. If both arrows are held, Right takes priority.
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation , Quaternion.FromToRotation( Vector3.forward , myTransform.TransformDirection( Vector3.forward + new Vector3( 4, 0,0 ) ) ) , 0.1f);
		} else {
			if(Input.GetKey(KeyCode.LeftArrow)) {
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation , Quaternion.FromToRotation( Vector3.forward , myTransform.TransformDirection( Vector3.forward + new Vector3( -4, 0,0 ) ) ) , 0.1f);
			}
		}
		if(hasBall && Input.GetKey(KeyCode.Space)) {
			// Adds 0.2 up to the unit forward vector for a slight lift. Scaled by 3000, the kick
			// force is (0, 600, 3000) in the player's local frame.
			thisVector = new Vector3(0,0.2f, 0) + myTransform.TransformDirection( Vector3.forward );
			ball.Kick( thisVector * 3000 );
			jointGO.active = false;
			hasBall = false;
		}
	}

	public virtual void OnCollisionEnter(Collision c) {
		thisGO = c.gameObject;
		// The hasBall check keeps a ball that is already held from being grabbed again.
		if(thisGO.layer == 31 && !hasBall) {
			hasBall = true;
			ball.PlayerMode( ballJoint.position );
			jointGO.active = true;
			// This must follow PlayerMode, which stores the joint position that RepositionBall
			// restores.
			ball.RepositionBall();
		}
	}
}
