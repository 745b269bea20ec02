// Plays Unity's part for the scripts in src/, and no more: builds the scene, calls Awake and
// Start, runs frames, and taps the buttons named on the command line, one start of the game a run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public readonly Sound sound = new Sound
    {
        audioSource = new AudioSource(),
        buttonClips = new[] { new AudioClip { name = "button" } },
    };

    public readonly RateUsController rateUs = new RateUsController
    {
        btnYes = new Button(),
        btnLater = new Button(),
        btnNever = new Button(),
        btnMoreApps = new Button(),
        btnFacebook = new Button(),
        btnInstagram = new Button(),
        popupCanvasGroup = new CanvasGroup(),
    };

    public readonly ButtonRate buttonRate = new ButtonRate();

    // The popup's buttons are tapped through their onClick; ButtonRate's methods are called as the
    // Inspector wires them to buttons.
    public readonly Dictionary<string, Action> taps;

    public Scene()
    {
        taps = new Dictionary<string, Action>
        {
            ["yes"] = rateUs.btnYes.onClick.Invoke,
            ["later"] = rateUs.btnLater.onClick.Invoke,
            ["never"] = rateUs.btnNever.onClick.Invoke,
            ["moreapps"] = rateUs.btnMoreApps.onClick.Invoke,
            ["facebook"] = rateUs.btnFacebook.onClick.Invoke,
            ["instagram"] = rateUs.btnInstagram.onClick.Invoke,
            ["rate"] = buttonRate.OnClickRate,
            ["like"] = buttonRate.OnClicLike,
            ["policy"] = buttonRate.OnClicPolicy,
        };
    }

    public void Start()
    {
        sound.SendMessage("Awake");
        rateUs.SendMessage("Awake");
        rateUs.SendMessage("Start");
    }

    // Frames of a fixed time until no coroutine is running, so a fade ends.
    public static void RunFrames()
    {
        while (MonoBehaviour.RunFrame(0.1f)) { }
    }

    public string PopupState()
    {
        CanvasGroup popup = rateUs.popupCanvasGroup;
        return "popup " + (popup.gameObject.activeSelf ? "shown" : "hidden") + ", alpha " + popup.alpha;
    }

    static void Main(string[] args)
    {
        Scene scene = new Scene();
        scene.Start();
        RunFrames();
        Console.WriteLine(scene.PopupState());
        foreach (string name in args)
        {
            if (!scene.taps.TryGetValue(name, out Action tap))
            {
                Console.WriteLine("No button '" + name + "'; the buttons are: " + string.Join(", ", scene.taps.Keys));
                continue;
            }
            tap();
            RunFrames();
            Console.WriteLine(scene.PopupState());
        }
    }
}
