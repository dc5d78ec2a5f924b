/*
 * Tilts toward firstChain: each frame rotation is set 10% from the start rotation toward up aimed
 * at (dx, 20), not compounding.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_Pillar : MonoBehaviour
{
	private Transform myT;

	public Transform firstChain;

	private Quaternion initRot;

	public virtual void Start()
	{
		myT = transform;
		initRot = myT.rotation;
	}

	public virtual void Update()
	{
		myT.rotation = Quaternion.Slerp(initRot, Quaternion.FromToRotation(Vector3.up, new Vector3(firstChain.position.x - myT.position.x, 20)), 0.1f);
	}
}
