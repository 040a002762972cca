/*
 * Fans one text, colour and font out to a group of TextMesh children, and arranges shadow copies
 * around them as an outline. Because it runs in edit mode, the setup in Awake also applies in the
 * editor, and edit-mode calls to SetText always rewrite the meshes.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class TextLabel : MonoBehaviour {

        public Font font = null;
        public float characterSize = 0;
        public string text = string.Empty;
        public List<TextMesh> TextMeshes = new List<TextMesh>();
        public List<TextMesh> TextMeshesShadow = new List<TextMesh>();
        public float shadowOffset = 0.01f;

        void Check () {
                // The list is filled only when it is empty, so a list set in the Inspector is
                // kept. GetComponentsInChildren also returns a TextMesh on this object itself, and
                // the first mesh's font becomes the shared font when none is set.
                if(TextMeshes.Count == 0) {
                        var textMeshes = gameObject.GetComponentsInChildren<TextMesh>();
                        foreach(var textMesh in textMeshes) {
                                TextMeshes.Add(textMesh);
                                if(font == null) {
                                        font = textMesh.font;
                                }
                        }
                }

                // A characterSize of 0, the default, leaves every mesh's font, material and size
                // as they are.
                if(characterSize > 0) {
                        foreach(var textMesh in TextMeshes) {
                                if(textMesh != null) {
                                        textMesh.font = font;
                                        textMesh.GetComponent<MeshRenderer>().material = font.material;
                                        textMesh.characterSize = characterSize;
                                }
                        }
                }


                // The sorting layer of this object's own RendererSortLayerScript is copied to
                // every such script below it, so all meshes draw on one layer.
                var sortingLayerScript = GetComponent<RendererSortLayerScript>();
                if(sortingLayerScript != null) {
                        foreach (var renderer in GetComponentsInChildren<RendererSortLayerScript>()) {
                                renderer.sortingLayerName = sortingLayerScript.sortingLayerName;
                        }
                }
                // A non-empty shadow list must hold at least four meshes, placed on the diagonals.
                // With the default offset of 0.01, entry 0 sits at (0.01, 0.01, 0). A list longer
                // than four must hold eight, with entries 4 to 7 on the axes.
                if (TextMeshesShadow.Count > 0)
                {
                    TextMeshesShadow[0].transform.localPosition = new Vector3(shadowOffset, shadowOffset, 0);
                    TextMeshesShadow[1].transform.localPosition = new Vector3(-shadowOffset, -shadowOffset, 0);
                    TextMeshesShadow[2].transform.localPosition = new Vector3(shadowOffset, -shadowOffset, 0);
                    TextMeshesShadow[3].transform.localPosition = new Vector3(-shadowOffset, shadowOffset, 0);
                    if (TextMeshesShadow.Count > 4)
                    {
                        TextMeshesShadow[4].transform.localPosition = new Vector3(shadowOffset, 0, 0);
                        TextMeshesShadow[5].transform.localPosition = new Vector3(0, shadowOffset, 0);
                        TextMeshesShadow[6].transform.localPosition = new Vector3(-shadowOffset, 0, 0);
                        TextMeshesShadow[7].transform.localPosition = new Vector3(0, -shadowOffset, 0);
                    }
                }
        }

        void Awake () {
                Check();
        }

    public void SetText(int newText)
    {
        // The stored text is the converted one, so input that contains the two-character sequence
        // backslash-n never equals it and is reapplied on every call. SetText writes only
        // TextMeshes and never the shadow list.
        if (text != newText + "" || !Application.isPlaying) {
            text = this.PrepareText(newText.ToString());

            foreach (var textMesh in TextMeshes)
            {
                if (textMesh != null)
                {
                    textMesh.text = text;
                }
            }
        }
    }

    public void SetColor(Color newColor)
    {
        foreach (var textMesh in TextMeshes)
        {
            if (textMesh != null)
            {
                textMesh.color = newColor;
            }
        }
    }

    private string PrepareText (string rawText) {
        // Turns the two characters backslash and n, as typed in the Inspector or in data, into a
        // real line break.
        return rawText.Replace("\\n", "\n");
    }

    public void SetText (string newText) {
        if(text != newText || !Application.isPlaying) {
                text = PrepareText(newText);
                foreach(var textMesh in TextMeshes) {
                        if(textMesh != null) {
                                textMesh.text = text;
                        }
                }
        }
    }

        /// <summary>
        /// Hides the meshes by turning off their renderers and leaves their text unchanged.
        /// </summary>
        public void Disable() {
                foreach(var textMesh in TextMeshes) {
                        textMesh.GetComponent<Renderer>().enabled = false;
                }
        }

        public void Enable() {
                foreach(var textMesh in TextMeshes) {
                        textMesh.GetComponent<Renderer>().enabled = true;
                }
        }

}
