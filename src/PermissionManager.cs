/*
 * Lazily creates a persistent singleton that forwards permission checks and requests to a Java
 * class through Unity's Android bridge. Synchronous checks return the Java boolean directly. Async
 * calls store one callback per kind, and a private handler later turns the string result into a
 * bool and invokes it.
 */
using UnityEngine;

public class PermissionManager : MonoBehaviour
{
	private static PermissionManager instance = null;

	public System.Action<bool> PermissionCheckCallback = null;
	public System.Action<bool> PermissionRequestCallback = null;

	private AndroidJavaClass permissionManagerClass;

	public const string WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";

	private const string PERMISSION_GRANTED = "PERMISSION_GRANTED";

	public static PermissionManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject obj = new GameObject("PermissionManager");
				// Surviving scene loads keeps the stored callbacks alive until the answer arrives.
				DontDestroyOnLoad(obj);

				instance = obj.AddComponent<PermissionManager>();
				instance.Initialize();
			}

			return instance;
		}
	}


	private void Initialize()
	{
		permissionManagerClass = new AndroidJavaClass("com.dalderio.androidpermissions.PermissionManager");
	}

	public bool CheckPermission(string permission)
	{
		return permissionManagerClass.CallStatic<bool>("checkPermissions", permission);
	}

	public void CheckPermissionAsync(string permission, System.Action<bool> permissionCheckCallback)
	{
		// A second async check before the first answers overwrites the earlier callback, so only
		// the newest caller is notified.
		PermissionCheckCallback = permissionCheckCallback;
		permissionManagerClass.CallStatic("checkPermissionsAsync", permission);
	}

	public void RequestPermission(string permission, System.Action<bool> permissionRequestCallback)
	{
		PermissionRequestCallback = permissionRequestCallback;
		permissionManagerClass.CallStatic("requestPermission", permission);
	}

	private void permissionCheckCallbackInternal(string message)
	{
		// Only the exact PERMISSION_GRANTED text counts as granted; any other message yields
		// false.
		bool permissionState = message == PERMISSION_GRANTED;
		if (PermissionCheckCallback != null)
			PermissionCheckCallback(permissionState);

		// Clearing the callback makes each stored callback fire at most once.
		PermissionCheckCallback = null;
	}

	private void permissionRequestCallbackInternal(string message)
	{
		bool permissionState = message == PERMISSION_GRANTED;
		if (PermissionRequestCallback != null)
			PermissionRequestCallback(permissionState);

		PermissionRequestCallback = null;
	}
}
