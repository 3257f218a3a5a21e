/*
 * Serializable choice of bloom blend mode for image effects: Screen or Add.
 */
using System;

namespace UnityStandardAssets.ImageEffects
{
    [Serializable]
    public enum BloomScreenBlendMode
    {
        Screen = 0,
        Add = 1,
    }
}
