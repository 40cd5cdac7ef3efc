/*
 * Builds a test scene from plain objects and sends Awake and Start to all of them. It then turns
 * each argument into one half-second frame with a single touch, after setting the launcher's
 * misilType, and prints the four count labels. Later it prints each level button's interactable
 * flag, draws the gizmos, toggles the ad flag and sends each launched missile a trigger with the
 * "vacio" collider. Scene must run before Send, because Send walks GameObject.all, which Scene
 * clears and refills.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The start: does the engine's part and no more. It builds the scene in code, sends the engine's
// messages, turns each argument "x,y[,t]" (screen pixels, t the misilType) into a touch, and prints
// what each job did.
public static class Program
{
    public static void Main(string[] args)
    {
        var game = Scene();
        Send("Awake");
        Send("Start");
        var launcher = game.GetComponent<LaunchMisil>();
        foreach (var arg in args)
        {
            var numbers = arg.Split(',');
            // A missing third part resets the type to 0, so one argument's type never carries over
            // to the next; a non-number throws FormatException.
            launcher.misilType = numbers.Length > 2 ? int.Parse(numbers[2]) : 0;
            Frame(new Vector2(float.Parse(numbers[0]), float.Parse(numbers[1])), 0.5f);
            // Every label starts at "2" (see Scene), so a printed value below 2 shows a launch of
            // that type.
            var counts = Array.ConvertAll(game.GetComponent<UiController>().cantidadMisiles, c => c.GetComponent<Text>().text);
            Console.WriteLine("Tap {0}: counts {1}", arg, string.Join(" ", counts));
        }
        for (var level = 1; level <= 3; level++)
        {
            // Find gives the first active object with that name; with nivel 2, the tests expect
            // Level1 and Level2 to print false.
            Console.WriteLine("Level {0} interactable: {1}", level, GameObject.Find("Level" + level).GetComponent<Button>().interactable);
        }
        game.SendMessage("OnDrawGizmosSelected");
        var ads = game.GetComponent<LoadedAdController>();
        // The flag is read between the calls because goFalse overwrites the same field.
        ads.goTrue();
        var loaded = ads.adLoadedMisil;
        ads.goFalse();
        Console.WriteLine("adLoadedMisil after goTrue: {0}, after goFalse: {1}", loaded, ads.adLoadedMisil);
        var holder = GameObject.Find("MisilHolder").transform;
        var vacio = GameObject.Find("vacio").GetComponent<Collider2D>();
        // The holder's children are the missiles launched by the taps, in launch order.
        for (var i = 0; i < holder.childCount; i++)
        {
            var missile = holder.GetChild(i).gameObject;
            // SendMessage passes vacio as the argument only when the method takes a parameter.
            missile.SendMessage("OnTriggerEnter2D", vacio);
            var misil = missile.GetComponent<Misil>();
            Console.WriteLine("{0} at {1}, in the void: dentroD {2}, dentro {3}", missile.name, missile.transform.position, misil.dentroD, misil.dentro);
        }
        // Only Tests can set payInTests, so the store declines this purchase and the test of the
        // same call expects Ads to stay 0.
        IAPManager.Instance.BuyNoAds();
        Console.WriteLine("Ads pref: " + PlayerPrefs.GetInt("Ads"));
    }

    // Builds the one scene and returns the object that carries the game's components.
    public static GameObject Scene()
    {
        // Each test's constructor calls this again; clearing stops older objects from being found
        // or sent messages.
        GameObject.all.Clear();
        // A screen 1920 pixels high with orthographic size 5 gives 10/1920 world units per pixel,
        // centred on the origin.
        Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
        Camera.main.pixelWidth = 1080;
        Camera.main.pixelHeight = 1920;
        Camera.main.orthographicSize = 5;
        new GameObject("nucleo");
        new GameObject("MisilHolder");
        // A nivel of 2 is what the tests use to expect levels 1 and 2 locked and level 3 open.
        new GameObject("PlayerData").AddComponent<PlayerData>().nivel = 2;
        var game = new GameObject("Game");
        var ui = game.AddComponent<UiController>();
        game.AddComponent<IAPManager>();
        var launcher = game.AddComponent<LaunchMisil>();
        game.AddComponent<LoadedAdController>();
        ui.NoAds = new GameObject("NoAds");
        ui.botones = new GameObject("botones");
        // There are four missile types; misilType indexes both arrays.
        ui.cantidadMisiles = new GameObject[4];
        launcher.misil = new GameObject[4];
        launcher.minDistance = 2;
        for (var i = 0; i < 4; i++)
        {
            ui.cantidadMisiles[i] = new GameObject("cantidad" + i);
            ui.cantidadMisiles[i].AddComponent<Text>().text = "2";
            launcher.misil[i] = new GameObject("misil" + i);
            // Only misil0's Misil is disabled, so it is the only one the void test expects to be
            // marked.
            launcher.misil[i].AddComponent<Misil>().enabled = i != 0;
            launcher.misil[i].AddComponent<MiniMisil>();
        }
        for (var level = 1; level <= 3; level++)
        {
            var button = new GameObject("Level" + level);
            button.AddComponent<Button>();
            button.AddComponent<IsLevelEnabled>();
            var label = new GameObject("Label" + level);
            label.AddComponent<Text>().text = level.ToString();
            label.transform.parent = button.transform;
        }
        // The initializer sets the tag before the collider is added, so the collider reports
        // "vacio".
        new GameObject("vacio") { tag = "vacio" }.AddComponent<Collider2D>();
        return game;
    }

    // Sends the message to every object, as the engine does.
    public static void Send(string message)
    {
        // ToArray takes a snapshot, so clones made while the message is handled are left out of
        // the loop and get no message this time.
        foreach (var o in GameObject.all.ToArray())
        {
            o.SendMessage(message);
        }
    }

    // Runs one frame of deltaTime seconds with one touch Began at the tap.
    public static void Frame(Vector2 tap, float deltaTime)
    {
        Time.deltaTime = deltaTime;
        // Clearing drops the previous frame's touch, so each frame has exactly one touch.
        Input.touches.Clear();
        Input.touches.Add(new Touch { phase = TouchPhase.Began, position = tap });
        Send("Update");
    }
}
