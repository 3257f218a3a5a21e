/*
 * Serializable choice between basic and complex tweak modes for image effects.
 */
using System;

namespace UnityStandardAssets.ImageEffects
{
    [Serializable]
    public enum TweakMode34
    {
        Basic = 0,
        Complex = 1,
    }
}
