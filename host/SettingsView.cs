// What the settings and the screen's layout show: the game's own 3D texts (TextLabel), the music playing and at what volume,
// and how each object fitted to the screen fits it (its scale, a widget's size in GUI pixels, a camera's size).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static partial class View
{
	static void Settings(StringBuilder sb)
	{
		List<string> texts = Active<TextLabel>().Where(l => !string.IsNullOrEmpty(l.text)).Select(l => l.name + ": " + l.text.Replace("\n", " ")).ToList();
		if (texts.Count > 0)
		{
			sb.AppendLine("texts: " + string.Join(" | ", texts));
		}
		List<string> playing = Active<AudioSource>().Where(s => s.isPlaying && s.clip != null).Select(s => s.clip.name + " at volume " + Number(s.volume)).ToList();
		if (playing.Count > 0)
		{
			sb.AppendLine("playing: " + string.Join(" | ", playing));
		}
		List<string> fitted = Active<ScreenSizeListener>().Where(l => !(l is WindowBackgroundCloserGeneral)).Select(Fit).ToList();
		if (fitted.Count > 0)
		{
			sb.AppendLine("fitted to " + Screen.width + "x" + Screen.height + ": " + string.Join(" | ", fitted));
		}
	}

	static string Fit(ScreenSizeListener listener)
	{
		Camera camera = listener.GetComponent<Camera>();
		UIWidget widget = listener.GetComponent<UIWidget>();
		if (camera != null)
		{
			return listener.name + " size " + Number(camera.orthographicSize);
		}
		if (widget != null)
		{
			return listener.name + " " + widget.width + "x" + widget.height;
		}
		return listener.name + " scale " + Number(listener.transform.localScale.x) + "x" + Number(listener.transform.localScale.y);
	}

	static string Number(float value)
	{
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
