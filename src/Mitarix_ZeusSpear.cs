/*
 * Flies a boss spear at the fixed velocity given to Throw, rotated so its downward-pointing sprite
 * faces the flight. On hitting layer 9 or 29, it switches to the broken sprite and freezes as
 * kinematic. Enabling the object clears fly, so Throw works again after reuse.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class Mitarix_ZeusSpear : MonoBehaviour
{
    private GameObject myGO;
    public Rigidbody2D rig;
    public bool fly;
    public Vector2 flyV;
    public Sprite spNormal;
    public Sprite spBroken;
    public SpriteRenderer sp;
    private Vector2 distanceTo;

    public virtual void Awake()
    {
        myGO = gameObject;
        rig = GetComponent<Rigidbody2D>();
    }

    public virtual void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.layer == 9 || c.gameObject.layer == 29)
        {
            rig.velocity = Vector3.zero;
            sp.sprite = spBroken;
            rig.isKinematic = true;
            transform.rotation = Quaternion.FromToRotation(new Vector3(0, -1, 0), flyV);
            fly = false;
        }
    }

    public virtual void OnEnable()
    {
        fly = false;
    }

    public virtual void Update()
    {
        if (fly)
        {
            // Velocity is rewritten every frame, so gravity and collisions do not alter the path
            // while fly is set.
            rig.velocity = flyV;
            transform.rotation = Quaternion.FromToRotation(new Vector3(0, -1, 0), rig.velocity);
        }
    }

    public virtual void Throw(Vector3 v)
    {
        // A spear already flying ignores further throws.
        if (fly)
            return;
        sp.sprite = spNormal;
        fly = true;
        flyV = v;
        transform.rotation = Quaternion.FromToRotation(new Vector3(0, -1, 0), flyV);
    }

    public virtual IEnumerator GetBack(Transform t)
    {
        rig.gravityScale = 0;
        return UnityRuntimeServices.EmptyEnumerator;
    }
}
