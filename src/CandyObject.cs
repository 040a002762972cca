/*
 * Abstract MonoBehaviour base for an item that sits on a grid Cell. It animates the item to its
 * cell's position with drop, bounce or fly coroutines, and decides whether it may fall straight or
 * diagonally under each cell's gravity. It also runs a kill path that frees the cells, plays an
 * effect and destroys the GameObject. Hard lock counts hold back a requested kill until the last
 * hard unlock, and hard and soft locks both delay the final Destroy. Every lock also raises a
 * matching counter on The.gameLogic, so locks and unlocks must come in pairs. Subclasses supply
 * burning, combos, kind and colour, and ManualStart must run first because it caches the renderer,
 * material and initial scale used later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class CandyObject : MonoBehaviour
{
    /// <summary>
    /// In NormalizePosition, None and Ignore both skip animation and run the arrival callback at
    /// once; None snaps to the cell, Ignore leaves the transform where it is.
    /// </summary>
    public enum MovementKind
    {
        None = 0,
        Ignore = 1,
        Drop = 11,
        DropWithBounce = 12,
        Fly = 21,
        FlyNew = 22
    }

    public delegate void CandyKilldelegate(CandyObject candy);

    /// <summary>
    /// Static, so one subscription hears about every candy; raised from KillRaw after KillSilent,
    /// when the candy is already marked killed and detached from its cell.
    /// </summary>
    public static event CandyKilldelegate CandyKillEvent;

    public List<Sprite> sprites;
    public bool useTweenScaleOnDestroy;
    /// <summary>
    /// Anchor cell; a candy wider or taller than one cell also occupies the cells at +column and
    /// +row from here, as ClearCell walks them.
    /// </summary>
    internal Cell Cell;
    internal bool isSelected;
    internal bool activationDisabled = false;
    internal GameObject selection;
    internal Animator internalAnimator;
    private Material material;
    private Vector3 initialScale;
    /// <summary>
    /// Set by SetReady 0.1 s after the candy settles in its cell.
    /// </summary>
    internal bool Ready;
    private bool activated;
    protected bool activatedThis;
    /// <summary>
    /// Hard lock count: while above zero, CandyKill only marks needToKill and UnlockThis kills
    /// later.
    /// </summary>
    private int locked;
    /// <summary>
    /// Soft lock count from fall and input locks; it only delays Destroy in Delete.
    /// </summary>
    private int softLocked;
    internal bool needToKill;
    private SpriteRenderer render;
    private bool checkBurnScheduled;
    internal bool killed;
    /// <summary>
    /// Carried between consecutive drops so a chain of falls keeps its speed.
    /// </summary>
    private float velocity;
    /// <summary>
    /// Frame on which the last move ended; Drop keeps velocity only if it starts on that frame or
    /// the next.
    /// </summary>
    private int lastVecolityFrame;
    private Vector3 lastDirection;
    internal bool killEffectPlayed;
    private bool animateInProcess;
    private bool readyInProgress;
    /// <summary>
    /// Shared counter appended to GameObject names so each created candy gets a distinct name.
    /// </summary>
    private static int nameIndex;
    /// <summary>
    /// These three counts record what this candy added to the global lock counters, so UnlockAll
    /// can release exactly that much.
    /// </summary>
    private int lockedFall;
    private int lockedInput;
    private int lockedCommon;
    private bool willBeKilled;
    internal bool survivesCombo;
    private bool ignoreCellOnKilled;
    private bool killNeighboursInFuture;
    internal int height;
    internal int width;
    internal Changeling changeling;
    private bool killWithoutDestroyAnimation;
    internal bool killWithoutPenalty;
    public float delayBeforeDestory;
    public float delayFallAfterKill;
    /// <summary>
    /// When set, replaces DropWithBounce as the movement used when ManualStart places the candy.
    /// </summary>
    internal CandyObject.MovementKind? customMovementKind;
    private GameObject selectMe;
    internal bool dropping;
    public float materialTint = 1;

    public void KillWithoutAnimation()
    {
        killWithoutDestroyAnimation = true;
    }

    public virtual int GetSwapEstimation(CandyObject b)
    {
        return 0;
    }

    /// <summary>
    /// activatedThis is set by BurnCoroutine, so a candy that has started burning no longer reports
    /// that it can explode.
    /// </summary>
    public virtual bool CanExplode()
    {
        return CanExplodeInternal() && !activationDisabled && !activatedThis;
    }

    protected virtual bool CanExplodeInternal()
    {
        return false;
    }

    /// <summary>
    /// Killed candies are ignored. When the board is unlocked, or the check is forced, a harvest is
    /// tried first and the subclass burn check runs only if nothing was harvested; otherwise the
    /// check is deferred to Update.
    /// </summary>
    public void CheckBurn(bool forced)
    {
        if (killed)
            return;
        if (The.gameLogic.IsUnlocked() || forced)
        {
            if (!CheckHarvest())
            {
                CheckBurnPrivate(forced);
            }
        }
        else
            ScheduleCheckBurn();
    }

    /// <summary>
    /// Update later consumes this flag once the board is ready, not shuffling and this candy is not
    /// hard-locked.
    /// </summary>
    protected void ScheduleCheckBurn()
    {
        checkBurnScheduled = true;
        The.gameLogic.ResetLoseTimer();
    }

    /// <summary>
    /// Harvests only on a collector cell and only for a CollectTargetItems target that this candy
    /// fits; the first such target stops the search and returns true so the caller skips the burn
    /// check.
    /// </summary>
    protected virtual bool CheckHarvest()
    {
        foreach (WinTargetInternal current in The.gameLogic.winTargets)
        {
            if (current.winCondition == WinCondition.CollectTargetItems && Cell.collector && FitTarget(current.targetCandies, null))
            {
                Harvest();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stops at the first entry that fits and calls func on that entry only; an empty list returns
    /// false.
    /// </summary>
    public bool FitTarget(List<ItemCount> target, Action<ItemCount> func)
    {
        foreach (ItemCount current in target)
        {
            if (Fit(current))
            {
                if (func != null)
                    func(current);
                return true;
            }
        }
        return false;
    }

    public bool ActvateOnSwap(CandyObject b)
    {
        return ActivateOnSwapPrivate(b);
    }

    /// <summary>
    /// activatedThis is set before the coroutine starts, so a second call, even from inside the
    /// burn, returns at once.
    /// </summary>
    public void BurnCoroutine(bool scores, bool lineBurn, int comboId)
    {
        if (activatedThis || activationDisabled)
            return;
        activatedThis = true;
        StartCoroutine(BurnPrivate(scores, lineBurn, comboId));
    }

    /// <summary>
    /// Order matters: size, renderer and initial scale must be known before SetCell places the
    /// candy, and SetCell may start a Drop that uses them.
    /// </summary>
    public void ManualStart(Cell cell)
    {
        Destroy(GetComponent<Collider>());
        CandyHelper.GetCandyDimensions(GetKind(), out width, out height);
        render = transform.GetComponentInChildren<SpriteRenderer>();
        if (!useTweenScaleOnDestroy)
        {
            internalAnimator = GetComponentInChildren<Animator>();
        }
        if (render)
        {
            // Reading Renderer.material gives this renderer its own material instance, so the tint
            // changes in SelectMe and UnSelectMe affect only this candy.
            material = render.material;
            material.shader = GamePrefabs.instance.ObjectsShader;
        }
        // Baseline for the hint pulse and for StopAnimating's restore.
        initialScale = transform.localScale;
        if (sprites != null && sprites.Count > 0 && render != null)
        {
            render.sprite = sprites[UnityEngine.Random.Range(0, sprites.Count)];
        }
        SetCell(cell, null, customMovementKind != null ? customMovementKind.Value : MovementKind.DropWithBounce);

        // StartCoroutine runs a started Drop up to its first yield, so this copy of the velocity
        // of the candy at row + 1 replaces whatever speed Drop began with and applies from its
        // next frame.
        var down = GetNeighbour(0, 1);
        if (down != null)
        {
            velocity = down.velocity;
        }

        name = string.Format("{0}x{1} {2} {3} {4}", cell.column, cell.row, GetKind(), GetColor(), nameIndex++);
        The.gameLogic.OnCreateCandy(this);
    }

    /// <summary>
    /// Schedules the hint pulse by name, which lets Animate and StopAnimating cancel a pending
    /// call.
    /// </summary>
    internal void AnimateIn(float time)
    {
        if (GameLogic.HintDebug)
            Debug.Log(Utils.GetCurrentStringTime() + " hint start in " + time);
        Invoke("Animate", time);
    }

    /// <summary>
    /// Cancels any pending Invoke and restarts the coroutine, so repeated hints never stack pulses.
    /// </summary>
    internal void Animate()
    {
        if (GameLogic.HintDebug)
            Debug.Log(Utils.GetCurrentStringTime() + " hint start");
        The.gameLogic.hintTimer = 0f;
        animateInProcess = true;
        CancelInvoke("Animate");
        StopCoroutine("AnimateCoroutine");
        StartCoroutine("AnimateCoroutine");
    }

    /// <summary>
    /// Pulses forever between initialScale / 1.2 and initialScale * 1.2, taking 0.8 s each way; for
    /// scale 1 that is about 0.833 to 1.2. Only StopCoroutine by name ends it, which works because
    /// it is started by name.
    /// </summary>
    private IEnumerator AnimateCoroutine()
    {
        while (true)
        {
            Vector3 newScale = initialScale * 1.2f;
            Vector3 newScale2 = initialScale / 1.2f;
            Timer t = new Timer(0.8f);
            while (!t.IsEnded())
            {
                transform.localScale = Vector3.Lerp(newScale2, newScale, t.GetCompletePercent());
                yield return null;
            }
            t = new Timer(0.8f);
            while (!t.IsEnded())
            {
                transform.localScale = Vector3.Lerp(newScale, newScale2, t.GetCompletePercent());
                yield return null;
            }
            yield return null;
        }
    }

    internal void StopAnimating()
    {
        // Unity's overloaded null check is false for a destroyed object, so a destroyed candy
        // skips the Unity calls below.
        if (this != null)
        {
            CancelInvoke("Animate");
            StopCoroutine("AnimateCoroutine");
            // Scale is restored only for a live candy that was pulsing, so a kill shrink already
            // under way is not undone.
            if (!killed && !needToKill && animateInProcess)
            {
                transform.localScale = initialScale;
            }
        }
        animateInProcess = false;
    }

    internal void SelectMe()
    {
        isSelected = true;
        // Needs the material cached by ManualStart; a candy without a SpriteRenderer has none.
        material.SetColor("_TintColor", new Color(materialTint,materialTint,materialTint, 0.5f));
    }

    internal void UnSelectMe()
    {
        isSelected = false;
        material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
    }

    internal void SelectCandy()
    {
        if (GamePrefabs.instance.candySelectMe)
        {
            // Adds a child marker object, stored in selectMe; the selection field cleared by
            // ClearSelection is separate.
            selectMe = NGUITools.AddChild(gameObject, GamePrefabs.instance.candySelectMe);
        }
    }

    internal void UnSelectCandy()
    {
        if (selectMe)
        {
            Destroy(selectMe);
        }
    }

    /// <summary>
    /// Offsets are in columns and rows from the anchor; returns null when this candy has no cell or
    /// GetCell returns none.
    /// </summary>
    public CandyObject GetNeighbour(int dx, int dy)
    {
        if (Cell == null)
        {
            return null;
        }
        Cell cell = The.gameLogic.GetCell(Cell.column + dx, Cell.row + dy);
        if (cell == null)
        {
            return null;
        }
        return cell.candy;
    }

    public void SetCell(Cell newCell, Action onReady, MovementKind movementKind)
    {
        SetCellRaw(newCell);
        NormalizePosition(onReady, movementKind);
    }

    /// <summary>
    /// A different candy already in the old cell is only logged, not stopped. Only the anchor cell
    /// gets this candy; the other cells of a multi-cell candy are not written here.
    /// </summary>
    public void SetCellRaw(Cell newCell)
    {
        if (Cell != null && Cell.candy != null && Cell.candy != this)
        {
            Debug.LogError("Replacing candy " + Cell.candy + " with " + this + " at " + newCell);
        }
        Cell = newCell;
        Cell.candy = this;
    }

    /// <summary>
    /// Acts only if this candy still owns its anchor. For a 2×2 candy anchored at (3,5) it clears
    /// (3,6), (4,5) and (4,6) when they still point here, then clears the anchor and drops the Cell
    /// reference.
    /// </summary>
    public void ClearCell()
    {
        if (Cell == null || Cell.candy == null)
            return;
        if (Cell.candy == this)
        {
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    if (i != 0 || j != 0)
                    {
                        Cell cell = The.gameLogic.GetCell(Cell.column + i, Cell.row + j);
                        if (cell.candy == this)
                        {
                            cell.candy = null;
                        }
                    }
                }
            }
            Cell.candy = null;
            Cell = null;
        }
    }

    /// <summary>
    /// Builds the arrival callback, then either animates toward the cell or runs the callback at
    /// once.
    /// </summary>
    public void NormalizePosition(Action onReady, MovementKind movementKind)
    {
        if (Cell == null)
        {
            return;
        }
        if (transform == null)
        {
            Debug.LogError("Transform was NULL while normalizing position of CandyObject");

            return;
        }
        Action action = delegate
        {
            // The cell or transform can be lost while the animation runs, for example through a
            // kill, so both are checked again on arrival.
            if (Cell == null)
            {
                Debug.LogError("Cell was NULL while normalizing position of CandyObject and making a CALLBACK");

                return;
            }
            if (transform == null)
            {
                Debug.LogError("Transform was NULL while normalizing position of CandyObject and making a CALLBACK");

                return;
            }
            SetReadyTrue();
            if (movementKind != MovementKind.Ignore)
            {
                transform.localPosition = Cell.localPosition;
            }
            // A candy that can still fall or slide only schedules its burn check, so matches are
            // not tested mid-fall; a settled candy checks now.
            if (MaybeWillFallDown() || CanFallDiagonal() || CanFallDown())
            {
                ScheduleCheckBurn();
            }
            else
            {
                CheckBurn(false);
            }
            if (onReady != null)
            {
                onReady();
            }
        };
        float distance = Vector3.Distance(Cell.localPosition, transform.localPosition);
        // Distances up to 0.01 count as already arrived; None and Ignore never animate, whatever
        // the distance.
        if (distance > 0.01f && movementKind != MovementKind.None && movementKind != MovementKind.Ignore)
        {
            SetReadyFalse();
            switch (movementKind)
            {
                case MovementKind.Drop:
                    {
                        StartCoroutine(Drop(false, action, Cell.localPosition - transform.localPosition));
                        break;
                    }
                case MovementKind.DropWithBounce:
                    {
                        StartCoroutine(Drop(true, action, Cell.localPosition - transform.localPosition));
                        break;
                    }

                case MovementKind.Fly:
                    {
                        StartCoroutine(Fly(action, Cell.localPosition - transform.localPosition));
                        break;
                    }

                case MovementKind.FlyNew:
                    {
                        StartCoroutine(FlyTo(action, Cell.localPosition));
                        break;
                    }
            }
        }
        else if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Always flies at constant speed and runs no ready or burn logic; Ready is cleared when a move
    /// is needed and this overload does not start SetReady again.
    /// </summary>
    public void NormalizePosition(Action onReady)
    {
        if (Cell == null)
        {
            return;
        }
        Action callback_Normalize_Raw = delegate
        {
            transform.localPosition = Cell.localPosition;
            if (onReady != null)
            {
                onReady();
            }
        };
        float distance = Vector3.Distance(Cell.localPosition, transform.localPosition);
        if (distance > 0.01f)
        {
            SetReadyFalse();
            StartCoroutine(Fly(callback_Normalize_Raw, Cell.localPosition - transform.localPosition));
        }
        else
        {
            callback_Normalize_Raw();
        }
    }

    public void SetReadyTrue()
    {
        // Started by name so that SetReadyFalse can stop it.
        StartCoroutine("SetReady");
    }

    public void SetReadyFalse()
    {
        Ready = false;
        readyInProgress = false;
        StopCoroutine("SetReady");
    }

    /// <summary>
    /// readyInProgress covers the 0.1 s wait, so IsUnlockedAndReadyInProgress already treats the
    /// candy as ready; a burn check follows once Ready is set.
    /// </summary>
    private IEnumerator SetReady()
    {
        readyInProgress = true;
        yield return new WaitForSeconds(0.1f);
        Ready = true;
        readyInProgress = false;
        CheckBurn(false);
    }

    /// <summary>
    /// Accelerates at 40 units/s² along the direction. The loop ends as soon as the summed path
    /// would reach the target, and the snap to the cell covers the remainder.
    /// </summary>
    private IEnumerator Drop(bool bounce, Action callback, Vector3 direction)
    {
        dropping = true;
        ClearSelection();
        CancelInvoke("PlayDropSound");
        float targetPath = direction.magnitude;
        direction = direction.normalized;
        float path = 0.0f;

        // Momentum survives only if the previous move ended on this frame or the one before;
        // otherwise the drop starts from rest.
        if (lastVecolityFrame + 1 < Time.frameCount)
        {
            velocity = 0.0f;
        }

        // Both vectors are normalized, so a turn from (0,1) to about (0.71,0.71), a distance of
        // about 0.77, cuts the speed to a quarter.
        if (Vector3.Distance(direction, lastDirection) > 0.2f)
        {
            velocity /= 4.0f;
        }

        lastDirection = direction;

        while (true)
        {
            float currentPath = velocity * Time.deltaTime;
            path += currentPath;
            if (path >= targetPath)
            {
                break;
            }
            else
            {
                transform.localPosition += direction * currentPath;
            }

            velocity += 40.0f * Time.deltaTime;

            yield return null;
        }

        // A kill can clear Cell during the fall; the coroutine then ends without calling back, and
        // dropping stays true.
        if (Cell == null)
        {
            yield break;
        }

        transform.localPosition = Cell.localPosition;

        bool canFallDiagonal = CanFallDiagonal();
        bool canFallDown = CanFallDown();
        bool maybeWillFallDown = MaybeWillFallDown();

        // The tiny delay lets a Drop that starts before it elapses cancel the sound through
        // CancelInvoke, so such back-to-back drops play one sound.
        Invoke("PlayDropSound", 0.005f);

        // Bounces only when the candy cannot keep falling straight or diagonally, but
        // MaybeWillFallDown is true, such as when it lands on a candy at rest.
        if (!canFallDiagonal && !canFallDown && maybeWillFallDown && bounce)
        {
            path = 0.0f;
            // Reverses at 15 % of the landing speed. At 10 units/s it moves back at 1.5 units/s,
            // rises about 1.5² / 80 ≈ 0.028 units under the same 40 units/s² and returns, and the
            // loop ends when the path passes zero again.
            velocity = -(velocity * 0.15f);

            while (true)
            {
                float currentPath = velocity * Time.deltaTime;
                path += currentPath;
                if (path > 0.0f)
                {
                    break;
                }
                else
                {
                    transform.localPosition += direction * currentPath;
                }
                velocity += 40.0f * Time.deltaTime;

                yield return null;
            }
        }

        lastVecolityFrame = Time.frameCount;

        if (Cell == null)
        {
            yield break;
        }

        transform.localPosition = Cell.localPosition;

        dropping = false;

        if (callback != null)
        {
            callback();
        }
    }

    private void PlayDropSound()
    {
        SoundFxManager.instance.PlayCandyDropSound();
    }

    /// <summary>
    /// Constant 7.5 units/s, so a one-unit move takes about 0.13 s. Velocity is zeroed at the end,
    /// so a drop that follows starts from rest.
    /// </summary>
    private IEnumerator Fly(Action callback, Vector3 direction)
    {
        float targetPath = direction.magnitude;
        direction = direction.normalized;
        float path = 0.0f;
        lastDirection = direction;
        velocity = 7.5f;
        while (true)
        {
            float currentPath = velocity * Time.deltaTime;
            path += currentPath;
            if (path >= targetPath)
            {
                break;
            }
            transform.localPosition += direction * currentPath;
            yield return null;
        }
        lastVecolityFrame = Time.frameCount;
        if (Cell != null)
        {
            transform.localPosition = Cell.localPosition;
        }
        velocity = 0;
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// The lerp fraction is velocity × deltaTime, and velocity grows by 4 % per frame, so the ease
    /// depends on frame rate. At 60 fps it starts near 0.8 % of the remaining gap per frame and
    /// after 60 frames velocity is about 5.3.
    /// </summary>
    private IEnumerator FlyTo(Action callback, Vector3 target)
    {
        velocity = 0.5f;
        while (true)
        {
            float t = velocity * Time.deltaTime;
            transform.localPosition = Vector3.Lerp(transform.localPosition, target, t);
            velocity *= 1.04f;
            float distance = Vector3.Distance(transform.localPosition, target);
            if (distance < 0.01f)
            {
                break;
            }
            yield return null;
        }
        transform.localPosition = target;
        lastVecolityFrame = Time.frameCount;
        velocity = 0.0f;
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Compares velocity vectors, speed times direction, of this candy and the one in the cell
    /// below. If this candy is at rest and the one below falls at 1 unit/s, the distance is 1,
    /// above 0.2, so it returns true. An empty cell below also counts.
    /// </summary>
    internal bool MaybeWillFallDown()
    {
        return CanMove() && Cell.Down != null && Cell.Down.CanMove() && (Cell.Down.candy == null || Vector2.Distance(Cell.Down.candy.velocity * Cell.Down.candy.lastDirection, velocity * lastDirection) > 0.2f);
    }

    /// <summary>
    /// willBeKilled is set even when the kill is deferred, which CanPossiblyFallDown relies on. The
    /// game logic hears about the destruction only on the first request. A locked candy plays its
    /// effect and stores killNeighbours once, and UnlockThis finishes the kill. The kill sound
    /// plays on every call.
    /// </summary>
    public void CandyKill(bool forced, bool stopCoroutines, bool effect, int comboId, bool killNeighbours, bool killJelly = true)
    {
        willBeKilled = true;
        if (!killed && !needToKill)
        {
            The.gameLogic.OnDestroyCandy(this);
        }
        if (locked == 0 || forced)
        {
            KillRaw(stopCoroutines, effect, comboId, killNeighbours, killJelly);
        }
        else if (!needToKill)
        {
            if (effect)
            {
                KillEffect();
            }
            needToKill = true;
            killNeighboursInFuture = killNeighbours;
        }
        if (SoundCandyManager.instance != null)
            SoundCandyManager.instance.PlayOnKill(this);
    }

    public virtual void Kill(bool killNeighbours, int? comboId = null, bool killJelly = true)
    {
        // Without a combo id a fresh one is generated, so this kill is not grouped with others.
        CandyKill(false, true, true, comboId.HasValue ? comboId.Value : The.gameLogic.GenerateComboId(), killNeighbours, killJelly);
    }

    public void MoveToCell(Cell emptyCell, Action callback, MovementKind movementKind)
    {
        // Clearing first keeps SetCellRaw from reporting a replacement in the new cell.
        ClearCell();
        SetCell(emptyCell, callback, movementKind);
    }

    public bool CheckFallDiagonal()
    {
        // The counter is raised before the parity test, so the first candy to test this cell tries
        // the second offset first, and the two diagonal offsets alternate from then on.
        ++Cell.fallCounter;

        int dx1, dy1, dx2, dy2;
        DirectionExtensions.GetDiagonalFallOffset(Cell.cellConfig.gravity, out dx1, out dy1, out dx2, out dy2);

        if (Cell.fallCounter % 2 == 0)
        {
            return CheckFallDiagonal(dx1, dy1) || CheckFallDiagonal(dx2, dy2);
        }

        return CheckFallDiagonal(dx2, dy2) || CheckFallDiagonal(dx1, dy1);
    }

    /// <summary>
    /// Moves into Cell.Down without any checks and always returns true. Both teleport tests use the
    /// starting cell, since the arguments are evaluated before MoveToCell runs. A teleported move
    /// jumps at once and is recorded in that cell's passed list.
    /// </summary>
    public bool CheckFallDown()
    {
        if (Cell.TeleportEnabled())
        {
            Cell.teleportPassedCandies.Add(this);
        }

        MoveToCell(Cell.Down, null, Cell.TeleportEnabled() ? MovementKind.None : MovementKind.DropWithBounce);
        return true;
    }

    public bool CanFallDiagonal()
    {
        int dx1, dy1, dx2, dy2;
        DirectionExtensions.GetDiagonalFallOffset(Cell.cellConfig.gravity, out dx1, out dy1, out dx2, out dy2);

        return !killed && (CanFallDiagonal(dx1, dy1) || CanFallDiagonal(dx2, dy2));
    }

    /// <summary>
    /// Refused when there is no empty cell below, when that cell is reserved by a teleport, or when
    /// the two gravities oppose each other and this cell's gravity has priority. It is also refused
    /// when either side cannot move, or when this candy is listed as having passed a teleport in
    /// its current cell.
    /// </summary>
    public bool CanFallDown()
    {
        if (Cell.Down == null || Cell.Down.candy != null)
        {
            return false;
        }

        if (Cell.Down.FallBusyByTeleport(Cell))
        {
            return false;
        }

        if (DirectionExtensions.IsOpposite(Cell.cellConfig.gravity, Cell.Down.cellConfig.gravity) && DirectionExtensions.HasPriorityOver(Cell.cellConfig.gravity, Cell.Down.cellConfig.gravity))
        {
            return false;
        }

        if (!CanMove() || !Cell.Down.CanMove())
        {
            return false;
        }

        if (Cell.teleportPassedCandies.Contains(this))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Also true when the candy below has started any kill path, so its cell is expected to empty
    /// soon.
    /// </summary>
    public bool CanPossiblyFallDown()
    {
        if (CanFallDown())
        {
            return true;
        }

        if (Cell.Down != null && Cell.Down.candy != null && Cell.Down.candy.WillBeKilled())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Before sliding, the cell at the same column and the target's row must be empty or hold an
    /// unlocked candy that is ready or settling, so a candy still on the move there blocks the
    /// slide. The slide uses Drop, without bounce.
    /// </summary>
    private bool CheckFallDiagonal(int dx, int dy)
    {
        if (CanFallDiagonal(dx, dy))
        {
            Cell c = The.gameLogic.GetCell(Cell.column, Cell.row + dy);
            if (c != null && c.candy != null && !c.candy.IsUnlockedAndReadyInProgress())
            {
                return false;
            }
            
            Cell cell = The.gameLogic.GetCell(Cell.column + dx, Cell.row + dy);
            MoveToCell(cell, null, MovementKind.Drop);
            return true;
        }
        return false;
    }

    public bool IsUnlockedAndReadyInProgress()
    {
        return locked == 0 && (Ready || readyInProgress);
    }

    /// <summary>
    /// A candy that can burn on a visible cell never slides. The target must be available, empty,
    /// movable, not teleport-reserved and not a generator.
    /// </summary>
    public bool CanFallDiagonal(int dx, int dy)
    {
        if (!CanMove() || killed)
        {
            return false;
        }

        if (this.Cell.IsVisible() && this.CanBurn())
        {
            return false;
        }

        var a = Cell.GetNeighbourCell(dx, dy);
        if (a == null)
        {
            return false;
        }
        if (!a.cellConfig.isAvalable || a.candy != null || !a.CanMove())
        {
            return false;
        }

        if (a.FallBusyByTeleport(Cell) || a.IsGenerator)
        {
            return false;
        }

        // For each gravity direction d, walks back from the target against d through consecutive
        // movable cells whose gravity is d. If any of them holds a candy that can fall straight,
        // the slide is refused, so straight falls toward the target come first.
        foreach (GravityDirection d in Enum.GetValues(typeof(GravityDirection)))
        {
            int dx2, dy2;
            DirectionExtensions.GetOffset(d, out dx2, out dy2);
            for (int j = 1; j < The.level.MaxSize; ++j)
            {
                var b = The.gameLogic.GetCell(this.Cell.column + dx - dx2 * j, this.Cell.row + dy - dy2 * j);
                if (b == null || !b.CanMove())
                {
                    break;
                }

                if (b.cellConfig.gravity != d)
                {
                    break;
                }

                if (b.candy != null && b.candy.CanFallDown())
                {
                    return false;
                }
            }
        }

        // Also refused when the target's gravity would send a candy back along the reverse
        // diagonal and this cell's gravity does not have priority over it.
        if (DirectionExtensions.FitsDiagonalFall(a.cellConfig.gravity, -dx, -dy) && !DirectionExtensions.HasPriorityOver(this.Cell.cellConfig.gravity, a.cellConfig.gravity))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The killed check makes this run once. PreKillCandy sets ignoreCellOnKilled, so cell and
    /// neighbour effects that already ran are not repeated.
    /// </summary>
    public void KillRaw(bool stopCoroutines, bool effect, int comboId, bool killNeighbours, bool killJelly = true)
    {
        willBeKilled = true;
        if (!killed)
        {
            if (!ignoreCellOnKilled)
            {
                OnCandyKilled(comboId, killNeighbours, false, killJelly);
            }
            KillSilent(stopCoroutines, effect);
            if (CandyKillEvent != null)
            {
                CandyKillEvent(this);
            }
        }
    }

    public abstract bool CanCombo(CandyObject b, bool checkReady);

    protected abstract bool ActivateOnSwapPrivate(CandyObject b);

    protected abstract IEnumerator BurnPrivate(bool scores, bool lineBurn, int comboId);

    public abstract bool CanBurn();

    public abstract void CheckBurnPrivate(bool forced);

    public abstract ItemKind GetKind();

    public abstract ColorKind GetColor();

    public abstract bool CanPassWater();

    /// <summary>
    /// The cell is told unless a subclass refuses, and neighbours get the combo id. A movement
    /// object is created even when there is no cell.
    /// </summary>
    protected void OnCandyKilled(int comboId, bool killNeighbours, bool prekill = false, bool killJelly = true)
    {
        if (Cell != null)
        {
            if (AllowCellOnCandyKilled())
            {
                Cell.OnCandyKilled(prekill, killJelly);
            }

            if (killNeighbours)
            {
                The.gameLogic.OnNeighbourKilled(Cell.column, Cell.row, comboId);
            }
        }
        else
        {
            Debug.LogError("Cell was null on Candy Killed ComboId:" + comboId + string.Empty);
        }
        if (CandyMovementSettings.instance != null)
        {
            CandyMovementSettings.instance.CreateMovementObject(this, GetKind(), GetColor());
        }
    }

    protected virtual bool AllowCellOnCandyKilled()
    {
        return true;
    }

    /// <summary>
    /// Applies cell and neighbour effects early with prekill set, and makes the later KillRaw skip
    /// them. survivesCombo is true only on a caged cell.
    /// </summary>
    public void PreKillCandy(int comboId, bool killNeighbours)
    {
        SetSurvivesCombo();
        ignoreCellOnKilled = true;
        OnCandyKilled(comboId, killNeighbours, true, true);
    }

    /// <summary>
    /// Cells are freed and needToKill cleared before killed is set. When stopCoroutines is set,
    /// every lock this candy holds is released and all its coroutines are stopped before Delete
    /// starts, so Delete itself keeps running.
    /// </summary>
    public virtual void KillSilent(bool stopCoroutines = false, bool effect = false)
    {
        ClearSelection();
        willBeKilled = true;
        if (killed)
        {
            Debug.LogWarning("Already killed?");

            return;
        }
        if (this == null)
        {
            Debug.LogWarning("Already killed");

            return;
        }
        StopAnimating();
        ClearCell();
        needToKill = false;
        if (stopCoroutines)
        {
            UnlockAll();
            CheckLocks();
            StopAllCoroutines();
        }
        killed = true;
        StartCoroutine(Delete(effect));
    }

    /// <summary>
    /// Without the effect the candy is hidden at once by zero scale. Destroy waits at least 1 s and
    /// then until no hard or soft lock remains, and stops iTween tweens first.
    /// </summary>
    private IEnumerator Delete(bool effect)
    {
        if (effect)
        {
            KillEffect();
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
        yield return new WaitForSeconds(1f);

        while (IsLocked() || IsLockedSoft())
        {
            yield return null;
        }
        iTween.Stop(gameObject);

        CheckLocks();

        Destroy(gameObject);
    }

    private void CheckLocks()
    {
        if (IsLocked())
        {
            Debug.LogError("StopAllCoroutines on locked " + this);
        }
    }

    /// <summary>
    /// Runs once per candy. The Animator's Destroy flag is used when there is an animator and
    /// KillWithoutAnimation was not called; otherwise iTween shrinks it over 0.8 s. The sprite
    /// child is hidden after 0.8 s.
    /// </summary>
    protected virtual void KillEffect()
    {
        StopAnimating();
        if (killEffectPlayed)
        {
            return;
        }
        killEffectPlayed = true;
        if (internalAnimator != null && !killWithoutDestroyAnimation)
        {
            internalAnimator.SetBool("Destroy", true);
        }
        else
        {
            iTween.ScaleTo(gameObject, Vector3.zero, 0.8f);
        }
        Invoke("RemoveSpriteRenderer", 0.8f);
        if (GamePrefabs.instance.starParticles)
        {
            Instantiate(GamePrefabs.instance.starParticles, transform.position, Quaternion.identity);
        }
        // These locks make Delete wait and, through the global counters, hold the board; with
        // delayBeforeDestory = 0.5 the candy stays hard-locked for 0.5 s.
        UnlockIn(delayBeforeDestory);
        UnlockFallIn(delayFallAfterKill);
    }

    /// <summary>
    /// Zero or negative delays take no lock.
    /// </summary>
    private void UnlockIn(float f)
    {
        if (f > 0.0f)
        {
            Lock();
            Invoke("Unlock", f);
        }
    }

    private void UnlockFallIn(float f)
    {
        if (f > 0.0f)
        {
            LockFall();
            Invoke("UnlockFall", f);
        }
    }

    /// <summary>
    /// Only child objects are turned off, never the root, which must stay active for Delete to
    /// finish.
    /// </summary>
    public void RemoveSpriteRenderer()
    {
        SpriteRenderer spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        if (spriteRenderer != null && spriteRenderer.gameObject != gameObject)
        {
            spriteRenderer.gameObject.SetActive(false);
        }
        LensFlare lensFlare = GetComponentInChildren<LensFlare>();
        if (lensFlare != null && lensFlare.gameObject != gameObject)
        {
            TweenColor.Begin(lensFlare.gameObject, 1f, Color.black);
        }
    }

    /// <summary>
    /// Candies that are killed, waiting to die or unplaced do nothing.
    /// </summary>
    protected void Update()
    {
        if (killed || needToKill || Cell == null)
        {
            return;
        }
        // Runs a deferred burn check once the board is ready, not shuffling and this candy is not
        // hard-locked; the flag is cleared first so the check runs once.
        if (Cell != null && checkBurnScheduled && !The.gameLogic.shuffling && The.gameLogic.IsReady() && !IsLocked())
        {
            checkBurnScheduled = false;
            if (!CheckHarvest())
            {
                CheckBurnPrivate(false);
            }
        }

        // If the anchor cell no longer points at this candy, it is force-killed without an effect
        // or neighbour kills.
        if (!killed && Cell.candy != this)
        {
            Debug.LogError("Unknown candy " + this);
            CandyKill(true, true, false, The.gameLogic.GenerateComboId(), false);

            return;
        }
    }

    /// <summary>
    /// Needs a non-null Cell, as do CanMoveUser and the fall checks.
    /// </summary>
    public bool CanMove()
    {
        return CanMoveInternal() && Cell.CanMove();
    }

    public virtual bool SuitableForMovingJelly()
    {
        return true;
    }

    public virtual bool CanMoveInternal()
    {
        return !killed && !needToKill;
    }

    public virtual bool CanMoveUser()
    {
        return CanMoveInternal() && Cell.CanMoveUser();
    }

    /// <summary>
    /// Notifies the game logic, kills without neighbour effects, then adds GetScore(), which is 0
    /// unless a subclass overrides it.
    /// </summary>
    protected void Harvest()
    {
        The.gameLogic.OnHarvestCollected(this);
        Kill(false);
        The.gameLogic.AddScoreNoMult(GetScore(), gameObject, GetColor(), true);
    }

    /// <summary>
    /// Raises this candy's common count, its hard lock and the global lock together; Unlock
    /// reverses all three.
    /// </summary>
    public void Lock()
    {
        ++lockedCommon;
        LockThis();
        The.gameLogic.Lock();
    }

    protected void LockThis()
    {
        ++locked;
    }

    /// <summary>
    /// A killed candy takes no new soft lock.
    /// </summary>
    protected void LockThisSoft()
    {
        if (killed)
        {
            return;
        }
        ++softLocked;
    }

    protected void UnlockThisSoft()
    {
        --softLocked;
    }

    /// <summary>
    /// When the last hard lock is released and a kill was deferred, the kill runs now with a fresh
    /// combo id and stops coroutines.
    /// </summary>
    protected void UnlockThis()
    {
        --locked;
        if (!IsLocked() && needToKill)
        {
            KillRaw(true, true, The.gameLogic.GenerateComboId(), killNeighboursInFuture);
        }
    }

    public void Unlock()
    {
        --lockedCommon;
        The.gameLogic.Unlock();
        UnlockThis();
    }

    protected void UnlockFall()
    {
        --lockedFall;
        UnlockThisSoft();
        The.gameLogic.UnlockFall();
    }

    protected void LockFall()
    {
        ++lockedFall;
        LockThisSoft();
        The.gameLogic.LockFall();
    }

    protected void BlockInput()
    {
        if (killed)
        {
            return;
        }
        ++lockedInput;
        LockThisSoft();
        The.gameLogic.BlockInput();
    }

    protected void UnblockInput()
    {
        --lockedInput;
        UnlockThisSoft();
        The.gameLogic.UnblockInput();
    }

    public bool IsLocked()
    {
        return locked > 0;
    }

    public bool IsLockedSoft()
    {
        return softLocked > 0;
    }

    /// <summary>
    /// Each loop step also lowers the matching global counter, so the board is released of
    /// everything this candy took.
    /// </summary>
    private void UnlockAll()
    {
        while (lockedFall > 0)
        {
            UnlockFall();
        }
        while (lockedInput > 0)
        {
            UnblockInput();
        }
        while (lockedCommon > 0)
        {
            Unlock();
        }
    }

    private void OnDestroy()
    {
        if (IsLocked() || IsLockedSoft())
        {
            Debug.LogWarning("Destroying locked candy " + this);
        }
    }

    public virtual bool CanShuffle()
    {
        return true;
    }

    public virtual bool ReplaceOnShuffle()
    {
        return false;
    }

    /// <summary>
    /// True from the first kill request onward, including one deferred by a lock.
    /// </summary>
    public bool WillBeKilled()
    {
        return willBeKilled;
    }

    public virtual int GetEstimatedScore()
    {
        return 1;
    }

    public virtual int GetScore()
    {
        return 0;
    }

    public virtual void SetDoubleScore(bool doubleScore)
    {
    }

    public virtual void OnNeighbourKilled(int comboId)
    {
    }

    /// <summary>
    /// Also clears the game logic's selected candy when it is this one.
    /// </summary>
    private void ClearSelection()
    {
        if (selection != null)
        {
            Destroy(selection);
            if (The.gameLogic.selectedCandy == this)
            {
                The.gameLogic.selectedCandy = null;
            }
        }
    }

    /// <summary>
    /// The kind must match, or the target must be AnyChangeling and the game logic must treat this
    /// candy as a changeling. ColorKind.None on the target matches any colour, so (AnyChangeling,
    /// None) fits every changeling.
    /// </summary>
    public bool FitAs(ItemKind thisKind, ItemCount target)
    {
        var thisColor = GetColor();
        return (target.ItemKind == thisKind
            || (target.ItemKind == ItemKind.AnyChangeling && The.gameLogic.IsChangeling(this)))
            && (target.Color == thisColor || target.Color == ColorKind.None);
    }

    public virtual bool Fit(ItemCount target)
    {
        return FitAs(GetKind(), target);
    }

    public virtual bool FitOnStart(ItemCount target)
    {
        return Fit(target);
    }

    /// <summary>
    /// Only a candy on a caged cell survives.
    /// </summary>
    private void SetSurvivesCombo()
    {
        survivesCombo = Cell != null && Cell.cage;
    }

    public virtual void AfterMove()
    {
    }

    public virtual bool CanFit(ItemCount target)
    {
        return Fit(target);
    }

    public void FlySpiral(float time, float fromT, float toT, Vector3 fromPos, Vector3 toPos)
    {
        StartCoroutine(FlySpiralCoroutine(time, fromT, toT, fromPos, toPos));
    }

    /// <summary>
    /// The Vector3 arguments become Vector2s, dropping z, and the position written has z 0. The
    /// start angle points from toPos to fromPos, so with fromT = 1 the path begins at fromPos.
    /// </summary>
    private IEnumerator FlySpiralCoroutine(float time, float fromT, float toT, Vector2 fromPos, Vector2 toPos)
    {
        Timer t = new Timer(time);
        double angle = -Mathf.Atan2(-(fromPos.y - toPos.y), fromPos.x - toPos.x);
        float r = Vector2.Distance(fromPos, toPos);
        float random = UnityEngine.Random.Range(1f, 2.25f);
        while (!t.IsEnded())
        {
            // The random factor of 1 to 2.25 pushes the clamped lerps to their end before the
            // timer ends. The radius fraction p is squared, and the extra angle reaches 100 / 6 ≈
            // 16.7 rad. There is no final snap.
            float p = Mathf.Pow(Mathf.Lerp(fromT, toT, t.GetCompletePercent() * random), 2f);
            float a = Mathf.Pow(Mathf.Lerp(0.0f, 10f, t.GetCompletePercent() * random), 2f) / 6.0f;
            float x = (float)Math.Cos(angle + a) * p * r;
            float y = (float)Math.Sin(angle + a) * p * r;
            transform.localPosition = toPos + new Vector2(x, y);
            yield return null;
        }
    }

    public void Fly2(float animationTime, Vector3 targetPosition)
    {
        StartCoroutine(Fly2Coroutine(animationTime, targetPosition));
    }

    /// <summary>
    /// A random wait of up to half the time comes first, then a cubic ease-in over the rest, so
    /// each candy lands when animationTime ends. With 1 s and a 0.3 s wait the flight takes 0.7 s
    /// and covers 12.5 % of the way at its midpoint.
    /// </summary>
    private IEnumerator Fly2Coroutine(float animationTime, Vector3 targetPosition)
    {
        Vector3 from = transform.localPosition;
        float random = UnityEngine.Random.Range(0.0f, animationTime * 0.5f);
        yield return new WaitForSeconds(random);
        Timer t = new Timer(animationTime - random);
        while (!t.IsEnded())
        {
            transform.localPosition = Vector3.Lerp(from, targetPosition, Mathf.Pow(t.GetCompletePercent(), 3f));
            yield return null;
        }
        transform.localPosition = targetPosition;
    }

    public virtual bool CanBeKilledByMega()
    {
        return true;
    }

    /// <summary>
    /// Sets the trigger only if the first child Animator has a Trigger parameter with that exact
    /// name; it returns false for an empty name, for no Animator and for no such parameter.
    /// </summary>
    public bool TriggerAnimation(string trigger)
    {
        if (string.IsNullOrEmpty(trigger))
        {
            return false;
        }

        Animator animator = GetComponentInChildren<Animator>();

        if (animator == null)
        {
            return false;
        }

        foreach (AnimatorControllerParameter animatorParameter in animator.parameters)
        {
            if (trigger.Equals(animatorParameter.name) && animatorParameter.type == AnimatorControllerParameterType.Trigger)
            {
                animator.SetTrigger(trigger);
                return true;
            }
        }

        return false;
    }

    public virtual void OnWaterFlood()
    {
        CheckNeighbourFlowers();
    }

    /// <summary>
    /// Passes the flood to FlowerDry candies in the four orthogonal neighbour cells.
    /// </summary>
    private void CheckNeighbourFlowers()
    {
        CandyObject neighbour = GetNeighbour(0, 1);
        if (neighbour != null && neighbour.GetKind() == ItemKind.FlowerDry)
        {
            neighbour.OnWaterFlood();
        }

        CandyObject neighbour2 = GetNeighbour(0, -1);
        if (neighbour2 != null && neighbour2.GetKind() == ItemKind.FlowerDry)
        {
            neighbour2.OnWaterFlood();
        }

        CandyObject neighbour3 = GetNeighbour(-1, 0);
        if (neighbour3 != null && neighbour3.GetKind() == ItemKind.FlowerDry)
        {
            neighbour3.OnWaterFlood();
        }

        CandyObject neighbour4 = GetNeighbour(1, 0);
        if (neighbour4 != null && neighbour4.GetKind() == ItemKind.FlowerDry)
        {
            neighbour4.OnWaterFlood();
        }
    }

    public virtual ItemKind GetPreciseKind()
    {
        return GetKind();
    }
}
