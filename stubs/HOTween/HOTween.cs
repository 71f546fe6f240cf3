// Stand-in for the HOTween 1 tween library: tweens of fields and properties, advanced with the frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    using Holoville.HOTween.Core;

    public class HOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        /// <summary>Moves each property named in parms from its current value to the given one in duration
        /// seconds, after the delay, then calls OnComplete.</summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var t = new Tweener(target, duration, parms);
            tweens.Add(t);
            return t;
        }

        /// <summary>Ends every running tween at once: end values set, callbacks called. Returns how many.</summary>
        public static int Complete()
        {
            Tweener[] all = tweens.ToArray();
            tweens.Clear();
            foreach (Tweener t in all)
                t.Update(float.PositiveInfinity);
            return all.Length;
        }

        // Host.Step calls this once a frame, after the coroutines.
        internal static void Advance(float deltaTime)
        {
            foreach (Tweener t in tweens.ToArray())
                if (t.Update(deltaTime))
                    tweens.Remove(t);
        }

        internal static void Reset() { tweens.Clear(); }
    }

    /// <summary>One running tween.</summary>
    public class Tweener
    {
        readonly object target;
        readonly float duration;
        readonly TweenParms parms;
        float elapsed;
        object[] from;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
        }

        // Advances by deltaTime; true once finished (or its target destroyed, which ends it silently).
        internal bool Update(float deltaTime)
        {
            var unityTarget = target as UnityEngine.Object;
            if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
                return true;
            elapsed += deltaTime;
            if (elapsed < parms.delay)
                return false;
            List<TweenParms.Property> props = parms.props;
            if (from == null)
                from = props.ConvertAll(p => p.Get(target)).ToArray();
            float f = duration <= 0 ? 1 : Math.Min(1, (elapsed - parms.delay) / duration);
            float e = Eased(f);
            for (int i = 0; i < props.Count; i++)
                props[i].Set(target, f >= 1 ? props[i].end : Lerp(from[i], props[i].end, e));
            if (f < 1)
                return false;
            if (parms.onComplete != null)
                parms.onComplete();
            return true;
        }

        float Eased(float t)
        {
            switch (parms.ease) {
                case EaseType.EaseOutQuad: return t * (2 - t);
                case EaseType.EaseInCubic: return t * t * t;
                case EaseType.EaseOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                case EaseType.EaseOutBack: { const float s = 1.70158f; t -= 1; return t * t * ((s + 1) * t + s) + 1; }
                default: return t;
            }
        }

        static object Lerp(object a, object b, float t)
        {
            if (a is float fa)
                return fa + ((float)b - fa) * t;
            if (a is Vector3 va) {
                var vb = (Vector3)b;
                return new Vector3(L(va.x, vb.x, t), L(va.y, vb.y, t), L(va.z, vb.z, t));
            }
            var ca = (Color)a;
            var cb = (Color)b;
            return new Color(L(ca.r, cb.r, t), L(ca.g, cb.g, t), L(ca.b, cb.b, t), L(ca.a, cb.a, t));
        }

        static float L(float a, float b, float t) { return a + (b - a) * t; }
    }

    public class TweenParms
    {
        // A field or property of the target by name, with its end value.
        internal class Property
        {
            public string name;
            public object end;
            public object Get(object target)
            {
                PropertyInfo p = target.GetType().GetProperty(name);
                return p != null ? p.GetValue(target) : target.GetType().GetField(name).GetValue(target);
            }
            public void Set(object target, object value)
            {
                PropertyInfo p = target.GetType().GetProperty(name);
                if (p != null)
                    p.SetValue(target, value);
                else
                    target.GetType().GetField(name).SetValue(target, value);
            }
        }

        internal readonly List<Property> props = new List<Property>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float delay;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string name, object endValue)
        {
            props.Add(new Property { name = name, end = endValue });
            return this;
        }

        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
    }

    /// <summary>Linear comes first (a field left unset holds it); a tween without Ease() eases out (quad), as in HOTween.</summary>
    public enum EaseType { Linear, EaseOutQuad, EaseInCubic, EaseOutCubic, EaseOutBack }
}

namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}
