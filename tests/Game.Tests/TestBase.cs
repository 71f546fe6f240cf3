using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine (Host.Reset) and the game's static state as it was before any test ran,
/// so that tests do not depend on their order.
/// </summary>
public abstract class TestBase : IDisposable
{
    static List<KeyValuePair<FieldInfo, object>> snapshot;

    protected TestBase()
    {
        if (snapshot == null)
            snapshot = Snapshot();
        Host.Reset();
        foreach (var kv in snapshot)
            kv.Key.SetValue(null, Copy(kv.Value));
    }

    public virtual void Dispose() { }

    static List<KeyValuePair<FieldInfo, object>> Snapshot()
    {
        var list = new List<KeyValuePair<FieldInfo, object>>();
        foreach (var type in typeof(DomeBehaviourScript).Assembly.GetTypes()) {
            if (type.IsGenericTypeDefinition)
                continue;
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
                if (f.IsLiteral || f.IsInitOnly)
                    continue;
                list.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
            }
        }
        return list;
    }

    // Collections are copied so that what a test adds to a static list does not reach the next test.
    static object Copy(object value)
    {
        if (value is Array array)
            return array.Clone();
        if (!(value is ICollection))
            return value;
        foreach (var c in value.GetType().GetConstructors()) {
            var ps = c.GetParameters();
            if (ps.Length == 1 && ps[0].ParameterType != typeof(int) && ps[0].ParameterType.IsInstanceOfType(value))
                return c.Invoke(new[] { value });
        }
        return value;
    }

    /// <summary>Runs frames of the given length for the given time.</summary>
    protected static void Run(float seconds, float frame = 0.02f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += frame)
            Host.Step(frame);
    }
}
