/*
 * Build target platforms with explicit numbers from 0 to 17; 8, 10 and 13 are left unassigned.
 */
namespace DaldeRio.Core
{
    using UnityEngine;

    public enum BuildTargetGroupDaldeRio
    {
        Unknown = 0,
        Standalone = 1,
        WebGL = 2,
        Wii = 3,
        iPhone = 4,
        PS3 = 5,
        XBOX360 = 6,
        Android = 7,
        /// <summary>
        /// Obsolete with error set to true, so any reference to GLESEmu, NaCl or FlashPlayer fails
        /// to compile, while 9, 11 and 12 stay taken.
        /// </summary>
        [System.Obsolete("Use WebGL instead (UnityUpgradable) -> WebGL", true)]
        GLESEmu = 9,
        [System.Obsolete("PNaCl build target is no longer supported", true)]
        NaCl = 11,
        [System.Obsolete("Use WebGL instead (UnityUpgradable) -> WebGL", true)]
        FlashPlayer = 12,
        Metro = 14,
        WP8 = 15,
        BB10 = 16,
        Tizen = 17,
    }
}
