using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GoogleMobileAds.Api;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the game: every static of the scripts and stand-ins back to its
/// first value, the engine cleared.
/// </summary>
public abstract class GameTest
{
    protected const float Frame = 1f / 60;

    private static Dictionary<FieldInfo, object> firstValues;

    protected GameTest()
    {
        if (firstValues == null)
        {
            firstValues = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(Info).Assembly.GetTypes())
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly && !type.IsGenericTypeDefinition)
                    {
                        firstValues[field] = Copy(field.GetValue(null));
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> first in firstValues)
        {
            first.Key.SetValue(null, Copy(first.Value));
        }
        // The ads plug-in's one video ad is new with each run.
        typeof(RewardBasedVideoAd).GetProperty("Instance").SetValue(null, new RewardBasedVideoAd());
        Engine.Reset();
        UnityEngine.Random.InitState(1);
    }

    /// <summary>
    /// Arrays and collections are copied, so that what a run puts in them stays out of the first values.
    /// </summary>
    private static object Copy(object value)
    {
        if (value is Array array)
        {
            return array.Clone();
        }
        return value is IEnumerable && !(value is string) ? Activator.CreateInstance(value.GetType(), value) : value;
    }

    protected static TitleScene LoadTitle()
    {
        Engine.Reset("Title");
        return TitleScene.Load();
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Engine.Step(Frame);
        }
    }

    protected static string Logs(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>
    /// An inactive object, so that its fields are set before it wakes.
    /// </summary>
    protected static GameObject Make(string name, float x = 0, float y = 0)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        obj.transform.position = new Vector3(x, y, 0);
        return obj;
    }

    protected static T Private<T>(Type type, string field, object target = null)
    {
        return (T)type.GetField(field, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
