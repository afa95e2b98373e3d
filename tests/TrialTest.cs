using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh trial scene, as example/ builds it, with fresh statics: every static
/// field of the scripts' types set to its default, then the type's static initializer run again.
/// </summary>
public abstract class TrialTest
{
    protected readonly TrialPlayerScript Hero;

    protected TrialTest()
    {
        foreach (Type type in typeof(TrialPlayerScript).Assembly.GetTypes())
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
            if (type.TypeInitializer != null)
            {
                // Reflection runs a type initializer at most once, so it is called again through IL.
                var rerun = new DynamicMethod("Rerun", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
        Engine.Reset();
        Engine.Scenes[TrialScene.Name] = TrialScene.Build;
        Engine.LoadScene(TrialScene.Name);
        Hero = Get<TrialPlayerScript>("Player");
    }

    /// <summary>Runs the intro (about 7.1 s) so that the player has control.</summary>
    protected static void SkipIntro() => Engine.Run(360);

    protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    protected static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

    protected static int Count(string name) => Engine.Objects.Count(o => o.name == name);

    protected static List<string> Events() => Engine.TakeEvents();

    /// <summary>Holds the keys (joined by +) for that many frames, then releases them.</summary>
    protected static void Hold(string keys, int frames = 1)
    {
        foreach (string key in keys.Split('+'))
        {
            Engine.Press(key);
        }
        Engine.Run(frames);
        foreach (string key in keys.Split('+'))
        {
            Engine.Release(key);
        }
    }

    protected void Place(float x, float y) => Hero.transform.position = new Vector3(x, y, 0);

    /// <summary>A bare trigger box with that tag, for whatever it overlaps there.</summary>
    protected static GameObject Touch(string tag, Vector3 at)
    {
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = at;
        go.AddComponent<BoxCollider2D>();
        return go;
    }
}
