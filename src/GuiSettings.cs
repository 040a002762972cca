using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// The settings of the game's GUI, one object kept across scenes: the popup prefabs, the prefabs the GUI spawns
// and how the screen's tiles move aside while popups are shown.
public class GuiSettings : MonoBehaviour
{
	private static GuiSettings instance;

	public List<IngamePopupGeneral> popups = new List<IngamePopupGeneral>();
	public VolumeSettings prefabVolumeSettings;
	public GameObject friendPickPrefab;

	// how far a tile moves per position (GUI tiles in GUI pixels, world tiles in world units), and in what time
	public Vector3 tilesStep = new Vector3(0f, -2000f, 0f);
	public Vector3 tilesStepWorld = new Vector3(0f, -20f, 0f);
	public float tilesMoveTime = 0.3f;

	private Dictionary<GameObject, Vector3> tilesHome = new Dictionary<GameObject, Vector3>();
	private Dictionary<GameObject, Coroutine> tilesMoves = new Dictionary<GameObject, Coroutine>();

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			MusicManager musicManager = GetComponent<MusicManager>();
			if (musicManager != null)
			{
				musicManager.ManualAwake();
				SceneManager.sceneLoaded += Music.OnSceneLoaded;
			}
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	public static GuiSettings GetInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<GuiSettings>();
		}
		return instance;
	}

	public static GameObject GetFriendPickPrefab()
	{
		GuiSettings settings = GetInstance();
		return settings != null ? settings.friendPickPrefab : null;
	}

	// Moves the tiles to the position (0 is home, where they are shown; any other is off the screen, where they are hidden).
	public static void StartTilesMove(GameObject tiles, int position, bool world)
	{
		GuiSettings settings = GetInstance();
		if (settings == null)
		{
			NGUITools.SetActive(tiles, position == 0);
			return;
		}
		Coroutine previous;
		if (settings.tilesMoves.TryGetValue(tiles, out previous))
		{
			settings.StopCoroutine(previous);
		}
		settings.tilesMoves[tiles] = settings.StartCoroutine(settings.MoveTiles(tiles, position, world));
	}

	IEnumerator MoveTiles(GameObject tiles, int position, bool world)
	{
		Vector3 home;
		if (!tilesHome.TryGetValue(tiles, out home))
		{
			home = tiles.transform.localPosition;
			tilesHome[tiles] = home;
		}
		Vector3 from = tiles.transform.localPosition;
		Vector3 to = home + (world ? tilesStepWorld : tilesStep) * position;
		if (position == 0)
		{
			NGUITools.SetActive(tiles, true);
		}
		for (float time = 0f; time < tilesMoveTime; time += Time.unscaledDeltaTime)
		{
			if (tiles == null)
			{
				yield break;
			}
			tiles.transform.localPosition = Vector3.Lerp(from, to, time / tilesMoveTime);
			yield return null;
		}
		if (tiles == null)
		{
			yield break;
		}
		tiles.transform.localPosition = to;
		if (position != 0)
		{
			NGUITools.SetActive(tiles, false);
		}
	}
}
