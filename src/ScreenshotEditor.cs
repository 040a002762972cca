using UnityEngine;

[ExecuteInEditMode]
public class ScreenshotEditor : MonoBehaviour
{
    public bool start;
    public int scale = 1;

    private string GenerateFilenameForScreenshot()
    {
        // Generate the screenshot path here
		string path = this.transform.name;
		// Only the first child is used; with no children the own name stays.
		foreach( Transform child in this.transform )
		{
			path = child.name;
			IngamePopupGeneral general = child.gameObject.GetComponent <IngamePopupGeneral>( );
			if ( general != null )
			{
				path = general.GetType( ) + "";
			}
			break;
		}
        // Captures within the same second get the same filename.
        return string.Format("Screenshot_{0}_{1}.png", path, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            CaptureScreenshot();
            // Clearing the flag limits capture to one per toggle, also in edit mode.
            start = false;
        }
    }

    private void CaptureScreenshot()
    {
        // Generate screenshot with a relative path from the game project root
        string filename = GenerateFilenameForScreenshot();
        string path = string.Empty + filename;
        Debug.Log("!Capturing screenshot: " + path);
        // Scale multiplies resolution, e.g. 2 turns 1024x768 into 2048x1536.
        Application.CaptureScreenshot(path, scale);
    }
}
