using UnityEngine;

[ExecuteInEditMode]
public class FollowNGUITarget : MonoBehaviour {

#region Public member variables

	/** 追従する対象の Transform. */
    public Transform follow;

	/** このスクリプトが有る NGUI - HUDText の Transform */
    public Transform target;

	/** 追跡対象からの相対位置 */
	public Vector3 delta;

#endregion


#region MonoBehaviour

	/// <summary>
	/// 毎フレームコールされます.<br/>
	/// 追従対象を NGUI 用 camera でスクリーン座標へ変換し、
	/// このスクリプトが有る NGUI - HUDText の Transform の位置を main camera で
	/// ワールド座標へ変換した座標へ更新します.<br/>
	/// `delta` は本メソッド内で変換後の位置に加算されます.
	/// </summary>
	private void Update() {

		// 追跡対象が有る
		if (target) {

			// Uses this object when follow is unset. The GUI-camera screen depth becomes the main
			// camera's depth, and delta is added in world space.
			target.position = Camera.main.ScreenToWorldPoint(
				GuiBase.GuiCamera.WorldToScreenPoint(follow == null ? transform.position : follow.position)
				) + delta;
		}
    }
#endregion
}
