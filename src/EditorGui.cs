using System;
using System.Collections.Generic;

using UnityEngine;

// The level editor's frame, drawn with the immediate-mode GUI: the menu (help, quit, create, load, edit, play, publish), the editing modes,
// the brushes and their palette, the options of a level, undo, and the level's local and published copies. The game's own editor draws the board.
public abstract class EditorGui : MonoBehaviour
{
	// Seconds an edit waits before the local copy is written, unless saved at once.
	const float SaveDelay = 1f;

	/// <summary>
	/// The one editor; a second one, e.g. from loading the Editor scene again, is destroyed in
	/// Awake.
	/// </summary>
	static EditorGui instance;

	// The prefabs whose pictures the editor shows; the scene's GamePrefabs when none is set.
	public GamePrefabs prefabs;
	public float cellScale = 1f;

	public LevelConfigAbstract level;

	internal LevelEditorMenu currentMenu = LevelEditorMenu.Help;
	protected LevelEditorMode currentMode = LevelEditorMode.Palette;

	protected GUIContent[] brushes;
	protected List<BrushKind> brushKinds;
	protected List<ColorKind> brushColors;
	protected List<ItemKind> brushCandies;
	protected int selectedBrush;
	protected BrushKind currentBrush;
	protected ItemKind currentBrushCandy;
	protected ColorKind currentBrushColor;

	protected GUIContent[] checkpointBrushes;
	protected int selectedCheckpointBrush;

	protected Vector2 scrollPosition;
	protected Vector2 scrollPositionPalette;

	protected int tutorialStep;
	protected string[] tutorialNames;
	protected int errorCount;

	private readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
	private readonly List<string> undo = new List<string>();
	private LevelConfigAbstract playing;
	private bool playStarted;
	private bool changed;
	private float lastSaveTime;
	private string status = string.Empty;

	protected abstract Section currentSection { get; }
	public abstract int MaxNumberOfColumns { get; }

	public abstract LevelConfigAbstract CreateNewLevel(int rows = 9, int columns = 9);
	protected abstract void FillBrushes();
	protected abstract void DrawPalette(int cellSize, int paletteWidth, int brushPerRow, Vector2 rectSize);
	protected abstract void EditCells(Vector2 rectSize, int headerSize);
	protected abstract void DrawMainButtons();
	protected abstract int GetNumberOfColumnsForRow(int row);
	protected abstract List<LevelEditorMode> GetAllowedEditorModes();
	protected abstract bool HasColor(ItemKind itemKind);
	public abstract List<ItemKind> GetAllowedItemKindsForTarget();

	protected virtual Texture2D CustomGetTexture2D(GameObject prefab)
	{
		return null;
	}

	protected virtual void FillCheckpointBrushes()
	{
		checkpointBrushes = new GUIContent[0];
	}

	protected virtual void EditOptionCustom()
	{
	}

	protected virtual void EditOptionsPostCustom()
	{
	}

	protected virtual void OnPlayCustom(GameLogicAbstract gl)
	{
	}

	protected virtual void DrawTutorialHeader()
	{
	}

	// Draws what the game adds under the editor's header; returns the height it took.
	protected virtual int DrawCustomHeader()
	{
		return 0;
	}

	// True when cells keep their size (cellScale); else they are scaled so that every row fits the screen.
	protected virtual bool FixedHeight()
	{
		return false;
	}

	// The editor now edits level1: it is kept with the editor across scenes, the one edited before is let go, its edits written first.
	public virtual void OnLevelChanged(LevelConfigAbstract level1)
	{
		// Passing the level already edited keeps it, but undo and the tutorial state are still
		// reset.
		if (level != null && level != level1)
		{
			if (changed)
			{
				SaveLocal();
			}
			Destroy(level.gameObject);
		}
		level = level1;
		// Under the editor, which survives scene loads, the level is kept while the game scene
		// plays.
		level.transform.parent = transform;
		undo.Clear();
		tutorialStep = 0;
		tutorialNames = null;
		scrollPosition = Vector2.zero;
	}

