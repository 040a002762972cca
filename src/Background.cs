/*
 * Moves an object as a parallax layer that follows the camera, or the mouse when MouseReact is
 * set, by a fraction given by scale. Init records the object's starting world and local positions
 * and measures the combined renderer bounds. Each LateUpdate works out how far the tracked point
 * has crossed the tile's span. It then places the object at its start plus the point's
 * displacement times scale, and sets an optional lens flare's brightness. EditorUpdate runs the
 * same step from outside play mode, and Revert restores the recorded local position.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    private bool reinit;

    public float scale;
    public bool VerticalMovement;
    public bool MouseReact;
    public LensFlare flare;
    private Vector3 cameraAbsPosition;
    private Vector3 initialTileAbsPosition;
    private Vector3 initialTileLocalPosition;
    private Vector3 offset;
    public Camera cam;

    private bool LocalCamera = true;
    private Bounds combinedBounds;

    private float localCameraKoef = 0.0f;
    private float donePercent = 0.0f;

    void Destroy()
    {
    }

    //AWAKE
    void Awake()
    {
        cam = Camera.main;
    }

    //START
    void Start()
    {
        Init();
    }

    public void SetBounds()
    {
        // A default Bounds has zero center and size, so with no renderer the width is 0 and the
        // offset is minus the position.
        combinedBounds = new Bounds();

        Renderer objectRenderer = transform.GetComponentInChildren<Renderer>();
        if (objectRenderer != null)
        {
            //Set the combined bounds to the renderer bounds.
            combinedBounds = objectRenderer.bounds;

            //Find all child renderers.
            Renderer[] childRenderers = (transform.GetComponentsInChildren<Renderer>());
            if (childRenderers.Length > 0)
            {
                //Encapsulate all child renderers.
                foreach (Renderer childRenderer in childRenderers)
                {
                    // Re-encapsulating bounds that are already contained leaves the total
                    // unchanged, so the seed renderer has no effect here.
                    if (childRenderer != GetComponent<Renderer>())
                    {
                        combinedBounds.Encapsulate(childRenderer.bounds);
                    }
                }
            }
            else
            {
                Debug.Log("No renderers found!", gameObject);
            }
        }
    }

    private void Gizmo()
    {
        SetCollider();

        Gizmos.color = new Color(1, 1, 1, 0.3f);
        Vector3 v3CenterAndSize = Vector3.one;
        v3CenterAndSize.x = combinedBounds.size.x;
        v3CenterAndSize.y = combinedBounds.size.y;
        v3CenterAndSize.z = combinedBounds.size.z;
        Gizmos.DrawWireCube(combinedBounds.center, v3CenterAndSize);

        if (scale > 0)
        {
            // At scale 1 the layer moves exactly with the camera, so its range is drawn as the
            // width times 10000. For scale 2 the width divided by (scale - 1) gives the width
            // itself; for scale -1, width / (1 - scale) gives half the width.
            if (scale == 1.0f)
            {
                Gizmos.color = Color.red;
                v3CenterAndSize.x = combinedBounds.size.x * 10000;
            }
            else
            {
                if (scale > 1)
                {
                    Gizmos.color = Color.yellow;
                    v3CenterAndSize.x = combinedBounds.size.x / (scale - 1);
                }
                else
                {
                    Gizmos.color = Color.blue;
                    v3CenterAndSize.x = combinedBounds.size.x / (scale - 1);
                }
            }
        }
        else
        {
            v3CenterAndSize.x = combinedBounds.size.x / (1.0f - scale);
            Gizmos.color = Color.green;
        }

        // Adding (initial position - current position) keeps the range box at the layer's starting
        // place while the object moves.
        Gizmos.DrawWireCube(combinedBounds.center + (initialTileAbsPosition - transform.position), v3CenterAndSize);
    }

    void OnDrawGizmos()
    {
    }


    void OnDrawGizmosSelected()
    {
        Gizmo();
    }

    public void SetCollider()
    {
        SetBounds();

        // The offset from the pivot to the visual center lets the border and position math work
        // from the bounds' middle.
        offset = combinedBounds.center - gameObject.transform.position;
    }

    public float GetWidth()
    {
        return combinedBounds.size.x;
    }

    public float GetXOffset()
    {
        return offset.x;
    }
    public float GetYOffset()
    {
        return offset.y;
    }

    void OnEnable()
    {
        Init();
    }

    internal void EditorUpdate()
    {
        // Calls LateUpdate directly, so the same reinit, camera and positioning steps run outside
        // the player loop.
        LateUpdate();
    }
    // Update is called once per frame
    void LateUpdate()
    {
        // Init runs once and the flag is cleared, so positions are recaptured before this frame's
        // move.
        if(reinit)
        {
            Init();
            reinit = false;
        }

        if(cam == null)
        {
            cam = Camera.main;

        }
        cameraAbsPosition = cam.transform.position;
        if (MouseReact)
        {
            LocalCamera = false;

            Vector3 v = Input.mousePosition - new Vector3(Screen.width / 2.0f,Screen.height / 2.0f);
            Debug.Log(v);

            cameraAbsPosition = cam.ScreenToWorldPoint(Input.mousePosition);

        }
        
        // With LocalCamera set and the point outside the span, the factor stays 0 and the layer
        // sits at its initial position.
        localCameraKoef = 0.0f;

        donePercent = GetTilePercent();

        if (LocalCamera)
        {
            if (IsTileVisible())
            {
                localCameraKoef = 1.0f;
            }
        }
        else
        {
            localCameraKoef = 1.0f;
        }

        float positionY = initialTileAbsPosition.y;
        if (VerticalMovement)
        {
            positionY = ((cameraAbsPosition.y - initialTileAbsPosition.y - GetYOffset()) * (scale * localCameraKoef) + initialTileAbsPosition.y);
        }

        if (flare != null)
        {
            // The percentages 0.5, 0.25 and 0 give brightness values of 1, 0.5 and 0.
            flare.brightness = 1- Mathf.Abs(donePercent - 0.5f)*2.0f;
        }

        // For example, camera x 10, initial x 0, offset 0, scale 0.5 and factor 1 give x = 10 *
        // 0.5 + 0 = 5, so the layer travels half as far as the camera.
        SetPosition(new Vector3((cameraAbsPosition.x - initialTileAbsPosition.x - GetXOffset()) * (scale * localCameraKoef) + initialTileAbsPosition.x, positionY, initialTileAbsPosition.z));
    }

    bool IsTileVisible()
    {

        // The limits are strict, so a percent of exactly 0 or 1 counts as not visible.
        return (donePercent > 0 && donePercent < 1.0f);

    }


    float GetTilePercent()
    {
        float cameraWidth = UIUtils.GetCameraWidth();
        float graphTileLeftBorder = GetTileLeftBorder(cameraWidth);
        float graphTileRightBorder = GetTileRightBorder(cameraWidth);

        // When the camera x equals a border exactly, none of the three tests matches and
        // donePercent keeps its previous value.
        if (graphTileLeftBorder > cameraAbsPosition.x)
        {
            donePercent = 0;
        }
        if (graphTileRightBorder < cameraAbsPosition.x)
        {
            donePercent = 1.0f;
        }
        if (graphTileLeftBorder < cameraAbsPosition.x && cameraAbsPosition.x < graphTileRightBorder)
        {

            localCameraKoef = 1.0f;
            // For example, borders of -15 and 15 with camera x 0 give 1 - 15/30 = 0.5.
            donePercent = 1.0f - (graphTileRightBorder - cameraAbsPosition.x) / (graphTileRightBorder - graphTileLeftBorder);

        }


        return donePercent;
    }
    float GetBackgroundRightBorder(float cameraWidth)
    {
        // The span is the tile widened by half a camera width on each side. For a tile 20 wide
        // centered at 0 and a camera 10 wide, the borders are -15 and 15.
        return (initialTileAbsPosition.x + GetWidth() / 2.0f + GetXOffset() + cameraWidth / 2.0f);
    }
    float GetBackgroundLeftBorder(float cameraWidth)
    {
        return (initialTileAbsPosition.x - GetWidth() / 2.0f + GetXOffset() - cameraWidth / 2.0f);
    }
    float GetTileRightBorder(float cameraWidth)
    {
        return GetBackgroundRightBorder(cameraWidth);
    }
    float GetTileLeftBorder(float cameraWidth)
    {
        return GetBackgroundLeftBorder(cameraWidth);
    }

    void SetPosition(Vector3 newPos)
    {
        transform.position = newPos;
    }
    public void Revert()
    {
        // This restores the position relative to the parent, not the world position.
        transform.localPosition = initialTileLocalPosition;
        Debug.Log("Transform " + transform.name + " X:" + initialTileLocalPosition.x);
    }
    public void Init()
    {
        // Whatever the transform holds now becomes the rest position, so calling Init after the
        // layer has moved makes the moved place the new origin.
        initialTileAbsPosition = transform.position;
        initialTileLocalPosition = transform.localPosition;

        cameraAbsPosition = Vector3.zero;

        // LocalCamera becomes false only after MouseReact runs in LateUpdate. Any Background
        // component on an ancestor then causes an exception.
        if (!LocalCamera)
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                if (t.GetComponent<Background>() != null)
                {
                    throw new System.Exception(string.Format("Nested background components in {0} and {1}", t.name, name));
                }
            }

        }

        SetCollider();
    }
}
