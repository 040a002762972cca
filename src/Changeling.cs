/*
 * Rerolls the candy in a changeling's cell, replacing it up to 20 times until the new candy cannot
 * burn, then registers the result with the game logic.
 */
using UnityEngine;

public class Changeling : MonoBehaviour {
    internal CandyObject candy;

    public void OnChange( )
    {
        var cell = candy.Cell;
        if (cell == null)
        {
            Debug.LogError("Changeling has no candy in cell");
            The.gameLogic.Unlock();
            return;
        }

        
        // The cap of 20 ends the loop even if every generated candy can still burn.
        for (int i = 0; i < 20; i++)
        {
            var oldCandy = cell.candy;
            oldCandy.KillSilent(true, false);

            The.gameLogic.Lock();
            var newKind = The.gameLogic.GenerateNewChangelingObject();
            cell.FillCandy(null, null, newKind.candy, newKind.color);
            The.gameLogic.Unlock();

            if (!cell.candy.CanBurn())
                break;
        }

        The.gameLogic.Unlock();
        The.gameLogic.SetChangeling(cell.candy, this);
        The.gameLogic.CheckHintIfUnlocked();
    }
}
