/*
 * Drives a thrown spear. EnableIt launches it along vel, and two coroutines then steer it and keep
 * its layer while it flies. Collisions or DisableIt hand off to Ricochet, which drops the separate
 * pickable (myPick) at the last recorded position and registers it with Mitarix_PickableGod.
 * ActivateGib turns the spear into a carried gib that curves downward through KillRoutine. The
 * flags flying, killed, picked and ricochet are shared by all these paths and decide whether a
 * pickable is dropped.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Mitarix_Spear : MonoBehaviour
{
    public GameObject myGO;
    public Transform myT;
    public Rigidbody2D myRigidbody;
    private bool hasShadow;
    private Mitarix_Shadow myShadow;
    public bool activeNow;
    public bool flying;
    public Vector3 vel;
    public Mitarix_Shadow shadow;
    public bool killed;
    public bool picked;
    public GameObject gibGO;
    public SpriteRenderer gib;
    public Mitarix_Pickable myPick;
    private bool heavy;
    private Vector3 myLastPos;
    private Vector3 tipWay;
    private bool ricochet;
    private int mode;
    private string myTag;

    public virtual void Awake()
    {
        myGO = gameObject;
        // Caches the inspector tag so EnableIt can restore it when the index is neither 1 nor 2.
        myTag = myGO.tag;
        myT = transform;
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    public virtual void EnableIt()
    {
         EnableIt(0);
    }
    
    public virtual void Update()
    {
        // Holds layer 13 every frame while airborne; ActivateGib's layer 10 sticks because it also
        // sets killed.
        if (flying && !killed)
            myGO.layer = 13;
    }

    public virtual void EnableIt(int i)
    {
        if (killed)
        {
            DisableIt();
            return;
        }
        if (flying)
        {
            DisableIt();
            return;
        }
        if (i == 1)
            myGO.tag = "Player1";
        else
            if (i == 2)
                myGO.tag = "Player2";
            else
                myGO.tag = myTag;
        picked = false;
        // Only the direction of vel is kept, because SpearRoutine supplies a fixed speed of 70 or
        // 60.
        vel = vel.normalized;
        tipWay = Vector3.right;
        myGO.layer = 13;
        ricochet = false;
        // A leftward throw mirrors the sprite on x and flips tipWay, so FromToRotation turns the
        // tip toward vel. For example, vel (-1,0) gives scale (-0.25,0.25,0.25) and tipWay left,
        // so the rotation is identity.
        if (vel.x < 0)
        {
            myT.localScale = new Vector3(myT.localScale.x, .25f, myT.localScale.z);
            myT.localScale = new Vector3(-.25f, myT.localScale.y, myT.localScale.z);
            myT.localScale = new Vector3(myT.localScale.x, myT.localScale.y, .25f);
            tipWay = Vector3.left;
        }
        else
        {
            myT.localScale = new Vector3(myT.localScale.x, .25f, myT.localScale.z);
            myT.localScale = new Vector3(.25f, myT.localScale.y, myT.localScale.z);
            myT.localScale = new Vector3(myT.localScale.x, myT.localScale.y, .25f);
        }
        gibGO.active = false;
        myRigidbody.gravityScale = 0f;
        myRigidbody.isKinematic = false;
        flying = true;
        heavy = false;
        // flying is already true here, so both coroutines run instead of exiting at once.
        StartCoroutine(SpearRoutine());
        StartCoroutine(SpearCoRoutine());
        shadow.myGO.active = true;
        shadow.myHero = myT;
        killed = false;
        myT.rotation = Quaternion.FromToRotation(tipWay, vel);
    }

    public virtual void DisableIt()
    {
        
        myRigidbody.isKinematic = true;
        // Moves the spear 1000 units up rather than deactivating the GameObject, which keeps
        // coroutines started on it runnable.
        myT.position = new Vector3(myT.position.x, myT.position.y + 1000, myT.position.z);
        shadow.myGO.active = false;
        flying = false;
        // Ricochet sets ricochet at its start, so repeated DisableIt calls drop at most one
        // pickable until EnableIt clears the flag.
        if (!(killed || ricochet || picked))
            StartCoroutine(Ricochet());
    }

    public virtual IEnumerator SpearRoutine()
    {
        while (flying)
        {
            // Eases rotation 2% per frame toward vel, so changes to vel bend the flight gradually.
            // Velocity comes from the current facing, not from vel directly.
            myT.rotation = Quaternion.Slerp(myT.rotation, Quaternion.FromToRotation(tipWay, vel), .02f);
            if (!heavy)
                myRigidbody.velocity = myT.TransformDirection(tipWay) * 70;
            else
                myRigidbody.velocity = myT.TransformDirection(tipWay) * 60;
            // Ricochet drops the pickable at this last in-flight position.
            myLastPos = myT.position;
            yield return null;
        }
    }

    public virtual void ActivateGib(Sprite s)
    {
        gibGO.active = true;
        // Once killed, a later Ricochet only sets the pickable's layer instead of dropping it.
        killed = true;
        gib.sprite = s;
        myRigidbody.velocity = Vector3.zero;
        heavy = true;
        myGO.layer = 10;
        StartCoroutine(KillRoutine());
        // Kicks vel upward by 0.4. After 0.1 s, KillRoutine lowers it by 0.1 per frame, so the tip
        // rises and then arcs down.
        vel.y = vel.y + .4f;
    }

    public virtual void OnCollisionEnter2D(Collision2D c)
    {
        GameObject g = c.gameObject;
        if (g.layer == 9)
        {
            // Stops flight and turns the tip 20% toward straight down. Ricochet pushes with -vel,
            // so after this reversal the pickable is pushed along the original flight direction.
            flying = false;
            myGO.layer = 31;
            myT.rotation = Quaternion.Slerp(myT.rotation, Quaternion.FromToRotation(tipWay, new Vector3(0, -1, 0)), .2f);
            myRigidbody.isKinematic = true;
            vel *= -1;
            StartCoroutine(Ricochet());
        }
        else
            if (g.layer == 8 || g.layer == 29)
                StartCoroutine(Ricochet());
        // Layers 8, 29 and 10 do not stop flight here; Ricochet calls DisableIt two frames later
        // unless killed.
        if (g.layer == 10)
            StartCoroutine(Ricochet());
    }

    public virtual IEnumerator KillRoutine()
    {
        // Only a spear still in flight is affected: after 0.1 s, vel.y falls by 0.1 each frame
        // until 1 s has passed.
        if (!flying)
            yield break;
        var t2 = Time.time;
        while (Time.time - t2 < .1f)
            yield return null;
        while (Time.time - t2 < 1)
        {
            vel += new Vector3(0, -.1f, 0);
            yield return null;
        }
    }

    public virtual IEnumerator NaPeida()
    {
        yield return null;
    }

    public virtual IEnumerator Ricochet()
    {
        // Set before the first yield, so a DisableIt in this same frame does not start a second
        // Ricochet.
        ricochet = true;
        yield return null;
        if (killed)
        {
            myPick.myGO.layer = 31;
            yield break;
        }
        if (picked)
            yield break;
        picked = false;
        myPick.myGO.active = true;
        myPick.myGO.layer = 31;
        myPick.myT.position = myLastPos;
        myPick.myT.rotation = myT.rotation;
        // Pushes the pickable against vel with force 2500 and torque 4000, then starts its
        // countdown.
        myPick.myRigidbody.AddForce(-vel * 2500);
        myPick.myRigidbody.AddTorque(4000);
        StartCoroutine(myPick.CountDown2());
        Mitarix_PickableGod.instance.NewFloorItem(myPick.myT);
        yield return null;
        if (killed)
        {
            myPick.myGO.layer = 31;
            yield break;
        }
        else
            DisableIt();
    }

    

    /// <summary>
    /// Takes the drop point from the caller and has no frame delay, no killed check and no
    /// DisableIt. It pushes along vel at 2000 instead of against it.
    /// </summary>
    public virtual void Ricochet(Vector3 v)
    {
        ricochet = true;
        if (picked)
            return;
        picked = false;
        myPick.myGO.active = true;
        myPick.myGO.layer = 31;
        myPick.myT.position = v;
        myPick.myT.rotation = myT.rotation;
        myPick.myRigidbody.AddForce(vel * 2000);
        myPick.myRigidbody.AddTorque(4000);
        StartCoroutine(myPick.CountDown2());
        Mitarix_PickableGod.instance.NewFloorItem(myPick.myT);
    }

    public virtual void RemovePick()
    {
        StartCoroutine(myPick.RemoveIt());
    }

    public virtual IEnumerator SpearCoRoutine()
    {
        if (!flying)
            yield break;
        var t = Time.time;
        // After 0.095 s, layer 13 is restored unless the spear has stopped or been killed in the meantime.
        while (Time.time - t < .095f)
            yield return null;
        if (!flying || killed)
            yield break;
        myGO.layer = 13;
    }
}
