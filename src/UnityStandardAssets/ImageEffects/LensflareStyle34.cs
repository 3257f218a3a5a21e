/*
 * Serializable lens flare style: ghosting, anamorphic, or both combined.
 */
using System;

namespace UnityStandardAssets.ImageEffects
{
    [Serializable]
    public enum LensflareStyle34
    {
        Ghosting = 0,
        Anamorphic = 1,
        Combined = 2,
    }
}
