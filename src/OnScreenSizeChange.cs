/*
 * Parameterless delegate type used as a screen-size-change notification.
 */
using UnityEngine;
using DaldeRio.Core;

public delegate void OnScreenSizeChange();
