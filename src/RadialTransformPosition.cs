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
        List<Transform> transformList = new List<Transform>();
        foreach (Transform transform in this.transformList)
        {
            if (transform != null && transform.gameObject.activeSelf)
            {
                transformList.Add(transform);
            }
        }
        int index = 0;
        foreach (Transform transform in transformList)
        {
            float perc = (float)index / (float)(transformList.Count - 1);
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

    public void SetRadialPosition(Transform transform1, float perc)
    {
        float num = 180f / (float)this.radialSize;
        float num2 = (float)((double)this.radialStart * 3.141592653589793) / 180f;
        float num3 = perc * (3.14159274f / num) + num2;
        float x = (float)this.buttonSizeX * Mathf.Sin(num3);
        float y = (float)this.buttonSizeY * Mathf.Cos(num3);
        transform1.localPosition = new Vector3(x, y, 0f);
    }
}
