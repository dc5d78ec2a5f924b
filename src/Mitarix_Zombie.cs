/*
 * While zombie is set, moves an enemy toward player1's x. When hit by something on layer 10 or 13,
 * it bursts into two gibs, plays an impact sound, reports the death to Mitarix_EnemyGod and hides
 * its art. Update chooses the direction and facing each frame. FixedUpdate pushes along that
 * direction and caps runaway horizontal speed. OnEnable hides all four gibs so a reused enemy
 * starts whole.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Mitarix_Zombie : MonoBehaviour
{
    public float maxVel;
    public Transform myTransform;
    public Rigidbody2D myRigidbody;
    public GameObject myGO;
    public bool onFloor;
    public Transform player1;
    public Vector2 moveVector;
    public Transform gib1w;
    public Transform gib2w;
    public Transform gib1h;
    public Transform gib2h;
    private Transform gib1;
    private Transform gib2;
    public GameObject collisionObject;
    public GameObject myArt;
    public AudioClip hayImpact;
    public bool zombie;

    public virtual void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        myTransform = transform;
        myGO = gameObject;
        maxVel = 10;
        // FixedUpdate scales this by 100, giving a push of 15 along x per physics step.
        moveVector = new Vector2(.15f, 0);
    }

    public virtual void FixedUpdate()
    {
        if (zombie)
        {
            myRigidbody.AddForce(moveVector * 100);
            // Speed is clamped only above twice maxVel, and then drops to moveVector.x times
            // maxVel. For example, with maxVel 10 a speed of 21 becomes 1.5 in the facing
            // direction.
            if (Mathf.Abs(myRigidbody.velocity.x) > maxVel * 2)
                myRigidbody.velocity = new Vector2(moveVector.x * maxVel, myRigidbody.velocity.y);
        }
    }

    public virtual void Update()
    {
        if (zombie)
        {
            // A player at exactly the same x counts as being to the right.
            if (player1.position.x >= myTransform.position.x)
            {
                moveVector = new Vector2(.15f, 0);
                myTransform.localScale = new Vector3(1, myTransform.localScale.y, myTransform.localScale.z);
                myTransform.localScale = new Vector3(myTransform.localScale.x, myTransform.localScale.y, 1);
            }
            else
            {
                moveVector = new Vector2(-.15f, 0);
                myTransform.localScale = new Vector3(-1, myTransform.localScale.y, myTransform.localScale.z);
                myTransform.localScale = new Vector3(myTransform.localScale.x, myTransform.localScale.y, -1);
            }
        }
    }

    public virtual void OnEnable()
    {
        gib1h.gameObject.SetActive(false);
        gib2h.gameObject.SetActive(false);
        gib1w.gameObject.SetActive(false);
        gib2w.gameObject.SetActive(false);
    }

    public virtual void OnCollisionEnter2D(Collision2D c)
    {
        collisionObject = c.gameObject;
        if (collisionObject.layer == 10 || collisionObject.layer == 13)
        {
            // Mostly vertical impacts use the h pair, and other impacts use the w pair. For
            // example, relative velocity (3,-8) picks gib1h and gib2h.
            if (Mathf.Abs(c.relativeVelocity.y) > Mathf.Abs(c.relativeVelocity.x))
            {
                gib1 = gib1h;
                gib2 = gib2h;
            }
            else
            {
                gib1 = gib1w;
                gib2 = gib2w;
            }
            gib1.gameObject.SetActive(true);
            gib2.gameObject.SetActive(true);
            // Integer Random.Range excludes its max, so each gib's local x force is -100 to 90 and
            // y is 30 to 90. Their torques have opposite signs, so the gibs spin apart.
            gib1.GetComponent<Rigidbody2D>().AddForce(gib1.TransformDirection(new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(3, 10), 0) * 10));
            gib2.GetComponent<Rigidbody2D>().AddForce(gib2.TransformDirection(new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(3, 10), 0) * 10));
            gib1.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(20, 60));
            gib2.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-60, -20));
            myRigidbody.GetComponent<Collider2D>().enabled = false;
            Mitarix_SoundGod.instance.Request(myTransform, hayImpact, UnityEngine.Random.Range(1, 1.3f), 1);
            myRigidbody.isKinematic = true;
            // Hits from objects tagged Player1 are credited as 1, and all others as 3.
            var i = 3;
            if (collisionObject.tag == "Player1")
                i = 1;
            Mitarix_EnemyGod.instance.OneDeath(i);
            myArt.active = false;
            // Throws the hitting body back with the negated relative velocity times 1000.
            collisionObject.GetComponent<Rigidbody2D>().velocity = c.relativeVelocity * -1000;
        }
    }

    public virtual IEnumerator DestroyAfterOneFrame()
    {
        yield return null;
        myGO.SetActiveRecursively(false);
    }
}
