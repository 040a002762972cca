/*
 * A board obstacle that sits on a cell, counts down its configured lives and hops to a
 * neighbouring candy's cell once per round. The static CheckMovingJelly drives each round: it
 * finds every jelly, spends a life through CheckLives, picks a random reachable neighbour and
 * calls Move, which relinks the cells and starts the slide animation. The static dirtyCells list
 * is shared by all jellies during one pass and is emptied when the pass ends. Kill handles sound,
 * score and the destroy animation, and KillSilent detaches the jelly from its cell and schedules
 * its destruction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Движущееся желе, передвигается каждый раунд
/// </summary>
public class MovingJelly : CellContent {
	/// <summary>
	/// Cells that jellies left during the current CheckMovingJelly pass. CanSpreadTo rejects them,
	/// so a later jelly cannot slip into a cell that has just been vacated.
	/// </summary>
	static List<Cell> dirtyCells = new List<Cell>();
  	public TextLabel text;

	/// <summary>
	/// A start value of zero or less means the jelly never expires, because CheckLives only counts
	/// down positive values.
	/// </summary>
	int leftLives;
	Animator anim;

	public override void ManualStart(Cell cell1) {
		base.ManualStart(cell1);
		// KillSilent decrements this counter again, so every started jelly must end through Kill
		// for the count to stay balanced.
		The.gameLogic.TotalNoOfMovingJellies++;
        leftLives = cell1.cellConfig.lives;

		UpdateLivesText();
	}

	void UpdateLivesText()
	{
		if (text != null) {
			if (leftLives > 0) {
				text.SetText(leftLives);
			} else {
				text.Disable();
			}
		}
	}

	public override void Kill() {
		bool specialSound = SoundCandyManager.instance != null && SoundCandyManager.instance.PlayOnKill(ItemKind.MovingJelly, ColorKind.None);
		
		if (!specialSound)
        {
            SoundUtils.PlaySound(SoundFxManager.instance.JellyDestoryed, 1);
        }
		
		The.gameLogic.AddScoreNoMult(ScoresSetup.movingJellyKill, gameObject, ColorKind.None);

		// The animator is cached in the field so that KillSilent can size its destroy delay from
		// the clip length.
		anim = gameObject.GetComponentInChildren<Animator>();
		if (anim)
			anim.SetTrigger("Destroy");

		KillSilent();

		if (GamePrefabs.instance.movingJellyParticles != null)
			Instantiate(GamePrefabs.instance.movingJellyParticles, transform.position, Quaternion.identity);
	}

	/// <summary>
	/// Clears the cell link at once so that the cell reads as free while the object lingers.
	/// Destruction is delayed by the length of a clip named "MovingJellyDestroy", or by 0.1 s if no
	/// clip has that name, and happens at once when there is no animator.
	/// </summary>
	void KillSilent() {
		cell.movingJelly = null;
		float destroyTime = 0.1f;

		if (anim != null)
		{
			AnimationClip[] clips = anim.runtimeAnimatorController.animationClips;
			foreach(AnimationClip clip in clips) 
			{
				switch (clip.name) 
				{ 
					case "MovingJellyDestroy": 
						destroyTime = clip.length;
						break; 
				}
			}
		}


		if (anim != null)
			Destroy(gameObject, destroyTime);
		else
			Destroy(gameObject);

		The.gameLogic.TotalNoOfMovingJellies--;
    }

	/// <summary>
	/// A killed candy under the jelly kills the jelly too, through ClearContent and then Kill.
	/// </summary>
	public override void OnCandyKilled() {
		ClearContent();
	}

	public override bool CanMove() {
		return false;
	}

	public override void OnNeighbourKilled(int comboId) {
	}

	public override void ClearContent() {
		Kill();
	}

	public override int GetEstimatedScore() {
		return 500;
	}

	public override int GetNeighbourEstimatedScore() {
		return 0;
	}

	/// <summary>
	/// A caged jelly neither moves nor loses lives, because CheckMovingJelly tests this before
	/// CheckLives.
	/// </summary>
	public bool CanSpread() {
		return !cell.cage;
	}

	/// <summary>
	/// The target candy must be movable, accept a jelly, be uncaged, hold no jelly and not be a
	/// cell that was vacated in this pass.
	/// </summary>
	public bool CanSpreadTo(CandyObject candy) {
		return candy != null && candy.CanMove() && candy.SuitableForMovingJelly()
			&& !candy.Cell.cage && candy.Cell.movingJelly == null && ! dirtyCells.Contains(candy.Cell);
	}

	public static void CheckMovingJelly() {
		var all = FindObjectsOfType(typeof(MovingJelly));
		foreach (MovingJelly mj in all) {
			if (mj.CanSpread()) {
				if (!mj.CheckLives()) {
					continue;
				}
				// Neighbours that are NormalCandy are preferred. Other suitable neighbours are
				// used only when no NormalCandy qualifies.
				HashSet<CandyObject> set = new HashSet<CandyObject>();
				foreach (GameLogic.XY n in GameLogic.Neighbours4) {
					CandyObject c = mj.cell.GetNeighbour(n.x, n.y);
					if (mj.CanSpreadTo(c) && c is NormalCandy) {
						set.Add(c);
					}
				}
				if (set.Count == 0) {
					foreach (GameLogic.XY n in GameLogic.Neighbours4) {
						CandyObject c = mj.cell.GetNeighbour(n.x, n.y);
						if (mj.CanSpreadTo(c)) {
							set.Add(c);
						}
					}
				}
				if (set.Count == 0) {
					continue;
				}
				int index = The.gameLogic.RandomRange(0, set.Count);
				CandyObject target = new List<CandyObject>(set)[index];

                if ( SoundCandyManager.instance != null )
					SoundCandyManager.instance.PlayOnChange(ItemKind.MovingJelly, ColorKind.None);

				// The source cell is marked before the move, while Move sets movingJelly on the
				// target, so both cells are closed to the jellies that follow.
				dirtyCells.Add(mj.cell);
				mj.Move(target.Cell);
			}
		}
		dirtyCells.Clear();
	}

	/// <summary>
	/// Example: with 2 lives, the first round leaves 1 and the jelly still spreads. The second
	/// round leaves 0, kills the jelly and returns false, so it does not move.
	/// </summary>
	bool CheckLives() {
		if (leftLives > 0) {
			leftLives --;
			UpdateLivesText();
			if (leftLives == 0) {
				Kill();
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The logical cell links change immediately, and only the visual position catches up over the
	/// following frames.
	/// </summary>
	void Move(Cell cell1) {
		cell.movingJelly = null;
		cell1.movingJelly = this;
		cell = cell1;
		StartCoroutine(MoveAnimation(cell1, cell1.localPosition - transform.localPosition));
        
        Animator anim_MoveJelly = GetComponentInChildren<Animator>();
        if ( anim_MoveJelly != null && Utils.HasParameter(anim_MoveJelly, "MoveJelly"))
        {
            anim_MoveJelly.SetTrigger("MoveJelly");
        }
	}

	/// <summary>
	/// Slides at 7.5 units per second and then snaps to the cell. Example: a distance of 1 at 60
	/// fps gives steps of 0.125. The eighth step reaches 1 and breaks before moving, so the jelly
	/// has moved 0.875 and then snaps to the cell.
	/// </summary>
	IEnumerator MoveAnimation(Cell cell1, Vector3 direction) {
		float targetPath = direction.magnitude;
		direction = direction.normalized;
		float path = 0;
		while (true) {
			float currentPath = 7.5f * Time.deltaTime;
			path += currentPath;
			if (path >= targetPath) {
				break;
			}
			transform.localPosition = transform.localPosition + direction * currentPath;
			yield return null;
		}
		if (cell1 == null) {
			yield break;
		}
		transform.localPosition = cell1.localPosition;
	}

	public override CellKind GetCellKind()
	{
		return CellKind.MovingJelly;
	}
}
