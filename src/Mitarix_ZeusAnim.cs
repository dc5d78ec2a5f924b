/*
 * Forwards animation events to the boss for throwing, returning to normal, and returning to normal
 * with hurt cleared first.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_ZeusAnim : MonoBehaviour
{
    public Mitarix_Boss3 boss;

    public virtual void BackToNormal()
    {
        boss.NormalAgain();
    }

    public virtual void BackToNormal2()
    {
        boss.hurt = false;
        boss.NormalAgain();
    }

    public virtual void Throw()
    {
        boss.Throw();
    }
}
