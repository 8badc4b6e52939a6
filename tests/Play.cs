// One launch of the game for a test: fresh statics, its own prefs file, the scene of example/, and
// what it printed. Disposing it fails the test if a script threw.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    static readonly string[] digits = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    public GameScene Scene;

    /// <summary>A launch with these saved prefs ("Key=value" lines), or none.</summary>
    public Play(params string[] savedPrefs)
    {
        File.WriteAllLines(PrefsFile, savedPrefs);
        Environment.SetEnvironmentVariable("PLAYER_PREFS", PrefsFile);
        Console.SetOut(output);
        Launch();
    }

    /// <summary>Starts the game again on the same prefs, as a new process would.</summary>
    public void Launch()
    {
        Assert.True(Engine.Errors == 0, "a script threw:\n" + output);
        foreach (var type in typeof(BallMovement).Assembly.GetTypes().Where(t => !t.IsNested && t.Namespace == null))
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
            type.TypeInitializer?.Invoke(null, null);
        }
        UnityEngine.Random.InitState(1);
        Scene = GameScene.Load();
    }

    public void Do(params string[] commands)
    {
        foreach (var command in commands) Scene.Run(command);
    }

    /// <summary>What the game printed so far; taking it starts a new record.</summary>
    public string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public string Show()
    {
        Printed();
        Do("show");
        return Printed();
    }

    public int Pref(string key) =>
        File.ReadAllLines(PrefsFile).Where(l => l.StartsWith(key + "=")).Select(l => int.Parse(l.Substring(key.Length + 1))).DefaultIfEmpty(-1).First();

    public string Text(string name) => Scene.Get<UnityEngine.UI.Text>(name).text;

    public string Sprite(string name) => Scene.Get<SpriteRenderer>(name).sprite?.name;

    public bool Active(string name) => Scene[name].activeInHierarchy;

    public Vector2 At(string name) => Scene[name].transform.position;

    /// <summary>The scoreboard's digits from left to right, as "1 2".</summary>
    public string Score() => string.Join(" ", new[] { "thousands1000", "hundreds100", "tens10Thousands100", "ones1Hundreds10", "tens1Thousands10", "hundreds1", "thousands1" }
        .Select(Sprite).Where(s => s != "empty" && s != null).Select(s => Array.IndexOf(digits, s)));

    /// <summary>Level 1 to the moment passing opens: the drop has landed.</summary>
    public void StartLevel(string button, bool firstGame = false)
    {
        Do("wait 2", "click " + button, firstGame ? "wait 14.5" : "wait 5");
    }

    /// <summary>Taps the player the way a careful user would: the one whose pass line stays farthest from both
    /// defenders, or one whose line crosses the given point while that is safe enough.</summary>
    public void Pass(Vector2? over = null)
    {
        Vector2 ball = At("ball");
        var defenders = new[] { GameObject.FindGameObjectWithTag("DefenderOne"), GameObject.FindGameObjectWithTag("DefenderTwo") }
            .Select(d => (Vector2)d.transform.position).ToArray();
        var targets = Enumerable.Range(1, 8).Select(i => At("position" + i))
            .Where(p => Vector2.Distance(p, ball) > 0.5f)
            .OrderByDescending(p => defenders.Min(d => Apart(d, ball, p))).ToList();
        var target = targets.Where(p => over != null && Apart(over.Value, ball, p) < 0.3f && defenders.Min(d => Apart(d, ball, p)) > 0.8f)
            .DefaultIfEmpty(targets[0]).First();
        PassTo(target.x, target.y);
    }

    /// <summary>Taps a player and waits for the ball to land there.</summary>
    public void PassTo(float x, float y)
    {
        Do(FormattableString.Invariant($"tap {x} {y}"));
        for (int frame = 0; frame < 120 && Vector2.Distance(At("ball"), new Vector2(x, y)) > 0.2f; frame++) Engine.Frame();
        Engine.Frame();
    }

    static float Apart(Vector2 point, Vector2 from, Vector2 to)
    {
        Vector2 line = to - from;
        float t = Math.Clamp(((point.x - from.x) * line.x + (point.y - from.y) * line.y) / line.sqrMagnitude, 0, 1);
        return Vector2.Distance(point, new Vector2(from.x + line.x * t, from.y + line.y * t));
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PrefsFile);
        Assert.True(Engine.Errors == 0, "a script threw:\n" + output);
    }
}
