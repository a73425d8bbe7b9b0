/*
 * Drives the example's scene through Program.Run commands and checks the state it leaves, read
 * back by object name, from the captured console and from the static Time and Input. xUnit builds
 * a new instance per test, so the constructor resets the static state and reloads scene 0 before
 * each test. Because that state is shared, parallel runs are switched off. Where random draws
 * decide an outcome, a test waits until the draw it needs comes up.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, then the rules they rest on; each runs the example's scene and commands.
public class JobTests
{
    /// <summary>
    /// log receives standard output, where sounds and Debug.Log lines go; errors receives
    /// Debug.LogError output.
    /// </summary>
    readonly StringWriter log = new StringWriter(), errors = new StringWriter();

    public JobTests()
    {
        Console.SetOut(log);
        Console.SetError(errors);
        // Engine.Load touches neither timeScale nor held keys, so without these resets a paused or
        // slowed previous test would leak into the next.
        Time.timeScale = 1;
        Input.held.Clear();
        Engine.scenes[0] = Program.Scene;
        Engine.Load(0);
    }

    static void Run(params string[] commands) { foreach (var c in commands) Program.Run(c); }
    static GameObject Find(string name) => Program.Find(name);
    static string Label(string name) => Find(name).GetComponent<Text>().text;
    static Vector3 Position(string name) => Find(name).transform.position;
    /// <summary>
    /// A loss shows all three at once: time stopped, loss screen on, game screen off.
    /// </summary>
    static bool Lost => Time.timeScale == 0 && Find("KaybetmeEkrani").activeSelf && !Find("OyunEkrani").activeSelf;

    // Waits for platforms, then draws anew until the target is the one wanted.
    static void Target(string colour)
    {
        // 2.1 s is 126 frames, enough for the first platforms, as Spawn checks; each further ten
        // seconds brings one more draw, as TargetColour shows.
        Run("wait 2.1");
        while (Label("textSayisi") != colour) Run("wait 10");
    }

    [Fact]
    public void Bounce()
    {
        // The short wait lets every Start run before the collision is sent.
        Run("wait 0.1", "hit Zemin");
        var top = Find("Top");
        Assert.Equal(new Vector3(0, 10, 0), top.GetComponent<Rigidbody>().velocity);
        Assert.Single(log.ToString().Split('\n'), l => l == "sound: jumpSound");
        Assert.True(top.GetComponent<Animator>().GetBool("Bounce"));
        Assert.Equal(Position("HedefKonum2"), Position("Particle"));
        Assert.NotEqual(Position("KameraYeri"), Position("Main Camera"));
        Assert.Equal(1, top.GetComponent<Jump>().basmaSayisi);
        // The particle stays at HedefKonum2 for 0.15 s after leaving and is back at HedefKonum1 by
        // 0.25 s, as the camera is at KameraYeri.
        Run("leave Zemin", "wait 0.15");
        Assert.False(top.GetComponent<Animator>().GetBool("Bounce"));
        Assert.Equal(Position("HedefKonum2"), Position("Particle"));
        Run("wait 0.1");
        Assert.Equal(Position("HedefKonum1"), Position("Particle"));
        Assert.Equal(Position("KameraYeri"), Position("Main Camera"));
    }

    [Fact]
    public void TargetColour()
    {
        Run("wait 0.1", "hit Zemin");
        for (int draws = 1; draws <= 2; draws++)
        {
            // Draws are the log lines reading 1 or 2: a 2 means a black target with the Siyah
            // object shown, a 1 a white one.
            var drawn = log.ToString().Split('\n').Where(l => l is "1" or "2").ToArray();
            Assert.Equal(draws, drawn.Length);
            Assert.Equal(drawn[^1] == "2" ? "SİYAH" : "BEYAZ", Label("textSayisi"));
            Assert.Equal(drawn[^1] == "2", Find("Siyah").activeSelf);
            Assert.Equal(draws == 1 ? "0" : "1", Label("basilansayi"));
            Run("wait 10");
        }
    }

    [Fact]
    public void ColourContactAndLoss()
    {
        Target("SİYAH");
        Run("hit SiyahPlatform(Clone)");
        Assert.Equal("siyah", Find("Top").GetComponent<Renderer>().material.name);
        Assert.False(Lost);
        Run("hit Kaybetme");
        Assert.True(Lost);
    }

    /// <summary>
    /// Each row pairs a target colour with a platform of the other colour and the material that
    /// contact gives the ball.
    /// </summary>
    [Theory]
    [InlineData("BEYAZ", "SiyahPlatform(Clone)", "siyah")]
    [InlineData("SİYAH", "BeyazPlatform(Clone)", "beyaz")]
    public void TouchingTheOtherColourLoses(string target, string platform, string material)
    {
        Target(target);
        Run("hit " + platform);
        Assert.Equal(material, Find("Top").GetComponent<Renderer>().material.name);
        Assert.True(Lost);
    }

    [Fact]
    public void Pause()
    {
        Run("wait 0.1", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find("Pause").activeSelf);
        Run("hold KeypadEnter", "wait 0.1", "release KeypadEnter", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Run("key Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find("Pause").activeSelf);
    }

    [Fact]
    public void SlowMotion()
    {
        Run("wait 0.1", "hold KeypadEnter", "wait 0.1");
        Assert.Equal(0.5f, Time.timeScale);
        Run("release KeypadEnter", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NoPauseOrSlowMotionAfterLoss()
    {
        // The loss comes while KeypadEnter is held, and neither key undoes it afterwards.
        Run("wait 0.1", "hold KeypadEnter", "wait 0.1", "hit Kaybetme", "release KeypadEnter", "wait 0.1");
        Assert.True(Lost);
        Run("key Escape");
        Assert.True(Lost);
        Run("hold KeypadEnter", "wait 0.1");
        Assert.True(Lost);
    }

    [Fact]
    public void Restart()
    {
        Run("wait 0.1", "hit Zemin", "hit Kaybetme");
        var top = Find("Top");
        // click runs a frame after the call, so the reload is already done here and Top is a new
        // object.
        Run("click yenidenYukle");
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(top, Find("Top"));
        Assert.Equal(0, Find("Top").GetComponent<Jump>().basmaSayisi);
        Assert.False(Lost);
        Run("wait 0.1");
        Assert.Equal("Yenilenmeye Kalan Süre: 10", Label("Süre"));
    }

    [Fact]
    public void Move()
    {
        Run("axis 1", "wait 1");
        // One second at axis 1 moves Top 5 units; with KeypadEnter held timeScale is 0.5, so the
        // next second adds 2.5, giving 7.5.
        Assert.Equal(5, Position("Top").x, 3);
        Run("hold KeypadEnter", "wait 1");
        Assert.Equal(7.5, Position("Top").x, 1);
    }

    [Fact]
    public void Countdown()
    {
        // Starting half a second in puts each check between countdown steps: 10 at 0.5 s, 1 at 9.5
        // s, then an empty label before the count restarts at 10.
        Run("wait 0.5");
        for (int n = 10; n >= 1; n--, Run("wait 1")) Assert.Equal("Yenilenmeye Kalan Süre: " + n, Label("Süre"));
        Assert.Equal("", Label("Süre"));
        Run("wait 1");
        Assert.Equal("Yenilenmeye Kalan Süre: 10", Label("Süre"));
    }

    [Fact]
    public void Spawn()
    {
        Run("wait 2.1");
        var black = Engine.objects.Single(o => o.name == "SiyahPlatform(Clone)");
        var white = Engine.objects.Single(o => o.name == "BeyazPlatform(Clone)");
        Assert.Equal(0, black.transform.position.x + white.transform.position.x);
        Assert.Equal(2, Math.Abs(black.transform.position.x));
        Assert.Equal(2, Engine.objects.Count(o => o.name.EndsWith("(Clone)")));
    }

    [Fact]
    public void MissingPrefabLogsAndSpawnsTheOther()
    {
        // Without the black prefab the error goes to standard error and only the white clone
        // appears.
        Find("Spawner").GetComponent<Spawner>().blackObjectPrefab = null;
        Run("wait 2.1");
        Assert.Equal("Spawn edilecek obje belirlenmemiş!\n", errors.ToString());
        Assert.Equal("BeyazPlatform(Clone)", Engine.objects.Single(o => o.name.EndsWith("(Clone)")).name);
    }

    [Fact]
    public void PlatformTravel()
    {
        Run("wait 2.1");
        var platform = Find("SiyahPlatform(Clone)");
        float z = platform.transform.position.z;
        Run("wait 1");
        // A platform moves 5 units along z per second and is gone from Engine.objects within three
        // seconds of the first check.
        Assert.Equal(z + 5, platform.transform.position.z, 3);
        Run("wait 2");
        Assert.DoesNotContain(platform, Engine.objects);
    }

    [Fact]
    public void Tilt()
    {
        Run("wait 0.1");
        Assert.Equal("(0.00, 0.00, 0.38, 0.92)", Find("Egik").transform.rotation.ToString());
    }
}
