/*
 * Shows one cell of a level configuration as NGUI sprites. SetConfig hides the whole object for
 * unavailable cells. Otherwise it picks the block sprite from the cell kind and shows or hides the
 * start item, cage and collector overlays. SetPosition places the cell on a grid.
 */
using UnityEngine;

public class CellConfigSprite : MonoBehaviour {

    internal CellConfig cellConfig;

    public UISprite block;
    public UISprite collector;
    public UISprite item;

    public UISprite cage;

    /// <summary>
    /// Grid step in local units between neighbouring cells; SetPosition multiplies cell coordinates
    /// by it.
    /// </summary>
    public const int CellSize = 26;
    public const float CellScale = 0.33f;


    /// <summary>
    /// For a cell kind not listed in the switch, the block keeps whatever sprite name it already
    /// had.
    /// </summary>
    public void SetConfig(CellConfig newcellConfig){
        cellConfig = newcellConfig;
        
        if (cellConfig.isAvalable) {
            NGUITools.SetActive(gameObject, true);
            switch (cellConfig.cellKind) {
            case  CellKind.Normal:
                block.spriteName = "Block";
                break;
            case  CellKind.Jelly1:
                block.spriteName = "Jelly1";
                break;
            case  CellKind.Jelly2:
                block.spriteName = "Jelly2";
                break;
            case  CellKind.Jelly3:
                block.spriteName = "Jelly3";
                break;
            case  CellKind.Jelly4:
                block.spriteName = "Jelly4";
                break;
		case CellKind.MovingJelly:
		    block.spriteName = "MovingJelly";
		    break;
            }
            // The item is shown first and then hidden for ItemKind.None, or for a Normal item with
            // ColorKind.None; any other item stays visible with the sprite from GetSprite.
            NGUITools.SetActive(item.gameObject, true);
            item.spriteName = GameLogic.GetSprite(cellConfig.startItem, cellConfig.startColor);
            switch(cellConfig.startItem){
            case ItemKind.None:
                NGUITools.SetActive(item.gameObject, false);
                break;
            case ItemKind.Normal:
                if(cellConfig.startColor==ColorKind.None){
                    NGUITools.SetActive(item.gameObject, false);
                }
                break;
            }
            NGUITools.SetActive(cage.gameObject, cellConfig.cage);
            NGUITools.SetActive(collector.gameObject, cellConfig.collector);
        }else{
            NGUITools.SetActive(gameObject, false);
        }
    }

    public void SetPosition(int x, int y){
        // Rows grow downward: cell (2, 3) lands at (52, -78) in local space.
        transform.localPosition = new Vector2(CellSize * x, -CellSize * y);
        transform.localScale = Vector3.one * CellScale;
    }
}
