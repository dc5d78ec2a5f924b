/*
 * Writes one string to a TextMesh and, if one is assigned, to a shadow TextMesh; colour is applied
 * only to the main text.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_Text : MonoBehaviour
{
    public TextMesh myText;
    public TextMesh myShadow;
    private bool noShadow;
    private bool awake;

    public virtual void Awake()
    {
        awake = true;
        if (myShadow == null)
            noShadow = true;
    }

    public virtual void Write(string s)
    {
        // Handles Write running before Awake, when noShadow would still be false.
        if (!awake && myShadow == null)
            noShadow = true;
        myText.text = s;
        if (!noShadow)
            myShadow.text = s;
    }

    public virtual void SetColor(Color c)
    {
        myText.color = c;
    }

    public virtual void Animate()
    {
        gameObject.GetComponent<Animation>().Play();
    }
}
