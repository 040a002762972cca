// The parts of the Game scene that the level mechanics need: the water flow with its plane, the gates, the road to them,
// the borders of a scrolled board, the cake's layers and the changeling's animation.
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder
{
	static void Mechanics(GameLogic gameLogic, GameObject board, GamePrefabs prefabs)
	{
		// The water: a plane whose texture the flow paints, its surface animated.
		WaterFlowShader water = Child<WaterFlowShader>(gameLogic.gameObject, "WaterFlow");
		water.waterColor = new Color(0.2f, 0.5f, 1f);
		water.planePrefab = Prefab("WaterPlane", typeof(MeshRenderer), typeof(WaterAnimation));
		WaterAnimation surface = water.planePrefab.GetComponent<WaterAnimation>();
		surface.textureFrames1 = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		surface.textureFrames2 = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		gameLogic.waterFlow = water;

		// The gates open (their "switch") when the water reaches them.
		prefabs.inputGate.AddComponent<Animator>();
		prefabs.outputGate.AddComponent<Animator>();

		// The road from the input gate above the board and to the output gate below it.
		BoardRoadPositioner road = Child<BoardRoadPositioner>(board, "BoardRoadPositioner");
		road.topRoadParent = Child(road.gameObject, "topRoadParent");
		road.left = Child(road.topRoadParent, "left");
		road.middle = Child(road.topRoadParent, "middle");
		road.right = Child(road.topRoadParent, "right");
		road.botRoadParent = Child(road.gameObject, "botRoadParent");
		road.botLeft = Child(road.botRoadParent, "botLeft");
		road.botMiddle = Child(road.botRoadParent, "botMiddle");
		road.botRight = Child(road.botRoadParent, "botRight");
		road.botAnchor = Child(road.botRoadParent, "botAnchor").transform;
		road.disableIfNoWater = new List<GameObject> { road.topRoadParent, road.botRoadParent };

		// The borders shown above and below a board taller than the screen.
		gameLogic.TopBorder = Child(board, "TopBorder").transform;
		gameLogic.BottomBorder = Child(board, "BottomBorder").transform;

		// The cake shows one of its eight layers at a time.
		GameObject cake = prefabs.GetPrefab(ItemKind.Cake);
		for (int layer = 1; layer <= 8; layer++)
		{
			Child(cake, "Layer" + layer, typeof(SpriteRenderer));
		}

		// The changeling's "Changed" animation changes its candy at its end.
		RuntimeAnimatorController changed = new RuntimeAnimatorController();
		AnimationClip clip = new AnimationClip { name = "Changed", length = 0.5f };
		clip.events = new[] { new AnimationEvent { functionName = "OnChange", time = 0.5f } };
		changed.animationClips = new[] { clip };
		prefabs.changeling.GetComponent<Animator>().runtimeAnimatorController = changed;
	}
}
