/*
 * Draws a touch on the right half of the screen as a LineRenderer trail. It adds one world-space
 * point per frame and clears the line when no such touch is found. The hero and camera are looked
 * up by object name in OnEnable.
 */
using System;
using UnityEngine;

[Serializable]
public class SwipeController : MonoBehaviour
{
    [NonSerialized]
    private static float MIN_SWIPE_LENGTH = 50;
    private Mitarix_Hero hero;
    private LineRenderer lineRenderer;
    private int numberOfPoints;
    private Camera cinemaCamera;
    private Touch currentTouch;

    public virtual void OnEnable()
    {
        hero = (Mitarix_Hero) GameObject.Find("Hero").GetComponent(typeof(Mitarix_Hero));
        lineRenderer = (LineRenderer) GetComponent(typeof(LineRenderer));
        cinemaCamera = (Camera) GameObject.Find("Cinema Camera").GetComponent(typeof(Camera));
        currentTouch = new Touch();
    }

    public virtual void Update()
    {
        var touchpos = getTouchPosition();
        // getTouchPosition returns zero when nothing qualifies, and any qualifying touch is right
        // of centre, so x > 0 means a touch is active.
        if (touchpos.x > 0)
        {
            numberOfPoints++;
            lineRenderer.SetVertexCount(numberOfPoints);
            Vector3 v3 = touchpos;
            // Depth 1 places each point one unit in front of the camera.
            v3.z = 1;
            var vector = cinemaCamera.ScreenToWorldPoint(v3);
            lineRenderer.SetPosition(numberOfPoints - 1, vector);
        }
        else
        {
            numberOfPoints = 0;
            lineRenderer.SetVertexCount(0);
        }
    }

    public virtual Vector2 getTouchPosition()
    {
        for (var i = 0; i < Input.touches.Length; i++)
        {
            var t = Input.touches[i];
            if (t.phase != TouchPhase.Ended)
                if (!(t.position.x <= Screen.width / 2))
                    return t.position;
        }
        return Vector2.zero;
    }
}
