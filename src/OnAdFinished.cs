/*
 * Delegate for ad-finished callbacks, passing whether the ad succeeded as a bool.
 */
using UnityEngine;
using DaldeRio.Core;

public delegate void OnAdFinished(bool success);
