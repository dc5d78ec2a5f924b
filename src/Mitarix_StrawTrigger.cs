/*
 * Plays its particle system when a 2D trigger overlap ends; entering does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_StrawTrigger : MonoBehaviour
{
    public ParticleSystem myP;

    public virtual void OnTriggerEnter2D()
    {
    }

    public virtual void OnTriggerExit2D()
    {
        myP.Play();
    }
}
