/*
 * Device-id variant of the purchase service: Init goes straight to Auth, the auth request uses
 * DeviceUniqueIdentifier, and the client id comes from GlobalSetup.deviceID.
 */
using System;
using UnityEngine;

public class AndroidPlayStoreLegacy : UnibillPurchaseService
{
    /*
     * Overriden Methods
     */

    public override void Init(string userid)
    {
        Auth(userid);
    }

    public override AuthRequest GetAuthRequest()
    {
        return new DeviceAuthRequest(DeviceUniqueIdentifier.Get(), "ANDROID", String.Empty);
    }

    public override string GetClientId()
    {
        return GlobalSetup.deviceID;
    }
}
