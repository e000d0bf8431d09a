// Test helpers. Each test body runs in a fresh load of the game's assemblies, since the game keeps
// much static state, and against its own PlayerPrefs file; it drives the game through the host.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Fresh
{
    static readonly string[] Own = { "Tests", "Game", "Stubs", "Host" };

    class Context : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name) =>
            Own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
    }

    /// <summary>Runs the body in new copies of the game's assemblies; it may capture plain values only.</summary>
    public static void Run(Action body)
    {
        Assembly tests = new Context().LoadFromAssemblyPath(typeof(Fresh).Assembly.Location);
        MethodBase method = tests.ManifestModule.ResolveMethod(body.Method.MetadataToken);
        object target = method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType, true);
        foreach (FieldInfo field in body.Target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            method.DeclaringType.GetField(field.Name).SetValue(target, field.GetValue(body.Target));
        }
        try { method.Invoke(target, null); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
    }
}

/// <summary>The game started through the host, with its log captured.</summary>
public class Game
{
    public readonly StringWriter Log = new StringWriter();

    /// <summary>Starts with these saved values (KEY=value lines) in a new PlayerPrefs file; null keeps the last file.</summary>
    public Game(int seed = 1, string saved = "")
    {
        if (saved != null)
        {
            string path = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
            File.WriteAllText(path, saved.Replace(' ', '\n'));
            System.Environment.SetEnvironmentVariable("PLAYERPREFS", path);
        }
        Console.SetOut(Log);
        UnityEngine.Random.InitState(seed);
        Host.Load();
        Wait(0.5f);
    }

    public void Wait(float seconds) { Host.Wait(seconds); }

    public void Tap(string name) { Assert.Null(Host.Tap(name)); }

    /// <summary>Play, then the tap on the screen that closes the tutorial and starts the game.</summary>
    public void Start()
    {
        Tap("Play");
        Wait(1);
        Tap("Background");
    }

    /// <summary>A game that ends at once: the player falls to the floor and the menu comes back.</summary>
    public void PlayAndFall()
    {
        Start();
        Assert.True(Until(() => GameController.State == GameController.EState.Menu, 5));
    }

    public static Player Player => MonoSingleton<Player>.Instance;
    public static Element[] Rings => PoolCollection.GetPool(LevelGenerator.EElementType.Ring).Elements.ToArray();
    public static int Score => MonoSingleton<GUIController>.Instance.Score;

    public static T Field<T>(object target, string name)
    {
        for (Type t = target.GetType(); ; t = t.BaseType)
        {
            FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (field != null) return (T)field.GetValue(target);
        }
    }

    public static AudioSource Music => Field<AudioSource>(MonoSingleton<SoundController>.Instance, "_musicSource");
    public static AudioSource Sound(SoundController.ESound sound) => Field<AudioSource[]>(MonoSingleton<SoundController>.Instance, "_audioSources")[(int)sound];

    public static T Child<T>(Component parent, string name) => parent.transform.Cast<Transform>().First(t => t.name == name).GetComponent<T>();

    static bool DoorClosed(Element ring) => Child<Collider2D>(ring, "Door").enabled;

    /// <summary>Runs the game frame by frame until done holds or the time runs out; false if it did not.</summary>
    public bool Until(Func<bool> done, float seconds)
    {
        for (int frame = 0; frame < seconds * 60 && !done(); frame++) Engine.Frame();
        return done();
    }

    /// <summary>
    /// Plays as a player would, tapping the screen so the player falls through each ring (or, with
    /// upward, jumps up through it) until done holds or the time runs out; false if it did not.
    /// </summary>
    public bool Fly(Func<bool> done, float seconds, bool upward = false, Func<Vector2?> aim = null)
    {
        Rigidbody2D body = Player.CachedRigidbody2d;
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            if (done()) return true;
            Element ring = Rings.Where(r => r.CachedTransform.position.x > body.position.x - 1.3f && DoorClosed(r)).OrderBy(r => r.CachedTransform.position.x).FirstOrDefault();
            Vector2? aimed = ring == null ? null : aim?.Invoke();
            bool tap = ring != null && GameController.State == GameController.EState.Gameplay &&
                Decide(body, aimed?.x < ring.CachedTransform.position.x ? aimed.Value : ring.CachedTransform.position, upward);
            if (tap)
            {
                Tap("Background");
            }
            else Host.Wait(Engine.FrameTime);
        }
        return done();
    }

    static bool Decide(Rigidbody2D body, Vector2 target, bool upward)
    {
        float g = -Physics2D.gravity.y * body.gravityScale, v0 = Player.JumpForce / body.mass * Engine.FixedStep;
        Vector2 p = body.position;
        float time = (target.x - p.x) / -GameController.GameplayVelocity;
        float rise = target.y - p.y, disc = v0 * v0 - 2 * g * rise;
        float cross = disc < 0 ? float.MaxValue : (v0 + (upward ? -1 : 1) * MathF.Sqrt(disc)) / g;
        if (cross >= time && cross < time + 0.1f && time < 2 && p.y + v0 * v0 / (2 * g) < 6.3f) return true;
        float floor = upward ? target.y - 3.4f : target.y + 0.8f;
        return body.velocity.y < 0 && (p.y < floor && (disc < 0 || time > cross + 0.05f) || p.y < -5);
    }
}
