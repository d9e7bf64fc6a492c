using System;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with the clock at 0 and the game's static state as at launch.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        foreach (var type in typeof(GameManager).Assembly.GetTypes())
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
            type.TypeInitializer?.Invoke(null, null);
        }
    }

    /// <summary>
    /// A scene object with a sprite, a collider and a T, whose empty object, clip and component
    /// fields are wired to new objects as a scene would wire them; script fields are left to the test.
    /// </summary>
    protected static T Make<T>(string tag = "Untagged") where T : Component, new()
    {
        var obj = new GameObject(tag) { tag = tag };
        obj.AddComponent<SpriteRenderer>();
        obj.AddComponent<Collider2D>();
        var made = obj.GetComponent<T>() ?? obj.AddComponent<T>();
        foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.GetValue(made) == null))
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(made, Make<SpriteRenderer>().gameObject);
            }
            else if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(made, new AudioClip());
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType) && !typeof(MonoBehaviour).IsAssignableFrom(field.FieldType))
            {
                var make = typeof(GameTest).GetMethod(nameof(Make), BindingFlags.NonPublic | BindingFlags.Static);
                field.SetValue(made, make.MakeGenericMethod(field.FieldType).Invoke(null, new object[] { "Untagged" }));
            }
        }
        return made;
    }
}
