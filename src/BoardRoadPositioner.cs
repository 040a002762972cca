/*
 * At start, water objects are hidden when the game has no input gate. Then one of three road
 * pieces (left, middle or right) is shown for the top input gate and, if the level has a second
 * gate, for the bottom one. Each road is shifted so it lines up with its gate's column. The gate
 * column becomes a centred x offset: past ±1.5 the matching side piece is used and x moves 3 back
 * toward the centre.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardRoadPositioner : MonoBehaviour
{
	public GameObject topRoadParent;
	public GameObject left;
	public GameObject middle;
	public GameObject right;

	public GameObject botRoadParent;
	public GameObject botLeft;
	public GameObject botMiddle;
	public GameObject botRight;
	public Transform botAnchor;

    public List<GameObject> disableIfNoWater;

	private void Start()
	{
        if (The.gameLogic.inputGate == null)
        {
            foreach (var waterObject in disableIfNoWater)
                waterObject.SetActive(false);
        }

		if (left != null && middle != null && right != null)
		{
			left.SetActive(false);
			middle.SetActive(false);
			right.SetActive(false);

			if (The.gameLogic.inputGate != null)
			{
				Gate gate = The.gameLogic.inputGate;
				// Example: with 8 columns and coord 0, x = -4 + 0.5 + 0 = -3.5, below -1.5, so
				// left is shown and x becomes -0.5.
				float x = -The.level.numberOfColumns * 0.5f + 0.5f + gate.coord;
				if (x < -1.5f)
				{
					left.SetActive(true);
					x += 3;
				}
				else if (x > 1.5f)
				{
					right.SetActive(true);
					x -= 3;
				}
				else
				{
					middle.SetActive(true);
				}
                topRoadParent.transform.localPosition = new Vector3(x, topRoadParent.transform.localPosition.y, 0);
            }
        }

		if (botLeft != null && botMiddle != null && botRight != null)
		{
			botLeft.SetActive(false);
			botMiddle.SetActive(false);
			botRight.SetActive(false);

			// Only a second entry in the level's gate list gets a bottom road; with fewer gates
			// all three bottom pieces stay hidden.
			Gate gate = The.level.gate.Count > 1 ? The.level.gate[1] : null;
			if (gate != null)
			{
				float x = -The.level.numberOfColumns * 0.5f + 0.5f + gate.coord;
				GameObject go;
				if (x < -1.5f)
				{
					go = botLeft;
					x += 3;
				}
				else if (x > 1.5f)
				{
					go = botRight;
					x -= 3;
				}
				else
				{
					go = botMiddle;
				}

				go.SetActive(true);
				// The bottom parent drops by the row count plus 1.55, less botAnchor's local y;
				// unlike the top road, the x shift goes on the chosen piece, not the parent.
				float y = -The.level.numberOfRows - 1.55f - botAnchor.localPosition.y;
				botRoadParent.transform.localPosition = new Vector3(0, y, 0);
				go.transform.localPosition = new Vector3(x, go.transform.localPosition.y, 0);
			}
		}
	}
}
