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
    static readonly FieldInfo[] statics = typeof(GameManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).ToArray();
    static readonly object[] atLaunch = statics.Select(f => f.GetValue(null)).ToArray();

    protected GameTest()
    {
        Host.Reset();
        for (int i = 0; i < statics.Length; i++)
        {
            statics[i].SetValue(null, atLaunch[i]);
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

    /// <summary>
    /// A player as a stage holds it, standing on the floor: its body feels no gravity until a test
    /// gives it some.
    /// </summary>
    protected static PlayerController Player()
    {
        var player = Make<PlayerController>("Player");
        player.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.smallstar = Make<StarMovement>().gameObject;
        return player;
    }

    /// <summary>
    /// Steps frames until the condition holds, for at most a minute of play.
    /// </summary>
    protected static void StepUntil(Func<bool> condition)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < 3600, "still waiting after a minute of play");
            Host.Step();
        }
    }
}
