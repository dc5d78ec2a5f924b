/*
 * Pushes the root bone upward on enable, then each physics step copies its position and rotation
 * onto this object.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_Minogib : MonoBehaviour
{
	public Transform rootBone;

	private Transform myT;

	public virtual void Start()
	{
		myT = this.transform;
	}

	public virtual void OnEnable()
	{
		rootBone.GetComponent<Rigidbody2D>().AddForce(new Vector3(0, 1000));
	}

	public virtual void FixedUpdate()
	{
		myT.position = rootBone.position;
		myT.rotation = rootBone.rotation;
	}
}
