// Builds, in code, what each scene of the game and its prefabs hold in Unity: blank placeholder objects carrying the game's components,
// with the fields the code reads set. Each scene's objects are built inactive and woken together, as a loaded scene is.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class SceneBuilder
{
	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Build(Scene scene, LoadSceneMode mode)
	{
		switch ((Scenes)scene.buildIndex)
		{
			case Scenes.Loader: Loader(); break;
			case Scenes.Menu: Menu(); break;
			case Scenes.Game: Game(); break;
			case Scenes.WorldMap: WorldMap(); break;
			case Scenes.Editor: Editor(); break;
		}
		List<GameObject> built = new List<GameObject>(roots);
		roots.Clear();
		foreach (GameObject root in built)
		{
			root.SetActive(true);
		}
	}

	// A top object of the scene; it wakes with the others when the scene is built.
	public static GameObject Root(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type type in components)
		{
			go.AddComponent(type);
		}
		roots.Add(go);
		return go;
	}

	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		foreach (Type type in components)
		{
			go.AddComponent(type);
		}
		return go;
	}

	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name, typeof(T)).GetComponent<T>();
	}

	// A prefab as the editor keeps it: never in a scene; Instantiate makes its live copies.
	public static GameObject Prefab(string name, params Type[] components)
	{
		return PlayerLoop.NewPrefab(name, components);
	}

	// The main camera (orthographic, as the game's 2D scenes have it) and the NGUI root with its camera.
	public static GameObject Cameras()
	{
		GameObject main = Root("Main Camera", typeof(Camera));
		main.tag = "MainCamera";
		main.transform.position = new Vector3(0f, 0f, -10f);
		Camera camera = main.GetComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 6.4f;
		GameObject uiRoot = Root("UI Root", typeof(UIRoot));
		Child(uiRoot, "Camera", typeof(Camera)).GetComponent<Camera>().orthographic = true;
		Wire(Child<ScalePreloadScreen>(uiRoot, "PreloadScreen"));
		return uiRoot;
	}

	// A button as NGUI has it: a collider to be tapped and the UIButton that runs its onClick.
	public static UIButton Button(GameObject parent, string name, EventDelegate.Callback onClick = null)
	{
		UIButton button = Child(parent, name, typeof(BoxCollider), typeof(UISprite), typeof(UIButton)).GetComponent<UIButton>();
		if (onClick != null)
		{
			EventDelegate.Add(button.onClick, onClick);
		}
		return button;
	}

	// Sets each widget field of a component that the scene leaves empty to a child of its own, named after the field,
	// as the game's prefabs hold them: labels, sprites, buttons, bars, toggles, plain objects and lists of objects.
	public static T Wire<T>(T component, params string[] leaveEmpty) where T : Component
	{
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (Array.IndexOf(leaveEmpty, field.Name) >= 0 || field.GetValue(component) is UnityEngine.Object existing && existing != null)
			{
				continue;
			}
			Type type = field.FieldType;
			if (type == typeof(UIButton))
			{
				field.SetValue(component, Button(component.gameObject, field.Name));
			}
			else if (type == typeof(GameObject))
			{
				field.SetValue(component, Child(component.gameObject, field.Name));
			}
			else if (type == typeof(GameObject[]) && field.GetValue(component) == null || type == typeof(GameObject[]) && ((GameObject[])field.GetValue(component)).Length == 0)
			{
				field.SetValue(component, new[] { Child(component.gameObject, field.Name + "1"), Child(component.gameObject, field.Name + "2"), Child(component.gameObject, field.Name + "3") });
			}
			else if (type == typeof(UILabel) || type == typeof(UISprite) || type == typeof(UI2DSprite) || type == typeof(UIWidget)
				|| type == typeof(UIProgressBar) || type == typeof(UISlider) || type == typeof(UIToggle) || type == typeof(UIInput) || type == typeof(Transform))
			{
				field.SetValue(component, Child(component.gameObject, field.Name, type == typeof(Transform) ? new Type[0] : new[] { type }).GetComponent(type));
			}
		}
		return component;
	}
}
