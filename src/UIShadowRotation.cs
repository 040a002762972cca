/*
 * Rotates a label's shadow offset by an angle and scales it by a distance, writing the result to
 * the label's effect distance. The angle comes from a watched transform's z rotation if one is
 * set. Otherwise, when distanceUpdate is on, the mouse position sets both the angle and the
 * distance. With neither, the shadow is set only once, in Awake.
 */
using UnityEngine;


[ExecuteInEditMode()]
public class UIShadowRotation : MonoBehaviour
{
	public Vector2 shadowOffset;
	
	private static Vector2 Rotate (Vector2 v, float degrees) {
     
	  float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
      float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
     
      float tx = v.x;
      float ty = v.y;
      v.x = (cos * tx) - (sin * ty);
      v.y = (sin * tx) + (cos * ty);
      return v;
	}
	
	public float rotationAngle;
	public bool distanceUpdate;
	public UILabel label;
	public Transform transformListener;
	public float distance = 1.0f;
	
	void  Awake()
	{
		UpdateDistance();
		UpdateRotate(true);
	}
	
	void Update()
	{
		UpdateDistance();
		UpdateRotate();
	}
	
	void UpdateDistance()
	{
		if(distanceUpdate)
		{
		 	Vector3 position = Input.mousePosition;
			position.x -= Screen.width / 2.0f;
			position.y -= Screen.height / 2.0f;
			// After centring and dividing, a mouse inside the window lies within -0.5 to 0.5 on
			// each axis, so at a corner the distance is about 0.71 and the stored value about
			// 1.41.
			position.x /= Screen.width;
			position.y /= Screen.height;
 
			float distance = Vector2.Distance(position, Vector2.zero);
			// Vector2.Angle is unsigned, so the angle measured against the diagonal stays between
			// 0 and 180.
			float angle = Vector2.Angle(position, Vector2.one);
			rotationAngle = angle;
			this.distance = distance*2;
		}
	}
	
	void UpdateRotate(bool forced = false)
	{
		if(transformListener!=null)
		{
			rotationAngle = transformListener.localEulerAngles.z;
			rotationAngle = rotationAngle%360;
		} else
		{
			rotationAngle = rotationAngle%360;
		}
		if(transformListener!=null || distanceUpdate || forced)
		{
			RotateShadow(rotationAngle);
		}
	}
	
	void RotateShadow(float angle)
	{
		Vector2 rotated = Rotate(shadowOffset, angle);
		label.effectDistance = rotated * distance;
	}
	
}
