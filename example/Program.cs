// Does the engine's part: builds the scene that the editor would hold, runs frames and hands in keys,
// the Horizontal axis, collisions and button clicks, one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed at start, for an unknown command, and when a number or key name fails to parse.
    /// </summary>
    const string Usage = "commands: wait S | key K | hold K | release K | axis V | hit NAME | leave NAME | click METHOD";

    /// <summary>
    /// Runs one command per input line until standard input ends, printing the state after each,
    /// even a failed one.
    /// </summary>
    public static void Main()
    {
        // Must precede Engine.Load, which clears the objects and calls the builder registered for
        // that index.
        Engine.scenes[0] = Scene;
        Engine.Load(0);
        Console.WriteLine(Usage);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { Run(line.Trim()); }
            catch (Exception e) when (e is FormatException or ArgumentException) { Console.WriteLine(Usage); }
            Print();
        }
    }

    /// <summary>
    /// Each GameObject adds itself to Engine.objects when made, so these names are how Run, Print
    /// and the tests find objects.
    /// </summary>
    public static void Scene()
    {
        var camera = Make("Main Camera", 0, 1, -10).AddComponent<CamShake>();
        camera.DefaultPos = Make("KameraYeri", 0, 1, -10).transform;
        Make("GameManager").AddComponent<GameManager>().Süre = Label("Süre");

        var top = Make("Top", 0, 1);
        top.AddComponent<Rigidbody>();
        top.AddComponent<Animator>();
        top.AddComponent<AudioSource>();
        top.AddComponent<Renderer>();
        top.AddComponent<Hareket>();
        var jump = top.AddComponent<Jump>();
        jump.cameraShake = camera;
        jump.beyaz = new Material { name = "beyaz" };
        jump.siyah = new Material { name = "siyah" };
        jump.jumpSound = new AudioClip { name = "jumpSound" };
        jump.hedefKonum1 = Make("HedefKonum1", 0, -5).transform;
        jump.hedefKonum2 = Make("HedefKonum2", 0, 0.5f).transform;
        jump.particleObje = Make("Particle", 0, -5);
        jump.Siyah = Make("Siyah");
        jump.OyunEkrani = Make("OyunEkrani");
        jump.KaybetmeEkrani = Make("KaybetmeEkrani");
        jump.KaybetmeEkrani.SetActive(false);
        jump.Pause = Make("Pause");
        jump.Play = Make("Play");
        jump.textSayisi = Label("textSayisi");
        jump.basilansayi = Label("basilansayi");

        var spawner = Make("Spawner").AddComponent<Spawner>();
        spawner.blackObjectPrefab = Platform("SiyahPlatform", "Siyah");
        spawner.whiteObjectPrefab = Platform("BeyazPlatform", "Beyaz");
        spawner.spawnPointLeft = Make("SolNokta", -2).transform;
        spawner.spawnPointRight = Make("SagNokta", 2).transform;

        Make("Zemin").tag = "Zemin";
        Make("Kaybetme", 0, -10).tag = "Kaybetme";
        var tilted = Make("Egik", 5);
        tilted.transform.rotation = Quaternion.Euler(30, 0, 0);
        tilted.AddComponent<Koddeneme>();
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static Text Label(string name) => Make(name).AddComponent<Text>();

    static GameObject Platform(string name, string layer)
    {
        var prefab = Make(name);
        prefab.tag = "Zemin";
        prefab.layer = LayerMask.NameToLayer(layer);
        prefab.AddComponent<PlatfomHareket>();
        // Once out of Engine.objects the prefab gets no Start or Update and is not found by name;
        // only its (Clone) copies live in the scene.
        Engine.objects.Remove(prefab);
        return prefab;
    }

    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    public static void Run(string command)
    {
        // Splits at the first space only, so the argument may hold spaces.
        var words = command.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        var top = Find("Top");
        switch (words[0])
        {
            case "wait":
                // Rounds to 1/60 s frames: wait 2.1 runs 126, and 1/120 or less runs none. Frame
                // scales each one by Time.timeScale, so at 0.5 game time moves half as far.
                for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60); i > 0; i--) Engine.Frame(1 / 60f);
                break;
            case "key" or "hold":
                var key = Enum.Parse<KeyCode>(arg);
                Input.held.Add(key);
                Input.pressed.Add(key);
                // A hold runs no frame and keeps the key held, so GetKeyDown stays true until the
                // next frame ends; a key press runs one frame, then releases the key.
                if (words[0] == "hold") break;
                Engine.Frame(1 / 60f);
                Input.held.Remove(key);
                break;
            case "release":
                Input.held.Remove(Enum.Parse<KeyCode>(arg));
                break;
            case "axis":
                Input.axes["Horizontal"] = float.Parse(arg, CultureInfo.InvariantCulture);
                break;
            // The guard covers both words: an unknown name falls to default.
            case "hit" or "leave" when Find(arg) is GameObject other:
                top.SendMessage(words[0] == "hit" ? "OnCollisionEnter" : "OnCollisionExit", new Collision { gameObject = other });
                break;
            case "click":
                // Calls the method, without argument, on each of Top's components that declares
                // it; the frame after it lets a scene load asked for there happen, since Frame
                // loads at its end.
                top.SendMessage(arg);
                Engine.Frame(1 / 60f);
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    static void Print()
    {
        string Text(string name) => Find(name).GetComponent<Text>().text;
        string On(string name) => name + (Find(name).activeSelf ? " on" : " off");
        var top = Find("Top");
        Console.WriteLine($"Süre: {Text("Süre")} | textSayisi: {Text("textSayisi")} | basilansayi: {Text("basilansayi")}");
        Console.WriteLine($"timeScale {Time.timeScale} | {On("OyunEkrani")} | {On("KaybetmeEkrani")} | {On("Pause")} | {On("Siyah")}");
        // material stays null until a component assigns one.
        Console.WriteLine($"Top {top.transform.position} velocity {top.GetComponent<Rigidbody>().velocity} material " +
            $"{top.GetComponent<Renderer>().material?.name} Bounce {top.GetComponent<Animator>().GetBool("Bounce")}");
        // Prints the camera, the particle object and each spawned clone.
        foreach (var o in Engine.objects.Where(o => o.name is "Main Camera" or "Particle" || o.name.EndsWith("(Clone)")))
            Console.WriteLine($"{o.name} {o.transform.position}");
        Console.WriteLine($"Egik rotation {Find("Egik").transform.rotation}");
    }
}
