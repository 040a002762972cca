// Stands in for Unity's engine part AndroidJavaObject and AndroidJavaClass (a device that has granted nothing: calls give default values, and the game's permission plugin answers every check or request "denied" by a message to its PermissionManager object, as Android's UnitySendMessage does).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        const string PermissionPlugin = "com.dalderio.androidpermissions.PermissionManager";

        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }

        /// <summary>
        /// Unity runs the named static Java method; here only the permission plugin's two methods
        /// answer, always denied.
        /// </summary>
        public void CallStatic(string methodName, params object[] args)
        {
            if (className != PermissionPlugin) return;
            string callback = methodName == "checkPermissionsAsync" ? "permissionCheckCallbackInternal" : methodName == "requestPermission" ? "permissionRequestCallbackInternal" : null;
            GameObject receiver = GameObject.Find("PermissionManager");
            if (callback != null && receiver != null) receiver.SendMessage(callback, "PERMISSION_DENIED");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
