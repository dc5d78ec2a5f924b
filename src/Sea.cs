/*
 * Keeps this object drifting slowly after the boat on the horizontal plane, leaving its own height
 * unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class Sea : MonoBehaviour {

	public float timePass;
	public Transform boat;

	public virtual void SeaFollow() {
		
	}

	public virtual void Update() {
		// Each frame closes 0.1% of the remaining x and z gap, so the drift speed depends on frame
		// rate.
		transform.position = new Vector3( Mathf.Lerp(transform.position.x , boat.position.x , 0.001f ), transform.position.y , Mathf.Lerp(transform.position.z , boat.position.z , 0.001f ));
	}
}
