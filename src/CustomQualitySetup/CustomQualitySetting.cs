/*
 * Plain data holder of three public integers with no behavior.
 */
using UnityEngine;

namespace CustomQualitySetup
{
    public class CustomQualitySetting
    {
        public int ram;
        public int qualityLevel;
        public int overrideMasterTextureLevel;
    }
}
