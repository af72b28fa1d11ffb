/*
 * Once loaded, the plugin applies every Harmony patch in its assembly. The only patch runs after
 * AIPreset.ApplyToCharAI and overwrites the sight, hearing and suspicion settings of each
 * AICEnemyDetection under the character. Each detector gets one of four nine-value profiles,
 * chosen by substring matches on the name of the detector's grandparent object. A shared helper
 * copies the chosen profile onto the detector by position.
 */
using BepInEx;
using HarmonyLib;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DEDetectionOverhaul
{
    [BepInPlugin("com.NORVOTIX.DE-DetectionOverhaul", "DE-DetectionOverhaul", "1.0")]
    public class DEDetectionOverhaul : BaseUnityPlugin
    {
        internal void Awake()
        {
            var harmony = new Harmony("com.NORVOTIX.DE-DetectionOverhaul");
            // PatchAll scans this assembly for HarmonyPatch classes, which is how the nested AIFix
            // gets applied.
            harmony.PatchAll(System.Reflection.Assembly.GetExecutingAssembly());
        }

        [HarmonyPatch(typeof(AIPreset), nameof(AIPreset.ApplyToCharAI))]
        private class AIFix
        {
            /// <summary>
            /// As a postfix, this runs after ApplyToCharAI, so these values replace whatever the
            /// preset has just set.
            /// </summary>
            [HarmonyPostfix]
            public static void Postfix(CharacterAI _charAI)
            {
                const float defaultGoodViewAngle = 30f;
                const float defaultViewAngle = 90f;
                const float defaultLowViewRange = 30f;
                const float defaultViewRange = 75f;
                const float defaultViewVisDetect = 110f;
                const float defaultHearingDetect = 60f;
                const float defaultHearingRange = 40f;
                const float defaultSuspiciousMult = 2f;
                const float defaultSuspiciousDelay = 8f;

                // Every profile must keep this order, because detectorChange reads values by
                // index: 0 good view angle through 8 suspicious delay.
                List<float> defaultValues = new List<float>() { defaultGoodViewAngle, defaultViewAngle, defaultLowViewRange, defaultViewRange, defaultViewVisDetect, defaultHearingDetect, defaultHearingRange, defaultSuspiciousMult, defaultSuspiciousDelay };
                List<float> griffinValues = new List<float>() { defaultGoodViewAngle, defaultViewAngle, 25, 40, 75, defaultHearingDetect, 30, defaultSuspiciousMult, defaultSuspiciousDelay };
                List<float> huntsmanValues = new List<float>() { 15, 60, 1, 30, 50, 100, defaultHearingRange, 3, 5 };
                List<float> monkeyValues = new List<float>() { defaultGoodViewAngle, defaultViewAngle, defaultLowViewRange, defaultViewRange, 100, 80, 30, 3, 3 };

                List<string> griffinNames = new List<string> { "PearlBird", "JewelBird", "Mantis", "Torcrab", "Golem", "Ghost", "Boozu", "Hyppo", "ShellHorror", "Jellyfish" };
                List<string> huntsmanNames = new List<string> { "Troglodyte", "Illuminator" };
                List<string> monkeyNames = new List<string> { "Hound", "Hive", "Wendigo", "Elemental", "Steko", "Tauno", "Shark" };

                // The flags live outside the loop, so a match stays set for later detectors in the
                // same call. For example, if the first detector's creature contains "Hound" and
                // the second matches nothing, the second still gets monkey values.
                bool griffinFlag = false;
                bool huntsmanFlag = false;
                bool monkeyFlag = false;
                // Passing true also includes detectors on inactive children.
                AICEnemyDetection[] detectors = _charAI.GetComponentsInChildren<AICEnemyDetection>(true);

                foreach (AICEnemyDetection detector in detectors)
                {
                    // Contains is a case-sensitive substring test, so "Hound" matches any name
                    // that includes it.
                    var creatureName = detector.transform.parent.parent.name;
                    if (monkeyNames.Any(s => creatureName.Contains(s))) { monkeyFlag = true; }
                    if (griffinNames.Any(s => creatureName.Contains(s))) { griffinFlag = true; }
                    if (huntsmanNames.Any(s => creatureName.Contains(s))) { huntsmanFlag = true; }

                    if ((griffinFlag && huntsmanFlag) || (griffinFlag && monkeyFlag) || huntsmanFlag && monkeyFlag)
                    { Debug.Log("Something in the scene is triggering multiple flags, it needs clarity. (" + creatureName + ")"); }

                    // When several flags are set, griffin wins over huntsman, and huntsman wins
                    // over monkey.
                    if (griffinFlag) { detectorChange(detector, griffinValues); }
                    else if (huntsmanFlag) { detectorChange(detector, huntsmanValues); }
                    else if (monkeyFlag) { detectorChange(detector, monkeyValues); }
                    else { detectorChange(detector, defaultValues); }
                }
            }

            /// <summary>
            /// The list needs at least nine entries. HearingCanDetect is switched on whatever
            /// profile is passed.
            /// </summary>
            private static void detectorChange(AICEnemyDetection detector, List<float> newValues)
            {
                detector.GoodViewAngle = newValues[0];
                detector.ViewAngle = newValues[1];
                detector.LowViewRange = newValues[2];
                detector.ViewRange = newValues[3];
                detector.ViewVisDetect = newValues[4];
                detector.HearingDetect = newValues[5];
                detector.HearingDetectRange = newValues[6];
                detector.HearingCanDetect = true;
                detector.SuspiciousMult = newValues[7];
                detector.SuspiciousDelay = newValues[8];
            }
        }
    }
}
