/*
 * Spreads the active transforms of a list evenly along an elliptical arc. RealignButtons gives
 * each active transform a fraction from 0 to 1, and SetRadialPosition turns that fraction into a
 * local position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class RadialTransformPosition : MonoBehaviour
{
    public List<Transform> transformList;
    public int radialStart;
    public int buttonSizeX = 205;
    public int buttonSizeY = 205;
    public int radialSize = 90;

    private void RealignButtons()
    {
        List<Transform> activeTransforms = new List<Transform>();
        foreach (Transform transform in this.transformList)
        {
            if (transform != null && transform.gameObject.activeSelf)
            {
                activeTransforms.Add(transform);
            }
        }
        int index = 0;
        foreach (Transform transform in activeTransforms)
        {
            // With three active transforms, the fractions are 0, 0.5 and 1, so the first and last
            // sit at the two ends of the arc.
            float perc = (float)index / (activeTransforms.Count - 1);
            this.SetRadialPosition(transform, perc);
            index++;
        }
    }

    private void Update()
    {
    }

    private void Awake()
    {
    }

    public void SetRadialPosition(Transform target, float perc)
    {
        float arcsPerHalfTurn = 180f / this.radialSize;
        float startAngle = (float)(this.radialStart * Math.PI) / 180f;
        // The arc spans radialSize degrees from radialStart. For example, radialSize 90 gives
        // arcsPerHalfTurn 2 and a span of π/2, so a fraction of 0.5 adds π/4.
        float angle = perc * (Mathf.PI / arcsPerHalfTurn) + startAngle;
        // Sine for x and cosine for y put angle 0 straight up on +y, and larger angles turn toward
        // +x. buttonSizeX and buttonSizeY act as the two radii.
        float x = this.buttonSizeX * Mathf.Sin(angle);
        float y = this.buttonSizeY * Mathf.Cos(angle);
        target.localPosition = new Vector3(x, y, 0f);
    }
}
