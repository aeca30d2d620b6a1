// Stand-in for the DragonBones plug-in: an armature component whose animation player remembers what it plays.
// Nothing is drawn (the armature prefabs in Resources/Prefab/Dragon are blank placeholders).
using System;
using UnityEngine;

namespace DragonBones
{
    public class Animation
    {
        public string lastAnimationName { get; private set; } = "";
        public void Play(string animationName = null, int playTimes = -1)
        {
            lastAnimationName = animationName ?? lastAnimationName;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        [NonSerialized] Animation m_Animation;

        public Animation animation => m_Animation ?? (m_Animation = new Animation());
    }
}
