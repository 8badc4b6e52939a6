// One launch of the game for a test: fresh statics, its own prefs file, the scene of example/, and
// what it printed. Disposing it fails the test if a script threw.
using System;
using System.Collections.Generic;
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
        Engine.Reset();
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
        Boards.Clear();
        BallMovement.AddScore += () => Boards.Add(Score());
    }

    /// <summary>What the scoreboard showed each time the game scored, since the launch.</summary>
    public readonly List<string> Boards = new List<string>();

    /// <summary>Passes until the game has scored that many times (bonuses count) or the ball is lost; takes the
    /// power-up on the way.</summary>
    public void PassUntil(int scored)
    {
        while (Boards.Count < scored && !Active("explosion")) Pass(Active("powerUpSprite") ? At("powerUpSprite") : null);
        Assert.True(Boards.Count >= scored, "the ball was lost after scoring " + Boards.Count + " times");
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

    /// <summary>Taps the player the way a careful user would: the one the defenders, chasing as fast as they can
    /// get, come least near during the flight; or one whose line crosses the given point while that is safe.</summary>
    public void Pass(Vector2? over = null)
    {
        Vector2 ball = At("ball");
        var defenders = new[] { GameObject.FindGameObjectWithTag("DefenderOne"), GameObject.FindGameObjectWithTag("DefenderTwo") }
            .Select(d => (Vector2)d.transform.position).ToArray();
        var targets = Enumerable.Range(1, 8).Select(i => At("position" + i)).Where(p => Vector2.Distance(p, ball) > 0.5f && Math.Abs(p.x) < 4)
            .Select(p => Foresee(ball, p, defenders)).OrderByDescending(t => t.Margin > 0.5f).ThenBy(t => t.Split).ThenByDescending(t => t.Margin).ToList();
        var target = targets.Where(t => over != null && Apart(over.Value, ball, t.At) < 0.3f && t.Margin > 0.7f).DefaultIfEmpty(targets[0]).First();
        PassTo(target.At.x, target.At.y);
    }

    /// <summary>How near the defenders, chasing as fast as they get, come to the ball on a pass to the target,
    /// and whether it passes between them (facing it from 120 degrees apart or more).</summary>
    static (Vector2 At, float Margin, bool Split) Foresee(Vector2 ball, Vector2 target, Vector2[] defenders)
    {
        const float rate = 4f / 60;
        var byDistance = defenders.OrderBy(d => (target - d).sqrMagnitude).ToArray();
        Vector2 chaser = byDistance[0], other = byDistance[1];
        float margin = float.MaxValue;
        bool split = false;
        for (int frame = 0; frame < 60; frame++)
        {
            bool landed = Vector2.Distance(ball, target) <= 0.2f;
            if (!landed) ball = Vector2.Lerp(ball, target, 7.5f / 60);
            chaser = Vector2.Lerp(chaser, Vector2.Distance(chaser, ball) > 1 ? target : ball, rate);
            if ((target - other).sqrMagnitude < 8) other = Vector2.Lerp(other, ball, rate);
            margin = Math.Min(margin, Math.Min(Vector2.Distance(ball, chaser), Vector2.Distance(ball, other)));
            Vector2 a = chaser - ball, b = other - ball;
            split |= (a.x * b.x + a.y * b.y) / Math.Sqrt(a.sqrMagnitude * b.sqrMagnitude) < -0.5;
            if (landed) break;
        }
        return (target, margin, split);
    }

    /// <summary>The typed command that taps the screen there.</summary>
    public static string Tap(Vector2 at) => FormattableString.Invariant($"tap {at.x} {at.y}");

    /// <summary>Taps a player and waits for the ball to land there.</summary>
    public void PassTo(float x, float y)
    {
        Do(Tap(new Vector2(x, y)));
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
