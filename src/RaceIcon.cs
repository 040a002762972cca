/*
 * A serializable pairing of a sprite with a race.
 */
using System;
using UnityEngine;

[Serializable]
public class RaceIcon
{
  public Sprite icon;
  public Race race;
}
