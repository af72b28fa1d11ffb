// Stand-in for the BepInEx plug-in loader: only what the plug-in names. In the game the real loader
// reads this attribute and adds the plug-in to a GameObject, which runs its Awake.
using System;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) { }
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour { }
}
