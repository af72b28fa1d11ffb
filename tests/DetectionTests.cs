/*
 * Checks the detection values the patched ApplyToCharAI leaves on detectors below a character:
 * each named group gets its own set, a group matched first carries on to later detectors even on
 * inactive objects, and a name in two lists gets the Griffin set with a console warning. Each test
 * builds the object tree first, then adds CharacterAI at the root and applies the preset. The
 * static constructor patches once before any test runs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DetectionTests
{
    // As the loader does: adding the plug-in runs its Awake, which patches the game.
    static DetectionTests() => new GameObject("Plugin").AddComponent<DEDetectionOverhaul.DEDetectionOverhaul>();

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    // The detector's grandparent is the creature.
    static AICEnemyDetection Detector(GameObject creature) => Child("Detection", Child("Eyes", creature)).AddComponent<AICEnemyDetection>();

    /// <summary>
    /// Checks HearingCanDetect, then returns the nine floats in the order the expected arrays use.
    /// </summary>
    static float[] Values(AICEnemyDetection d)
    {
        Assert.True(d.HearingCanDetect);
        return new[] { d.GoodViewAngle, d.ViewAngle, d.LowViewRange, d.ViewRange, d.ViewVisDetect, d.HearingDetect, d.HearingDetectRange, d.SuspiciousMult, d.SuspiciousDelay };
    }

    static readonly float[] Huntsman = { 15, 60, 1, 30, 50, 100, 40, 3, 5 };
    static readonly float[] Griffin = { 30, 90, 25, 40, 75, 60, 30, 2, 8 };

    public static TheoryData<string, float[]> Groups => new()
    {
        { "PearlBird", Griffin },
        { "Troglodyte", Huntsman },
        { "HoundAlpha", new float[] { 30, 90, 30, 75, 100, 80, 30, 3, 3 } },
        { "Bandit", new float[] { 30, 90, 30, 75, 110, 60, 40, 2, 8 } },
    };

    [Theory, MemberData(nameof(Groups))]
    public void EachGroupGetsItsValues(string creature, float[] expected)
    {
        var root = new GameObject(creature);
        var detector = Detector(root);
        new AIPreset().ApplyToCharAI(root.AddComponent<CharacterAI>());
        Assert.Equal(expected, Values(detector));
    }

    [Fact]
    public void MatchedGroupCarriesOnToLaterInactiveDetectors()
    {
        var root = new GameObject("Character");
        var first = Detector(Child("Troglodyte", root));
        var bandit = Child("Bandit", root);
        var second = Detector(bandit);
        // Deactivating Bandit means its detector is reached only through inactive objects, yet it
        // takes the Huntsman set matched earlier at Troglodyte.
        bandit.SetActive(false);
        new AIPreset().ApplyToCharAI(root.AddComponent<CharacterAI>());
        Assert.Equal(Huntsman, Values(first));
        Assert.Equal(Huntsman, Values(second));
    }

    [Fact]
    public void NameInTwoListsTakesGriffinAndWarns()
    {
        var root = new GameObject("GolemHound");
        var detector = Detector(root);
        // Output is captured from Console, where the stub Debug.Log writes, and restored in
        // finally even if the call throws.
        var console = new StringWriter();
        var old = Console.Out;
        Console.SetOut(console);
        try { new AIPreset().ApplyToCharAI(root.AddComponent<CharacterAI>()); }
        finally { Console.SetOut(old); }
        Assert.Equal(Griffin, Values(detector));
        Assert.Contains("Something in the scene is triggering multiple flags, it needs clarity. (GolemHound)", console.ToString());
    }
}
