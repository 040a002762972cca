/*
 * Holds the board's prefabs, set in the scene, and keeps the latest awakened instance in a static
 * field. Candy and cell prefabs are looked up by object name. A candy is looked up first by its
 * item kind joined with its colour, then by the item kind alone. Gravity prefabs are indexed by
 * the direction's enum value. A lookup that finds nothing returns null and logs an error unless
 * silent.
 */
using UnityEngine;

public class GamePrefabs : GamePrefabsAbstract
{
	public static GamePrefabs instance;

	[Header("Candies and cells, found by name: ItemKind (+ ColorKind), CellKind")]
	public GameObject[] candyPrefabs = new GameObject[0];
	public GameObject[] cellPrefabs = new GameObject[0];

	[Header("Board")]
	public GameObject universalPlayingObjectPrefab;
	public GameObject goldCandy;
	public GameObject negativeCandy;
	public GameObject jokerCandy;
	public GameObject movingJellyPrefab;
	public GameObject[] playingObjectBackPrefab = new GameObject[0];
	public GameObject cagePrefab;
	public GameObject wall;
	public GameObject wallHorizontal;
	public GameObject Collector;
	public GameObject changeling;
	public GameObject teleportIn;
	public GameObject teleportOut;
	public GameObject inputGate;
	public GameObject outputGate;
	public CornersPrefab cornersPrefab;
	public ColorKind[] excludedColors;
	public Shader ObjectsShader;

	[Header("Selection and effects")]
	public GameObject candySelection;
	public GameObject candySelectMe;
	public GameObject starParticles;
	public GameObject jellyParticles;
	public GameObject movingJellyParticles;
	public GameObject cakeParticles;

	[Header("Tutorial")]
	public GameObject tutorialFinger;
	public GameObject tutorialBoosterFinger;
	public GameObject tutorialFade;

	[Header("Editor")]
	public GameObject[] checkpoints;
	public GameObject[] gravityPrefabs = new GameObject[0];
	public GameObject generatorOn;
	public GameObject generatorOff;
	public GameObject passable;
	public GameObject notAvailable;
	public Texture2D inputGateEditor;
	public Texture2D outputGateEditor;

	protected override void Awake()
	{
		// base.Awake sets instanceAbstract, so both statics point at this object.
		base.Awake();
		instance = this;
	}

	public GameObject GetPrefab(ItemKind itemKind, ColorKind colorKind = ColorKind.None, bool silent = false)
	{
		GameObject prefab = null;
		if (colorKind != ColorKind.None)
		{
			// For example, Fantik with colour Red1 looks for "FantikRed1" first, then "Fantik".
			prefab = Find(candyPrefabs, itemKind.ToString() + colorKind);
		}
		if (prefab == null)
		{
			prefab = Find(candyPrefabs, itemKind.ToString());
		}
		if (prefab == null && !silent)
		{
			Debug.LogError("No prefab for " + itemKind + " " + colorKind);
		}
		return prefab;
	}

	public GameObject GetPrefab(CellKind cellKind, bool silent = false)
	{
		GameObject prefab = Find(cellPrefabs, cellKind.ToString());
		if (prefab == null && !silent)
		{
			Debug.LogError("No prefab for cell " + cellKind);
		}
		return prefab;
	}

	public GameObject GetGravity(GravityDirection gravity)
	{
		int index = (int)gravity;
		// A missing array or an out-of-range direction gives null rather than an exception.
		if (gravityPrefabs == null || index < 0 || index >= gravityPrefabs.Length)
		{
			return null;
		}
		return gravityPrefabs[index];
	}

	static GameObject Find(GameObject[] prefabs, string name)
	{
		if (prefabs != null)
		{
			foreach (GameObject prefab in prefabs)
			{
				// Names must match exactly. Null slots are skipped, and among duplicates the first
				// in the array wins.
				if (prefab != null && prefab.name == name)
				{
					return prefab;
				}
			}
		}
		return null;
	}
}
