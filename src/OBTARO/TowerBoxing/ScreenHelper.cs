/*
 * Classifies the current screen shape by width over height: within 0.01 of 4:3 or of 3:4 counts as
 * r4x3, anything else as r16x9.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing
{
    public class ScreenHelper
    {
        //Screen ratios
        private static readonly float r4x3 = 4f / 3f;
        private static readonly float r3x4 = 0.75f;

        public static ScreenRatio Ratio
        {
            get
            {
                // For example 1024x768 gives 1.333, so r4x3; 1920x1080 gives 1.78, so r16x9.
                float currentRatio = (float)Screen.width / (float)Screen.height;

                if (InRange(currentRatio, r4x3, 0.01f))
                {
                    return ScreenRatio.r4x3;
                }
                else if (InRange(currentRatio, r3x4, 0.01f))
                {
                    return ScreenRatio.r4x3;
                }
                else
                {
                    return ScreenRatio.r16x9;
                }

            }
        }

        private static bool InRange(float value, float anchor, float offset)
        {
            // Both bounds are inclusive.
            return value >= (anchor - offset) && value <= (anchor + offset);
        }
    }
}
