// Stand-in for the game's own classes that the plug-in patches and sets; in the game the real ones
// take their place.
using UnityEngine;

public class CharacterAI : MonoBehaviour { }

public class AICEnemyDetection : MonoBehaviour
{
    public float GoodViewAngle, ViewAngle, LowViewRange, ViewRange, ViewVisDetect, HearingDetect, HearingDetectRange, SuspiciousMult, SuspiciousDelay;
    public bool HearingCanDetect;
}

public class AIPreset
{
    public void ApplyToCharAI(CharacterAI _charAI)
    {
        // The game applies the preset's own values here; the plug-in's postfix runs after it.
    }
}
