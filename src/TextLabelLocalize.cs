/*
 * Fills the TextLabel on the same object with the localized string for its key. This happens on
 * enable and on start, so on first activation it runs twice.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(TextLabel))]
public class TextLabelLocalize : MonoBehaviour {

        public string key;

        /// <summary>
        /// Acts as a write-only pass-through, so a null or empty lookup result leaves the current
        /// label text in place.
        /// </summary>
        public string value { set {
            if(!string.IsNullOrEmpty(value)) {
                var component = GetComponent<TextLabel>();
                if(component != null) {
                                component.SetText(value);
                        }
                }
        }}

        void OnEnable() { OnLocalize(); }

        void Start () {
                OnLocalize();
        }

        void OnLocalize () {
                if (!string.IsNullOrEmpty(key)) {
                        value = Localization.Get(key);
                }
        }
}
