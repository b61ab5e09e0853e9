using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/*
 * The host's part: the game's scene (build index 0) made in code, every script joined as the game joins it
 * The street runs along +x, the corner turns to +z into purgatory
 */
public static class GameScene
{
    //Assets, made once; they outlive a scene reload
    public static readonly AudioMixer mixer = new AudioMixer("Master", "Music", "SFX");
    static readonly AudioMixerGroup musicGroup = new AudioMixerGroup { name = "Music" };
    static readonly AudioMixerGroup sfxGroup = new AudioMixerGroup { name = "SFX" };
    static readonly AudioClip dayMusic = new AudioClip { name = "DayMusic" };
    static readonly AudioClip nightMusic = new AudioClip { name = "NightMusic" };
    static readonly AudioClip carSound = new AudioClip { name = "CarSound" };
    static readonly List<Material> mannequinMaterials = new List<Material>
    {
        new Material { name = "Skin" }, new Material { name = "Clothes" }, new Material { name = "Dissolve" }
    };
    static readonly Material sphereMaterial = new Material { name = "SphereDissolve" };
    static readonly GameObject car = MakeCar();

    //Spirits Two to Nine talk about these mannequins, in this order
    static readonly MannequinInteract.ManName[] linked =
    {
        MannequinInteract.ManName.TruckAccident, MannequinInteract.ManName.LittleGirl, MannequinInteract.ManName.TeenageBoy,
        MannequinInteract.ManName.Elder, MannequinInteract.ManName.Criminal, MannequinInteract.ManName.Homeless,
        MannequinInteract.ManName.Mother, MannequinInteract.ManName.Sickness
    };
    static readonly string[] spiritNames = { "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };

    //Registers the scene and loads it
    public static void Load()
    {
        Host.scenes[0] = Build;
        Host.Load(0);
    }

    static GameObject MakeCar()
    {
        var go = new GameObject("Car");
        go.AddComponent<Rigidbody>();
        Box(go, 4, 1.5f, 2, true);
        go.AddComponent<CarTrigger>();
        return Host.Prefab(go);
    }

    static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static Button MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        var go = Make(name, 0, 0, 0, parent);
        go.AddComponent<Image>();
        Make(name + "Label", 0, 0, 0, go).AddComponent<Text>().text = name;
        var button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject MakeSlider(string name, GameObject parent, UnityAction adjust)
    {
        var slider = Make(name, 0, 0, 0, parent).AddComponent<Slider>();
        slider.minValue = -80;
        slider.maxValue = 0;
        slider.onValueChanged.AddListener(value => adjust());
        return slider.gameObject;
    }

    static GameObject Panel(string name, GameObject parent, Color color)
    {
        var go = Make(name, 0, 0, 0, parent);
        go.AddComponent<Image>().color = color;
        return go;
    }

    static SpiritInteract Spirit(string name, float x, float z, SpiritInteract.ManName key, GameObject textBox)
    {
        var go = Make(name, x, 1.5f, z);
        go.AddComponent<SpiritController>();
        Make("SpiritModel", 0, 0, 0, go).AddComponent<Animator>();
        Make("SpiritParticles", 0, 0, 0, go).AddComponent<ParticleSystem>();
        Box(go, 2, 3, 2, true);
        var talk = go.AddComponent<SpiritInteract>();
        talk.manNames = key;
        talk.textBox = textBox;
        return talk;
    }

    static MannequinInteract Mannequin(MannequinInteract.ManName who, float x, GameObject textBox, Transform blankTarget)
    {
        var go = Make(who.ToString(), x, 1, 2);
        go.tag = "Target";
        Box(go, 3, 3, 5, true);
        var mannequin = go.AddComponent<MannequinInteract>();
        mannequin.manNames = who;
        mannequin.textBox = textBox;
        mannequin.interactSign = Make("InteractSign", 0, 2, 0, go);
        mannequin.interactSign.AddComponent<SpriteRenderer>();
        mannequin.interactSign.SetActive(false);
        mannequin.head = Make("Head", 0, 0.8f, 0, go);
        mannequin.ps = Make("SoulParticles", 0, 1, 0, go).AddComponent<ParticleSystem>();
        mannequin.ps.gameObject.SetActive(false);
        var model = Make("Model", 0, 0, 0, go).AddComponent<Renderer>();
        model.sharedMaterial = mannequinMaterials[0];
        mannequin.modelParts = new List<Renderer> { model };
        mannequin.materials = mannequinMaterials;
        mannequin.blankTarget = blankTarget;
        return mannequin;
    }

    public static void Build()
    {
        //Game manager, sun, camera, event system
        var manager = Make("GameManager", 0, 0, 0);
        var music = manager.AddComponent<AudioSource>();
        music.clip = dayMusic;
        music.volume = 0.5f;
        music.loop = true;
        music.outputAudioMixerGroup = musicGroup;
        music.Play();
        manager.AddComponent<SoundManager>().nightMusic = nightMusic;
        var options = manager.AddComponent<OptionsManager>();
        options.masterMixer = mixer;
        var sun = Make("Sun", 0, 20, 0).AddComponent<Light>();
        sun.gameObject.AddComponent<SunController>();
        Make("EventSystem", 0, 0, 0).AddComponent<EventSystem>();

        //UI
        var canvas = Make("Canvas", 0, 0, 0);
        var fps = Make("FPS", 0, 0, 0, canvas).AddComponent<Text>();
        var startPanel = Panel("StartPanel", canvas, Color.black);

        var textBox = Make("DialogueBox", 0, 0, 0, canvas);
        textBox.AddComponent<Text>();
        var typer = textBox.AddComponent<TextTyping>();
        typer.answerPanel = Make("AnswerPanel", 0, 0, 0, textBox);
        typer.answerPanel.AddComponent<ButtonNavigation>().buttons = new List<Button>
        {
            MakeButton("Yes", typer.answerPanel, () => typer.Answer(true)),
            MakeButton("No", typer.answerPanel, () => typer.Answer(false))
        };
        typer.answerPanel.SetActive(false);
        textBox.SetActive(false);

        var optionsPanel = Panel("OptionsPanel", canvas, new Color(0, 0, 0, 0.8f));
        optionsPanel.AddComponent<ButtonNavigation>().buttons = new List<Button>
        {
            MakeButton("Continue", optionsPanel, options.ContinueGame),
            MakeButton("Quit", optionsPanel, options.QuitGame)
        };
        options.masterSlider = MakeSlider("Master", optionsPanel, options.MasterVolumeAdjust);
        options.musicSlider = MakeSlider("Music", optionsPanel, options.MusicVolumeAdjust);
        options.sfxSlider = MakeSlider("SFX", optionsPanel, options.SFXVolumeAdjust);
        optionsPanel.SetActive(false);

        //Credits: the scroller starts below and rises to 0; the RectTransform goes on before parenting
        var creditsPanel = Panel("CreditsPanel", canvas, Color.white);
        var scroller = new GameObject("CreditScroller").AddComponent<RectTransform>();
        scroller.SetParent(creditsPanel.transform);
        scroller.localPosition = new Vector3(0, -1500, 0);
        var endingText = Make("EndingText", 0, 0, 0, scroller.gameObject).AddComponent<Text>();
        var finalPanel = Panel("FinalPanel", canvas, Color.clear);
        options.optionsPanel = optionsPanel;
        options.creditsPanel = creditsPanel;
        options.startPanel = startPanel;
        options.finalPanel = finalPanel;

        //Player, walking right (yaw 90)
        var player = Make("Player", 0, 1, 0);
        player.tag = "Player";
        player.transform.localEulerAngles = new Vector3(0, 90, 0);
        var body = player.AddComponent<Rigidbody>();
        body.mass = 5;
        body.drag = 10;
        player.AddComponent<Animator>();
        Box(player, 1, 2, 1, false);
        var move = player.AddComponent<PlayerMovement>();
        move.textBox = textBox;
        move.gameManager = manager;
        move.sun = sun;
        options.playerMove = move;
        var look = player.AddComponent<PlayerLookAt>();
        look.head = Make("Head", 0, 0.8f, 0, player);
        look.blankTarget = Make("LookAhead", 0, 0.8f, 5, player).transform;
        var anchor = Make("CameraAnchor", 0, 3, -8, player);
        anchor.AddComponent<TargetLookAtPlayer>();

        var camera = Make("MainCamera", 0, 8, -12).AddComponent<CameraMove>();
        camera.target = anchor;
        camera.frameObject = fps;
        startPanel.AddComponent<StartPanelFade>().camera2 = camera;

        //Street: spirit One, nine mannequins looking at the road when idle
        Spirit("One", 6, 0, SpiritInteract.ManName.One, textBox);
        var road = Make("Road", 0, 1.8f, -10).transform;
        var mannequins = new Dictionary<MannequinInteract.ManName, MannequinInteract>();
        for (int i = 0; i < 9; i++)
        {
            var who = (MannequinInteract.ManName)i;
            mannequins[who] = Mannequin(who, 10 + 6 * i, textBox, road);
        }

        //City decor and traffic, hidden once in purgatory
        var city = Make("City", 0, 0, 0);
        var crowd = Make("Crowd", 30, 1, 6, city);
        Box(crowd, 10, 3, 14, true);
        var crowdLook = crowd.AddComponent<MannequinLookAt>();
        crowdLook.head = Make("Head", 0, 0.8f, 0, crowd);
        crowdLook.blankTarget = road;
        var noose = Make("Noose", 20, 6, 6, city);
        noose.transform.localEulerAngles = new Vector3(0, 100, 0);
        noose.AddComponent<NooseSwing>();
        var runner = Make("Runner", 40, 0, 8, city).AddComponent<CircleRunning>();
        runner.wait = true;
        runner.needsDirection = true;
        var sphere = Make("DissolveSphere", 50, 2, 8, city);
        sphere.AddComponent<Renderer>().sharedMaterial = sphereMaterial;
        sphere.AddComponent<DissolveSphere>();
        var traffic = Make("Traffic", 0, 0, -6, city);
        var cars = traffic.AddComponent<CarMovement>();
        cars.start = Make("CarStart", 80, 0, 0, traffic).transform;
        cars.vehicles = new List<GameObject> { car };
        cars.clip = carSound;
        cars.mixer = sfxGroup;
        Box(Make("EndingPoint", -20, 0, 0, traffic), 2, 4, 10, false);

        //The corner, then purgatory along +z at x 63
        var corner = Make("Corner", 64, 1, 0);
        corner.tag = "TurnPlayerUp";
        Box(corner, 2, 3, 2, true);
        var comments = Make("Comments", 63, 3, 0).AddComponent<PurgatoryManager>();
        var despawn = Make("CityDespawn", 63, 1, 4);
        Box(despawn, 6, 3, 1, true);
        var cityDespawn = despawn.AddComponent<CityDespawn>();
        cityDespawn.city = city;
        cityDespawn.commentCanvas = comments.gameObject;
        for (int i = 0; i < linked.Length; i++)
        {
            var comment = Make("Comment" + (i + 1), 63, 2, 8 + 8 * i);
            Box(comment, 6, 3, 2, true);
            comment.AddComponent<Text>();
            comment.AddComponent<PurgatoryText>().boss = comments;
            //TwoPos is the first of each spirit's three values; GetMannequinState picks the real one
            Spirit(spiritNames[i], 63, 12 + 8 * i, SpiritInteract.ManName.TwoPos, textBox).mannequin = mannequins[linked[i]];
        }
        var ten = Spirit("Ten", 63, 76, SpiritInteract.ManName.Ten, textBox);
        ten.endingText = endingText;
        ten.elevenAllPosTrigger = Spirit("Eleven", 63, 84, SpiritInteract.ManName.Empty, textBox);

        //The door shows the credits; the player goes at the end trigger
        var door = Make("GameEndDoor", 63, 1, 92);
        Box(door, 6, 3, 1, true);
        var end = door.AddComponent<GameEndDoor>();
        Box(Make("EndTrigger", 63, 1, 95), 6, 3, 1, true).gameObject.AddComponent<EndTrigger>();
        var restart = MakeButton("Restart", creditsPanel, end.Restart);
        var quit = MakeButton("Quit", creditsPanel, end.Quit);
        creditsPanel.AddComponent<ButtonNavigation>().buttons = new List<Button> { restart, quit };
        end.creditsPanel = creditsPanel;
        end.restartButton = restart.gameObject;
        end.quitButton = quit.gameObject;
        end.finalPanel = finalPanel;
        end.creditScroller = scroller;
        end.buttonImage = new List<Image> { restart.GetComponent<Image>(), quit.GetComponent<Image>() };
        end.buttonText = new List<Text> { restart.GetComponentInChildren<Text>(), quit.GetComponentInChildren<Text>() };
    }
}
