/*
 * Cycles a list of page objects like a slideshow: the ActivePageIndex setter wraps the index,
 * hides the old page and shows the new one, while FixedUpdate counts down PageShowTime and
 * advances one page each time it runs out.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class Comix : MonoBehaviour
{
    private int _ActivePageIndex = -1;

    private GameObject _ActivePage;

    public List<GameObject> Pages = new List<GameObject>();

    [Tooltip("Will switch pages while true")] public bool Play = true;

    [Tooltip("How long each page will be shown")] public float PageShowTime = 2f;

    private float LeftPageShowTime;

    public int ActivePageIndex
    {
        get
        {
            // Reports -1 until a page has been activated.
            if (ActivePage != null)
            {
                return _ActivePageIndex;
            }
            return -1;
        }
        set
        {
            // Wraps both ways, so with 3 pages, 3 becomes 0 and -1 becomes 2.
            if (value >= Pages.Count)
            {
                value = 0;
            }

            if (value < 0)
            {
                value = Pages.Count - 1;
            }

            // Setting the current index again changes nothing.
            if (value != _ActivePageIndex)
            {
                if (_ActivePage != null)
                {
                    NGUITools.SetActive(_ActivePage, false);
                }

                _ActivePage = Pages[value];
                NGUITools.SetActive(_ActivePage, true);

                _ActivePageIndex = value;
            }
        }
    }

    public GameObject ActivePage
    {
        get { return _ActivePage; }
    }

    private void Start()
    {
        ActivePageIndex = 0;
        LeftPageShowTime = PageShowTime;
    }

    private void FixedUpdate()
    {
        if (!Play)
        {
            return;
        }

        // Counted in fixed timesteps, so elapsed time follows the physics rate rather than the
        // frame rate.
        LeftPageShowTime -= Time.fixedDeltaTime;

        if (LeftPageShowTime <= 0)
        {
            ActivePageIndex++;
            LeftPageShowTime = PageShowTime;
        }
    }
}
