// Stands in for Unity's engine part UI.Image (a uGUI picture: sprite and colour are kept, nothing is drawn).
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool raycastTarget = true;
        public bool preserveAspect;
        public float fillAmount = 1f;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
}
