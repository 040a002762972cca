/*
 * Binds a UI button to a login partner and fills in whatever is unset: the button comes from the
 * same GameObject and the partner from the GameObject's name. Awake calls ManualAwake, which can
 * also be called directly. ExecuteInEditMode makes this run in the editor as well.
 */
using DaldeRio.Core;
using UnityEngine;

[ExecuteInEditMode]
[DisallowMultipleComponent]
[RequireComponent(typeof(UIButton))]
public class PartnerLoginButton : MonoBehaviour
{
    public PartnerKind partner;
    public UIButton button;

    public PartnerLoginButton()
    {
    }

    public void ManualAwake()
    {
        if (this.button == null)
        {
            this.button = base.GetComponent<UIButton>();
            // Click handlers are cleared only when the button was just looked up, so handlers on a
            // button assigned in advance are kept.
            this.button.onClick.Clear();
        }
        if (this.partner == PartnerKind.None)
        {
            string name = base.gameObject.name;
            // A name matching none of these cases leaves the partner as None.
            switch (name)
            {
                case "ConnectWithFBButton":
                    this.partner = PartnerKind.Facebook;
                    break;
                case "ConnectWithOkButton":
                    this.partner = PartnerKind.Ok;
                    break;
                case "ConnectWithGoogleButton":
                    this.partner = PartnerKind.GooglePlus;
                    break;
                case "ConnectWithKakaoButton":
                    this.partner = PartnerKind.Kakao;
                    break;
            }
        }
    }

    private void Awake()
    {
        this.ManualAwake();
    }
}
