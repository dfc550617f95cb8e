using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new start inside the test process: every static field of the game and of the engine stand-in
/// goes back to its first value, and PlayerPrefs lives in a new file.
/// </summary>
public static unsafe class Fresh
{
    public static void Start()
    {
        foreach (var asm in new[] { typeof(AdConstants).Assembly, typeof(GameObject).Assembly })
            foreach (var type in asm.GetTypes().SelectMany(t => new[] { t, t.BaseType }).Where(t => t != null && !t.ContainsGenericParameters).Distinct())
            {
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (type.TypeInitializer != null) ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
            }
        PlayerPrefs.FilePath = Path.GetTempFileName();
        Engine.Throw = true;
    }
}
