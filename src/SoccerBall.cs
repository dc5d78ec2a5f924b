/*
 * Moves a ball between two modes. It can be pulled toward a player's transform each frame, or left
 * to free physics after a kick. The player script places it at a joint and calls RepositionBall
 * right after PlayerMode, so lastPosition holds the joint position when it is restored.
 */
using System;
using UnityEngine;

[Serializable]
public class SoccerBall : MonoBehaviour {

	public GameObject myGO ; 
    public   Transform myTransform ; 
    public   Rigidbody myRigidbody ; 
	public Vector3 myPosition;
	private int currentKey;
	public bool hasBall;
	private GameObject thisGO;
	private Vector3 thisVector;

	private Vector3 myLastVelocity;
	private Vector3 lastPosition;
	
	public virtual void Start() {
		myTransform = transform;
		myGO = gameObject;
		myRigidbody = GetComponent<Rigidbody>();
	}
	
	/// <summary>
	/// Puts the ball at a fixed point and remembers it for RepositionBall; drag 4 damps it quickly
	/// there.
	/// </summary>
	public virtual void PlayerMode(Vector3 v){
		myTransform.position = v;
		lastPosition = myTransform.position;
		myRigidbody.drag = 4;
	}
	
	public virtual void RepositionBall(){
		myTransform.position = lastPosition;
		// Restores the velocity recorded at the last layer-30 collision. It stays zero if none has
		// happened yet.
		myRigidbody.velocity = myLastVelocity;
		
	}
	
	private bool followPlayer;
	private Transform myPlayer;
	
	public virtual void PlayerMode(Transform t){
		myPlayer = t;
		myRigidbody.drag = 0.2f;
		followPlayer = true;
	}
	
	public virtual void Update() {
		if(followPlayer) {
			// Pull grows with distance: a player 2 units away gives a force of 100 toward them.
			thisVector = ( myPlayer.position - myTransform.position);
			myRigidbody.AddForce( thisVector * 50 );
		}
	}
	
	public virtual void PhysicsMode(){
		myRigidbody.drag = 0.2f;
	}
	
	public virtual void Kick(Vector3 v) {

		PhysicsMode();
		myRigidbody.AddForce( v );
		followPlayer = false;
	}
	
	public virtual void OnCollisionEnter(Collision c) {
		thisGO = c.gameObject;
		// Layer 30 hits record the velocity before pushing the ball away along the first contact
		// normal.
		if(thisGO.layer == 30) {
			myLastVelocity = myRigidbody.velocity;
			myRigidbody.AddForce( c.contacts[0].normal* 1000);
		}
	} 
}
