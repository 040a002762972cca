using UnityEngine;

// Chooses the modifier of a level (or none) for the world map.
public abstract class LevelModifierStrategyAbstract : MonoBehaviour
{
    public abstract LevelModifier GetLevelModifier(Campaign campaign, int levelIndex, LevelConfigAbstract level);
}
