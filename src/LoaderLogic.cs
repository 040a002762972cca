/*
 * Shows a loading screen while the menu scene loads in the background. Awake prepares localization
 * and levels and empties the bar. Start begins the storage-permission check and the load
 * coroutine, then fits the background, corner and bottom objects to the camera. The coroutine
 * fills the bar from real progress, then holds the scene unactivated until a minimum time has
 * passed and the permission callback has set the shared static flag. It then shrinks the loading
 * object and activates the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;

public class LoaderLogic : MonoBehaviour
{

	public Transform resizedTransform;
	public Transform cornerObject;
	public Transform bottomObject;
	public GameObject loadingObject;
	
	public MeshRenderer backgroundMesh;
	
	public SpriteRenderer rotatingObject;
	public SpriteRenderer alphaObject;
	public SpriteRenderer loading;
	public SpriteRenderer loadingThumb;
	public SpriteRenderer background;
	
	public static bool WasBlackScreen = false;
	
	float waitTill;
	
	private float minimumLoadingTime = 2.0f;

	public const float FadeTime = 1.0f;
	private const float ScaleTime = 0.5f;

	
	void Awake()
	{
		CustomLocalization.Check();
		AllLevels.InitializeLevels();
		SetProgress(0);
		
	}

	
	/// <summary>
	/// If the permission is already held, the flag is set at once. Otherwise the explanatory popup
	/// is offered only if it was never shown before, since the pref reads 0 until set. If the popup
	/// can't be shown, or was shown earlier, the system request goes out directly.
	/// </summary>
	void CheckPermissions()
	{
		bool hasPermission = PermissionManager.Instance.CheckPermission("android.permission.WRITE_EXTERNAL_STORAGE");
		bool showPopup = System.Convert.ToBoolean(PlayerPrefs.GetInt("permissionStorageDialogShown"));
		if (hasPermission)
		{
			PermissionRequestCallback(true);
		}
		else if (!showPopup)
		{
			if (ZenmerexPopupPermissionRequest.ShowPopup(RequestWriteExternalStoragePermissions))
			{
				PlayerPrefs.SetInt("permissionStorageDialogShown", 1);
			}
			else
			{
				RequestWriteExternalStoragePermissions();
			}
		}
		else
		{
			RequestWriteExternalStoragePermissions();
		}
	}

	void RequestWriteExternalStoragePermissions()
	{
		PermissionManager.Instance.RequestPermission("android.permission.WRITE_EXTERNAL_STORAGE", PermissionRequestCallback);
	}

	/// <summary>
	/// Static, so it stays true for later loader instances in the same session.
	/// </summary>
	private static bool permissionCheckPassed;
	/// <summary>
	/// Sets the flag whether or not the permission was granted; loading only waits for an answer.
	/// </summary>
	void PermissionRequestCallback(bool granted)
	{
		permissionCheckPassed = true;
	}

	void Start()
	{
		CheckPermissions();

		
		StartCoroutine(LoadMainMenu());
		Resize();
	}

	
	void Update()
	{
		if (rotatingObject != null)
		{
			rotatingObject.transform.Rotate(0f, 0f, 1f);
		}
		if (alphaObject != null)
		{
			// Maps the sine's -1..1 range to 0..1, a pulse repeating every 2π seconds of real
			// time.
			float alpha = (Mathf.Sin(Time.realtimeSinceStartup) + 1f) / 2f;
			alphaObject.color = new Color(1f, 1f, 1f, alpha);
		}

	}
	

	void SetProgress(float progress)
	{
		if(loading == null) return;

		// The bar grows through its x scale, and the thumb is moved to the bar's current right
		// edge.
		loading.transform.localScale = new Vector3(progress, 1f, 1f);
		if(loadingThumb != null)
			loadingThumb.transform.position = new Vector3(loading.bounds.center.x + loading.bounds.extents.x, loadingThumb.transform.position.y, loadingThumb.transform.position.z);
	}


	void Resize()
	{
		ResizeSpriteToScreen();
		MoveToCorner();
		// Both resize methods write resizedTransform.localScale, so with both a sprite and a mesh
		// background the mesh result wins.
		ResizeMeshToScreen();
	}


	void ResizeSpriteToScreen()
	{
		if (resizedTransform == null)
		{
			resizedTransform = transform;
		}
		
		if (background != null && background.sprite != null)
		{
			resizedTransform.localScale = new Vector3(1, 1, 1);
			
			float spriteWidth = background.sprite.bounds.size.x;
			float spriteHeight = background.sprite.bounds.size.y;
			
			float cameraHeight = UIUtils.GetCameraHeight();
			float cameraWidth = UIUtils.GetCameraWidth();
			
			float scaleWidth = cameraWidth / spriteWidth;
			float scaleHeight = cameraHeight / spriteHeight;
	
			float scaleX = scaleWidth;
			float scaleY = scaleHeight;
	
			// Uses the larger ratio on both axes so the sprite covers the screen and the overflow
			// is cropped. For example, a 4x4 sprite on a 10x5 camera gives 2.5 and 1.25; both
			// become 2.5, so the sprite spans 10x10.
			if (scaleWidth > scaleHeight)
			{
				scaleY = scaleWidth;
			}
			if (scaleWidth < scaleHeight)
			{
				scaleX = scaleHeight;
			}
			resizedTransform.localScale = new Vector3(scaleX, scaleY, 1);
		}
	}


	void MoveToCorner()
	{
		float cameraHeight = UIUtils.GetCameraHeight();
		float cameraWidth = UIUtils.GetCameraWidth();
		
		if (cornerObject != null)
		{
			float padding = 1f;
			// Bottom-right corner, inset one unit on each side.
			cornerObject.localPosition = new Vector3(cameraWidth / 2f - padding, -cameraHeight / 2f + padding, 0);
		}

		if (bottomObject != null)
		{
			float padding = 0.2f;
			bottomObject.localPosition = new Vector3(0, -cameraHeight / 2f + padding, 0);
		}
	}


	void ResizeMeshToScreen()
	{
		if (resizedTransform == null)
		{
			resizedTransform = transform;
		}
	
		if (backgroundMesh != null && backgroundMesh.material != null && backgroundMesh.material.mainTexture != null)
		{
			resizedTransform.localScale = new Vector3(1, 1, 1);

			int textureWidth = backgroundMesh.material.mainTexture.width;
			int textureHeight = backgroundMesh.material.mainTexture.height;

			float textureScaleX = 1;
			float textureScaleY = 1;
			
			// Normalizes the texture aspect so its longer side is 1; for example, 2048x1024 gives
			// 1 by 0.5. On a 16x9 camera that gives scaleWidth 16 and scaleHeight 18. Both become
			// 18, so the final scale is 18x9.
			if (textureWidth > textureHeight)
			{
				textureScaleY = (float)textureHeight / (float)textureWidth;
			}
			else
			{
				textureScaleX = (float)textureWidth / (float)textureHeight;
			}
		
			float cameraHeight = UIUtils.GetCameraHeight();
			float cameraWidth = UIUtils.GetCameraWidth();
			
			float scaleWidth = cameraWidth / textureScaleX;
			float scaleHeight = cameraHeight / textureScaleY;
			
			float scaleX = scaleWidth;
			float scaleY = scaleHeight;
	
			if (scaleWidth > scaleHeight)
			{
				scaleY = scaleWidth;
			}
			if (scaleWidth < scaleHeight)
			{
				scaleX = scaleHeight;
			}
			resizedTransform.transform.localScale = new Vector3(scaleX * textureScaleX, scaleY * textureScaleY, 1);
		}
	}

	
	
	private IEnumerator LoadMainMenu()
	{
		if (Time.timeScale < 0.1f)
		{
			Debug.LogError("Wrong Time Scale: " + Time.timeScale + " - Aborting load");
			yield break;	
		}
		waitTill = Time.realtimeSinceStartup + minimumLoadingTime;
		
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		
		AsyncOperation async = SceneManager.LoadSceneAsync((int)Scenes.Menu);
		// With activation held back, Unity stops reporting progress at 0.9, which is why the loop
		// below ends there.
		async.allowSceneActivation = false;

		float displayedProgress = 0f;

		//Load until almost finished
		while (async.progress < 0.9f)
		{
			displayedProgress = async.progress;

			SetProgress(async.progress);
			yield return null;
		}
		
		Debug.Log("Loaded real");

		float loadedAt = Time.realtimeSinceStartup;
        //Simulate real loading until X seconds passed and the permission check finished
		while (Time.realtimeSinceStartup < waitTill || !permissionCheckPassed)
		{
			float t = (Time.realtimeSinceStartup - loadedAt) / (waitTill - loadedAt);
			SetProgress(Mathf.Lerp(displayedProgress, 1.0f, t));

			yield return null;
		}
		
		HideProgress();
		Debug.Log("Loaded");

		// Activation is allowed only after the hide tween starts, and the yield waits for the
		// scene switch.
		async.allowSceneActivation = true;
		yield return async;
	}


	void HideProgress()
	{
		Debug.Log("Hiding Progress - levles loaded!");
		// Scales the whole loading object down to zero over ScaleTime (0.5 s) with ease-in.
		TweenScale hideTween = TweenScale.Begin(loadingObject, ScaleTime, Vector3.zero);
		hideTween.method = UITweener.Method.EaseIn;
	}

	
}
