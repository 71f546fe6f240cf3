// Stand-in for the HOTween tween library: skeleton.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Holoville.HOTween
{
    using Holoville.HOTween.Core;

    public class HOTween
    {
        public static Tweener To(object p_target, float p_duration, TweenParms p_parms) { return default; }
        public static int Complete() { return default; }

        // Host.Step calls this once a frame, after the coroutines.
        internal static void Advance(float deltaTime) { }
        internal static void Reset() { }
    }

    public class Tweener { }

    public class TweenParms
    {
        public TweenParms Prop(string p_propName, object p_endVal) { return default; }
        public TweenParms Ease(EaseType p_easeType) { return default; }
        public TweenParms Delay(float p_delay) { return default; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback p_function) { return default; }
    }

    public enum EaseType { EaseInCubic, EaseOutCubic, EaseOutBack }
}

namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

// =====================================================================================
