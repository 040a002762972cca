/*
 * Turns mouse or touch input on one cell's candy into swap requests through The.gameLogic. A press
 * either selects the candy, or, if another candy is already selected, asks gameLogic to swap the
 * two. A drag past a small threshold drops the selection, locks onto one axis and slides the candy
 * and its neighbour toward each other. Release commits the swap if the drag went far enough, and
 * otherwise flies both back. The selected candy and its marker live in gameLogic and are shared by
 * all cells, and ManualStart must run before any input so cell is set.
 */
using UnityEngine;

public class CandyObjectTouch : MonoBehaviour {
	Cell cell;
	/// <summary>
	/// Set once the drag direction is locked for this press, while selected is set when the press
	/// picked a movable candy; OnMouseUp clears both.
	/// </summary>
	bool choosen;
	bool selected;
	/// <summary>
	/// Unit step toward the dragged neighbour; once the direction is locked, exactly one of them is
	/// ±1 and the other is 0.
	/// </summary>
	int sx, sy;
	/// <summary>
	/// Pointer position at press, in CandiesHolder local space, so drag offsets compare directly
	/// with cell local positions.
	/// </summary>
	Vector3 originPosition;

	public void ManualStart(Cell cell1)
	{
		cell = cell1;
	}

	void OnMouseDown()
	{
		if(The.gameLogic.IsInputLocked() || IngamePopupGeneral.PopupsShown()) return;

		if(The.gameLogic.CustomTouch(cell))
		{
			UnselectCandy();
			return;
		}
		
		if(cell.candy != null && cell.candy.CanMoveUser())
		{
			ObjectSelected();
		}
	}

	void ObjectSelected()
	{
		CandyObject selectedCandy = The.gameLogic.selectedCandy;

		if(selectedCandy == null)
		{
			SelectCandy();
		}
		else
		{
			UnselectCandy();
			// If the swap fails, this candy becomes the new selection; if it succeeds, the press
			// ends with no drag state set.
			if(!The.gameLogic.Swap(cell.candy, selectedCandy))
			{
				SelectCandy();
			}
			else
			{
				return;
			}
		}

		if(!cell.candy.CanMoveUser()) return;

		originPosition = GetMousePosition();
		
		SoundUtils.PlaySound(SoundFxManager.instance.objectPickSound);
		
		cell.candy.SelectMe();
		
		selected = true;

		The.gameLogic.CancelHint();
	}

	void UnselectCandy()
	{
		The.gameLogic.selectedCandy = null;
		Destroy(The.gameLogic.selection);
	}

	void SelectCandy()
	{
		var candySelection = GamePrefabs.instance.candySelection;

		if (candySelection != null)
		{
			cell.candy.selection = The.gameLogic.selection = NGUITools.AddChild (The.gameLogic.CandiesHolder.gameObject, candySelection);
			The.gameLogic.selection.transform.localPosition = cell.candy.Cell.localPosition;	
		}
		else
		{
			Debug.LogError("GamePrefabs.instance.candySelection is null!");
		}

		The.gameLogic.selectedCandy = cell.candy;
	}

	void OnMouseDrag()
	{
		if(The.gameLogic == null)
		{
			Debug.LogError("The.gameLogic is null, while dragging the candy");
			return;
		}

		if(cell == null)
		{
			Debug.LogError("cell is null, while dragging the candy");
			return;
		}

		if(cell.candy == null)
		{
			Debug.LogWarning("cell.candy is null, while dragging the candy. Candy died? Or just not fell yet?");
			return;
		}

		if(!selected || The.gameLogic.IsInputLocked() || !cell.candy.CanMoveUser()) return;

		Vector3 mouseOffset = GetMouseOffset();
		if(!choosen)
		{
			// The 0.2 threshold is in CandiesHolder local units, and the dominant axis wins: an
			// offset of (0.3, 0.1) gives sx = 1, sy = 0, and y is negated so an upward drag gives
			// sy = -1.
			if(mouseOffset.magnitude > 0.2f)
			{
				UnselectCandy();
				float touchX = mouseOffset.x;
				float touchY = - mouseOffset.y;
				choosen = true;
				if(Mathf.Abs(touchX) > Mathf.Abs(touchY))
				{
					sx = (touchX > 0) ? 1 : -1;
					sy = 0;
				}
				else
				{
					sx = 0;
					sy = (touchY > 0) ? 1 : -1;
				}
			}
		}

		if(choosen)
		{
			CandyObject otherCandy = cell.candy.GetNeighbour(sx, sy);
			if(otherCandy != null && otherCandy.CanMoveUser() && The.gameLogic.AreNeighbours(cell.candy, otherCandy))
			{
				// f is the offset projected onto the locked direction, and Vector3.Lerp clamps it
				// to 0..1, so a 0.4 drag right with sx = 1 puts each candy 40% of the way, while
				// dragging backwards leaves both in place.
				float fx = sx * mouseOffset.x;
				float fy = - sy * mouseOffset.y;
				float f = fx + fy;
				SwapTween(cell.candy, otherCandy, f);	// Плавно (и коряво) движемся в сторону другой фишки
			}
		}
	}
	

	void SwapTween(CandyObject a, CandyObject b, float f)
	{
		a.transform.localPosition = Vector3.Lerp(a.Cell.localPosition, b.Cell.localPosition, f);
		b.transform.localPosition = Vector3.Lerp(a.Cell.localPosition, b.Cell.localPosition, 1 - f);
	}

	void OnMouseUp()
	{
		// Если палец поднят, когда селекта нет - фейл. Пусть это
		if(!selected) return;
		// Если кандей слишком рано умер
		if (!cell.candy)
		{
			choosen = false;
			selected = false;
			return;
		}
			
		cell.candy.UnSelectMe();

		bool swapped = false;

		if(choosen)
		{
			CandyObject otherCandy = cell.candy.GetNeighbour(sx, sy);
			if(otherCandy != null)
			{
				Vector3 mouseOffset = GetMouseOffset();
				float fx = sx * mouseOffset.x;
				float fy = - sy * mouseOffset.y;
				float f = fx + fy;

				// Release commits only past 0.1 along the locked axis, which is lower than the 0.2
				// needed to lock the direction.
				if(f > 0.1f)
				{
					swapped = The.gameLogic.Swap(cell.candy, otherCandy);
				}

				if(!swapped)
				{
					otherCandy.NormalizePosition(null, CandyObject.MovementKind.Fly);
				}
				else
				{
					SoundUtils.PlaySound(SoundFxManager.instance.ShiftTheGem);
				}
			}

			if(!swapped)
			{
				cell.candy.NormalizePosition(null, CandyObject.MovementKind.Fly);	// Плавно возвращаем на место
				The.gameLogic.ResetHintTimer();
				SoundUtils.PlaySound(SoundFxManager.instance.wrongMoveSound);
			}
		}

		choosen = false;
		selected = false;
	}

	Vector3 GetMousePosition()
	{
		Vector3 res = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		res = The.gameLogic.CandiesHolder.InverseTransformPoint(res);
		return res;
	}

	Vector3 GetMouseOffset()
	{
		return GetMousePosition() - originPosition;
	}
}
