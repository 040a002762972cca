/*
 * Groups several PrefabConfig components under one inspector-assigned list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabConfigList : MonoBehaviour {
    public List<PrefabConfig> PrefabConfigs;
}