	void Awake()
	{
		if (instance != null && instance != this)
		{
			// DestroyImmediate, so the duplicate is gone before it can draw or save.
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (prefabs == null)
		{
			// Picked up here, because GamePrefabs.instance may not exist yet when the editor
			// wakes.
			prefabs = GamePrefabs.instance;
		}
		// lastSaveTime is when the last write happened, not the last edit: an edit after a quiet
		// second is written on the next frame, quick edits at most once a second. Unscaled time,
		// so a paused game doesn't hold saves back.
		if (changed && Time.realtimeSinceStartup - lastSaveTime >= SaveDelay)
		{
			SaveLocal();
		}
		// OnPlayCustom runs once per play, on the first frame the game logic exists; Play resets
		// playStarted.
		if (currentMenu == LevelEditorMenu.Play && !playStarted && The.gameLogicAbstract != null)
		{
			playStarted = true;
			OnPlayCustom(The.gameLogicAbstract);
		}
	}

	void OnGUI()
	{
		Vector2 rectSize = new Vector2(Screen.width, Screen.height);
		DrawMenu();
		switch (currentMenu)
		{
			case LevelEditorMenu.Help:
				GUILayout.Label("Create: a new level of 9 x 9 cells. Load: a level saved here.");
				GUILayout.Label("Edit: pick a mode and a brush, click cells to paint them (right click takes off), Row/Col to add and remove.");
				GUILayout.Label("Play: the level in the game. Publish: the level to the server. Levels are saved here as they are edited.");
				break;
			case LevelEditorMenu.Load:
				foreach (string levelName in ServerLevels.GetLevelNames())
				{
					if (GUILayout.Button(levelName))
					{
						LoadLevel(levelName);
					}
				}
				break;
			case LevelEditorMenu.Edit:
				if (level != null)
				{
					int headerSize = DrawHeader();
					if (!FixedHeight())
					{
						// Cells are taken as 70 px, with one row spare. E.g. 700 px screen, 70 px
						// header, 9 rows: (700 - 70) / (70 * 10) = 0.9. Never above 1.
						cellScale = Mathf.Min(1f, (rectSize.y - headerSize) / (70f * (currentSection.numberOfRows + 1)));
					}
					if (currentMode == LevelEditorMode.Options)
					{
						EditOptions(rectSize, headerSize);
					}
					else
					{
						EditCells(rectSize, headerSize);
					}
				}
				break;
		}
	}

	private void DrawMenu()
	{
		GUILayout.BeginHorizontal();
		// Every menu value becomes a button, in the enum's order.
		foreach (LevelEditorMenu menu in Enum.GetValues(typeof(LevelEditorMenu)))
		{
			if (GUILayout.Button(menu.ToString()))
			{
				OnMenu(menu);
			}
		}
		GUILayout.Label(status);
		GUILayout.EndHorizontal();
	}

	private void OnMenu(LevelEditorMenu menu)
	{
		switch (menu)
		{
			case LevelEditorMenu.Quit:
				if (changed)
				{
					SaveLocal();
				}
				Application.Quit();
				return;
			case LevelEditorMenu.Create:
				LevelConfigAbstract created = CreateNewLevel();
				int number = 1;
				// The first free name. E.g. Level1 and Level2 exist: the new level is Level3.
				while (ServerLevels.Exists("Level" + number))
				{
					number++;
				}
				created.name = "Level" + number;
				OnLevelChanged(created);
				// Written at once, so the new level is in the Load list straight away.
				save(true);
				status = "Created " + level.name;
				// Changing menu here makes the page switch below go to Edit instead of Create.
				menu = LevelEditorMenu.Edit;
				break;
			case LevelEditorMenu.Play:
				if (level == null)
				{
					return;
				}
				Play();
				break;
			case LevelEditorMenu.Publish:
				if (level == null)
				{
					return;
				}
				Publish();
				// Publishing returns without changing the page; the status shows the result when
				// it comes.
				return;
		}
		// Leaving the Play page loads the editor scene again.
		if (currentMenu == LevelEditorMenu.Play && menu != LevelEditorMenu.Play)
		{
			PreloadScreen.LoadScene(Scenes.Editor);
		}
		currentMenu = menu;
	}

	// The header of the Edit page: modes, name, the game's main buttons, undo; returns its height.
	private int DrawHeader()
	{
		List<LevelEditorMode> modes = GetAllowedEditorModes();
		string[] modeNames = modes.ConvertAll(mode => mode.ToString()).ToArray();
		// When the current mode is not allowed, IndexOf gives -1 and the first allowed mode is
		// selected.
		int selectedMode = GUILayout.SelectionGrid(Mathf.Max(0, modes.IndexOf(currentMode)), modeNames, modeNames.Length);
		currentMode = modes[selectedMode];

		GUILayout.BeginHorizontal();
		string newName = GUILayout.TextField(level.name, GUILayout.Width(160));
		// An empty or blank name is ignored; a name is stored trimmed.
		if (newName != level.name && newName.Trim().Length > 0)
		{
			level.name = newName.Trim();
			save(true);
		}
		DrawMainButtons();
		if (undo.Count > 0 && GUILayout.Button("Undo"))
		{
			// The restored state is written at once; undo has one step fewer and nothing to redo.
			RestoreFromBackup(undo[undo.Count - 1]);
			undo.RemoveAt(undo.Count - 1);
			save(true);
		}
		GUILayout.EndHorizontal();

		if (currentMode == LevelEditorMode.Tutorial)
		{
			DrawTutorialHeader();
		}
		// The height is the bottom of the last laid-out control plus a 4 px gap.
		int headerSize = Mathf.CeilToInt(GUILayoutUtility.GetLastRect().yMax) + 4;
		return headerSize + DrawCustomHeader();
	}

	// The options of the level: its win condition and limits, then the game's own.
	private void EditOptions(Vector2 rectSize, int headerSize)
	{
		GUILayout.BeginArea(new Rect(0, headerSize, rectSize.x, rectSize.y - headerSize));
		if (GUILayout.Button("WinCondition: " + level.WinCondition))
		{
			level.WinCondition = NextValue(level.WinCondition);
			save();
		}
		IntField("TargetScore", ref level.TargetScore);
		// Move and time limits are kept at 0 or more; the target score is not limited.
		IntField("MoveLimit", ref level.MoveLimit, x => Mathf.Max(0, x));
		IntField("TimeLimit", ref level.TimeLimit, x => Mathf.Max(0, x));
		EditOptionCustom();
		EditOptionsPostCustom();
		GUILayout.EndArea();
		// Runs after the options, which may have changed the numbers of rows or columns.
		FitSection();
	}

	// The rows and cells of the section follow its numbers of rows and columns (after they were edited as numbers).
	private void FitSection()
	{
		Section section = currentSection;
		while (section.rows.Count < section.numberOfRows)
		{
			// A new row is given its index (the count so far) and a full width of cells.
			section.rows.Add(new Row(section.rows.Count, section.numberOfColumns));
		}
		if (section.rows.Count > section.numberOfRows)
		{
			// Surplus rows and cells go from the end; those cells are lost.
			section.rows.RemoveRange(section.numberOfRows, section.rows.Count - section.numberOfRows);
		}
		foreach (Row row in section.rows)
		{
			while (row.cells.Count < section.numberOfColumns)
			{
				row.cells.Add(LevelConfigBoard.GetDefaultCell());
			}
			if (row.cells.Count > section.numberOfColumns)
			{
				row.cells.RemoveRange(section.numberOfColumns, row.cells.Count - section.numberOfColumns);
			}
		}
	}

	protected void IntField(string label, ref int value, Func<int, int> limit = null)
	{
		GUILayout.BeginHorizontal();
		GUILayout.Label(Localization.Get(label), GUILayout.Width(240));
		int newValue;
		// The field is redrawn from value, so text that doesn't parse (empty, "-") is dropped and
		// the value stays.
		if (int.TryParse(GUILayout.TextField(value.ToString(), GUILayout.Width(80)), out newValue))
		{
			// The limit applies before comparing: -5 typed into MoveLimit stores 0.
			newValue = limit != null ? limit(newValue) : newValue;
			if (newValue != value)
			{
				value = newValue;
				save();
			}
		}
		GUILayout.EndHorizontal();
	}

	protected void FloatField(string label, ref float value)
	{
		GUILayout.BeginHorizontal();
		GUILayout.Label(Localization.Get(label), GUILayout.Width(240));
		float newValue;
		// Invariant culture, so "1.5" is read and written the same on every locale.
		if (float.TryParse(GUILayout.TextField(value.ToString(System.Globalization.CultureInfo.InvariantCulture), GUILayout.Width(80)),
			System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out newValue) && newValue != value)
		{
			value = newValue;
			save();
		}
		GUILayout.EndHorizontal();
	}

	// The items of a list (targets of the level): kind and colour change on a click, count is typed, + adds, x removes.
	protected void EditItemCount(string label, List<ItemCount> items)
	{
		List<ItemKind> allowed = GetAllowedItemKindsForTarget();
		GUILayout.BeginHorizontal();
		GUILayout.Label(Localization.Get(label), GUILayout.Width(240));
		if (GUILayout.Button("+"))
		{
			// Needs GetAllowedItemKindsForTarget to return at least one kind.
			items.Add(new ItemCount { ItemKind = allowed[0], Color = ColorKind.None, Count = 1 });
			save();
		}
		GUILayout.EndHorizontal();
		for (int i = 0; i < items.Count; i++)
		{
			ItemCount item = items[i];
			GUILayout.BeginHorizontal();
			if (GUILayout.Button(item.ItemKind.ToString(), GUILayout.Width(160)))
			{
				// Goes round the allowed kinds; a kind not among them (IndexOf -1) goes to the
				// first. The colour is reset, as the new kind may have none.
				item.ItemKind = allowed[(allowed.IndexOf(item.ItemKind) + 1) % allowed.Count];
				item.Color = ColorKind.None;
				save();
			}
			if (HasColor(item.ItemKind) && GUILayout.Button(item.Color.ToString(), GUILayout.Width(120)))
			{
				item.Color = NextColor(item.Color);
				save();
			}
			IntField("Count", ref item.Count);
			if (GUILayout.Button("x"))
			{
				items.RemoveAt(i);
				save();
			}
			GUILayout.EndHorizontal();
		}
	}

	// The item generators of the level: what each generates, its colour, every how many moves and how many in all.
	protected void EditItemGenerator(string label, List<ItemGeneratorConfig> generators)
	{
		List<ItemKind> kinds = new List<ItemKind>((ItemKind[])Enum.GetValues(typeof(ItemKind)));
		GUILayout.BeginHorizontal();
		GUILayout.Label(Localization.Get(label), GUILayout.Width(240));
		if (GUILayout.Button("+"))
		{
			generators.Add(new ItemGeneratorConfig { ItemKind = ItemKind.Normal, Interval = 1, Count = 1 });
			save();
		}
		GUILayout.EndHorizontal();
		for (int i = 0; i < generators.Count; i++)
		{
			ItemGeneratorConfig generator = generators[i];
			GUILayout.BeginHorizontal();
			if (GUILayout.Button(generator.ItemKind.ToString(), GUILayout.Width(160)))
			{
				generator.ItemKind = kinds[(kinds.IndexOf(generator.ItemKind) + 1) % kinds.Count];
				save();
			}
			if (HasColor(generator.ItemKind) && GUILayout.Button(generator.ColorKind.ToString(), GUILayout.Width(120)))
			{
				generator.ColorKind = NextColor(generator.ColorKind);
				save();
			}
			IntField("Interval", ref generator.Interval);
			IntField("Count", ref generator.Count);
			if (GUILayout.Button("x"))
			{
				generators.RemoveAt(i);
				save();
			}
			GUILayout.EndHorizontal();
		}
	}

	private static T NextValue<T>(T value)
	{
		T[] values = (T[])Enum.GetValues(typeof(T));
		// Wraps: after the last enum value comes the first.
		return values[(Array.IndexOf(values, value) + 1) % values.Length];
	}

	// The next colour of a candy, None (any) after the last one.
	private ColorKind NextColor(ColorKind color)
	{
		// Counts on the colour values running in order up to Blue5. From None the next is the
		// value after it.
		return (int)color >= (int)ColorKind.Blue5 ? ColorKind.None : (ColorKind)((int)color + 1);
	}

	#region Brushes and textures

	protected void AddBrush(List<GUIContent> brushList, GameObject prefab, BrushKind brush, ItemKind candy = ItemKind.None,
		ColorKind color = ColorKind.None, bool removeNull = false)
	{
		// One cached picture per brush, candy and colour, e.g. "CandyxNormalxNone".
		string brushKey = string.Format("{0}x{1}x{2}", brush, candy, color);
		AddBrush(brushList, GetTexture(() => prefab, brushKey), brush, candy, color, removeNull);
	}

	// A brush of the palette, shown by its texture, else by its name; none when it has no texture and removeNull is set.
	protected void AddBrush(List<GUIContent> brushList, Texture2D texture, BrushKind brush, ItemKind candy = ItemKind.None,
		ColorKind color = ColorKind.None, bool removeNull = false)
	{
		if (texture == null && removeNull)
		{
			return;
		}
		string brushName;
		if (brush == BrushKind.Candy)
		{
			brushName = color == ColorKind.None ? candy.ToString() : candy.ToString() + color;
		}
		else if (brush == BrushKind.Jelly)
		{
			// For Jelly the candy argument carries a CellKind, for Gravity a GravityDirection.
			brushName = ((CellKind)candy).ToString();
		}
		else if (brush == BrushKind.Gravity)
		{
			brushName = "Gravity" + (GravityDirection)candy;
		}
		else
		{
			brushName = brush.ToString();
		}
		// brushKinds, brushCandies and brushColors stay parallel to brushList: one index
		// (selectedBrush) points into all four, so add to them together.
		brushList.Add(texture == null ? new GUIContent(Localization.Get(brushName)) : new GUIContent(texture));
		brushKinds.Add(brush);
		brushCandies.Add(candy);
		brushColors.Add(color);
	}

	// The picture of a prefab (the game's own, else its sprite's), kept by key; a missing one that is required counts as an error of the board.
	protected Texture2D GetTexture(Func<GameObject> getPrefab, string key, bool required = false, string place = null)
	{
		Texture2D texture;
		// Only found pictures are cached: a missing required one counts an error each time it is
		// asked for.
		if (textures.TryGetValue(key, out texture))
		{
			return texture;
		}
		GameObject prefab = getPrefab();
		if (prefab != null)
		{
			texture = CustomGetTexture2D(prefab);
			// true: inactive children are searched too.
			SpriteRenderer spriteRenderer = prefab.GetComponentInChildren<SpriteRenderer>(true);
			if (texture == null && spriteRenderer != null && spriteRenderer.sprite != null)
			{
				texture = spriteRenderer.sprite.texture;
			}
		}
		if (texture != null)
		{
			textures[key] = texture;
		}
		else if (required)
		{
			errorCount++;
			Debug.LogError("No image for " + key + " at " + place);
		}
		return texture;
	}

	protected void DrawCheckpointPalette(int cellSize, int paletteWidth, int brushPerRow, Vector2 rectSize)
	{
		if (checkpointBrushes == null)
		{
			FillCheckpointBrushes();
		}
		int gridWidth = cellSize * brushPerRow;
		// Rows are rounded up: 5 brushes at 4 per row take 2 rows.
		Rect rect = new Rect(rectSize.x - gridWidth, 0, gridWidth, ((checkpointBrushes.Length + brushPerRow - 1) / brushPerRow) * cellSize);
		selectedCheckpointBrush = GUI.SelectionGrid(rect, selectedCheckpointBrush, checkpointBrushes, brushPerRow);
	}

	#endregion

	#region Cells

	protected CellConfig GetCell(int x, int y)
	{
		return currentSection.rows[y].cells[x];
	}

	// Whether the candy fits the board at x, y (a big candy takes more cells to the right and down).
	protected bool CheckItem(int x, int y, ItemKind candy)
	{
		int width, height;
		candy.GetCandyDimensions(out width, out height);
		// E.g. a 2 x 2 candy on a 9-column row fits at x = 7 (7 + 2 = 9) but not at x = 8.
		return x + width <= GetNumberOfColumnsForRow(y) && y + height <= currentSection.numberOfRows;
	}

	// Buttons that move every cell of the board one place left, right, up or down; the ones pushed out come in on the other side.
	protected void ShiftButtons(int cellSize)
	{
		float left = MaxNumberOfColumns * cellSize;
		float top = currentSection.numberOfRows * cellSize;
		List<Row> rows = currentSection.rows;
		if (GUI.Button(new Rect(left, top, 32, 32), "<"))
		{
			foreach (Row row in rows)
			{
				// Each row rotates within itself, so rows of different lengths each keep their own
				// cells.
				row.cells.Add(row.cells[0]);
				row.cells.RemoveAt(0);
			}
			save();
		}
		if (GUI.Button(new Rect(left + 32, top, 32, 32), ">"))
		{
			foreach (Row row in rows)
			{
				row.cells.Insert(0, row.cells[row.cells.Count - 1]);
				row.cells.RemoveAt(row.cells.Count - 1);
			}
			save();
		}
		if (GUI.Button(new Rect(left + 64, top, 32, 32), "^"))
		{
			rows.Add(rows[0]);
			rows.RemoveAt(0);
			save();
		}
		if (GUI.Button(new Rect(left + 96, top, 32, 32), "v"))
		{
			rows.Insert(0, rows[rows.Count - 1]);
			rows.RemoveAt(rows.Count - 1);
			save();
		}
	}

	// Random colours for the coloured candies of row y.
	protected void RandomizeRow(int y, int numberOfColours)
	{
		foreach (CellConfig cell in currentSection.rows[y].cells)
		{
			if (HasColor(cell.startItem))
			{
				// The int Range excludes its top, so colours are 1 to numberOfColours.
				cell.startColor = (ColorKind)UnityEngine.Random.Range(1, numberOfColours + 1);
			}
		}
	}

	protected void ClearRow(int y)
	{
		foreach (CellConfig cell in currentSection.rows[y].cells)
		{
			cell.Clear();
		}
	}

	protected void SetDefaultRow(int y)
	{
		foreach (CellConfig cell in currentSection.rows[y].cells)
		{
			cell.SetDefault();
		}
	}

	#endregion

	#region Saving, undo, play, publish

	// The level was changed: its local copy is written now, or within SaveDelay seconds.
	public void save(bool immediately = false)
	{
		changed = true;
		if (immediately)
		{
			SaveLocal();
		}
	}

	private void SaveLocal()
	{
		// Cleared before writing, and the delay starts again from now.
		changed = false;
		lastSaveTime = Time.realtimeSinceStartup;
		ServerLevels.Save(level as LevelConfig);
	}

	public string CreateBackup()
	{
		return (level as LevelConfig).Serialize();
	}

	public void RestoreFromBackup(string backup)
	{
		(level as LevelConfig).Deserialize(backup);
	}

	// The level as it is now can be got back with Undo.
	public void SaveForUndo()
	{
		// Call before changing the level; Undo brings back the last state added. The list has no
		// bound.
		undo.Add(CreateBackup());
	}

	public void LoadLevel(string levelName)
	{
		LevelConfig loaded = ServerLevels.Load(levelName);
		if (loaded != null)
		{
			OnLevelChanged(loaded);
			status = "Loaded " + levelName;
			currentMenu = LevelEditorMenu.Edit;
		}
	}

	// The level, saved, is played in the game from a copy; the editor stays and comes back with Edit.
	private void Play()
	{
		// The local copy is written first, so it holds what is played.
		SaveLocal();
		if (playing != null)
		{
			Destroy(playing.gameObject);
		}
		// The game plays a copy, so what it changes leaves the edited level as it is.
		playing = Instantiate(level, transform);
		The.levelAbstract = playing;
		The.gameKind = GameKind.Editor;
		playStarted = false;
		PreloadScreen.LoadScene(Scenes.Game);
	}

	private void Publish()
	{
		string levelName = level.name;
		status = "Publishing " + levelName;
		ServerLevels.Publish(level as LevelConfig, published => status = (published ? "Published " : "Not published ") + levelName);
		changed = false;
	}

	#endregion
}
