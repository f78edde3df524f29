using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the scripts as the example does: one of its scenes, frames stepped through the host, keys
/// pressed for a frame each.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest() => Host.Clear();

    protected static T Load<T>(string scene) where T : MonoBehaviour
    {
        Scenes.Build(scene);
        return Scenes.Scripts.OfType<T>().First();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Step(1f / 60);
    }

    protected static void Press(KeyCode key)
    {
        Host.Press(key);
        Frames(1);
    }

    protected static Vector3 PlayerAt => Scenes.Player.transform.position;

    protected static IEnumerable<GameObject> Markers() =>
        Host.Objects.Where(g => g.activeSelf && g.GetComponent<destroyMe>() != null);

    /// <summary>A rate shown in a unit, in μGy/h.</summary>
    protected static float Micro(float value, string unit) => value * (unit == "Gy/h" ? 1e6f : unit == "mGy/h" ? 1e3f : 1);

    protected static float Micro(string text) => Micro(float.Parse(text.Split(' ')[0]), text.Split(' ')[1]);

    protected static void AssertClose(float expected, float actual) => Assert.InRange(actual, expected * 0.998f, expected * 1.002f);

    protected static void AssertNear(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"{actual} is not {expected}");
}
