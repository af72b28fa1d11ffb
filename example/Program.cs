// The host's part: the loader adds the plug-in, then the game applies a preset to each character.
using UnityEngine;

// Adding the plug-in runs its Awake at once, since AddComponent invokes Awake, so the patch is in
// place before the loop applies any preset.
new GameObject("BepInEx").AddComponent<DEDetectionOverhaul.DEDetectionOverhaul>();
foreach (var name in args)
{
    var creature = new GameObject(name);
    var child = new GameObject("AI");
    child.transform.SetParent(creature.transform);
    var detection = new GameObject("Detection");
    detection.transform.SetParent(child.transform);
    var d = detection.AddComponent<AICEnemyDetection>();
    // The preset goes on the creature, the detector's grandparent; fields nothing sets print as 0
    // and False, a fresh component's defaults.
    new AIPreset().ApplyToCharAI(creature.AddComponent<CharacterAI>());
    System.Console.WriteLine($"{name}: GoodViewAngle {d.GoodViewAngle}, ViewAngle {d.ViewAngle}, LowViewRange {d.LowViewRange}, ViewRange {d.ViewRange}, ViewVisDetect {d.ViewVisDetect}, HearingDetect {d.HearingDetect}, HearingDetectRange {d.HearingDetectRange}, HearingCanDetect {d.HearingCanDetect}, SuspiciousMult {d.SuspiciousMult}, SuspiciousDelay {d.SuspiciousDelay}");
}
