using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The stand-in's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene through the stand-in's input.
public class GameTests
{
    /// <summary>
    /// Time.timeScale and Host.quit are static, and the pause menu sets the time scale to 0 while
    /// the quit tests end with Host.quit true, so both are put back before the scene is built; the
    /// axis is zeroed so no walking carries over.
    /// </summary>
    public GameTests()
    {
        Time.timeScale = 1;
        Host.quit = false;
        Host.SetAxis("Horizontal", 0);
        GameScene.Load();
        Host.Step();
    }

    /// <summary>
    /// Only an object active in its hierarchy is found, so a deactivated object also gives null.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name);

    static Transform Player => Find("Player").transform;

    /// <summary>
    /// Height is fixed at 1, so PlaceAt(61, 0) sets the player at (61, 1, 0) without walking there.
    /// </summary>
    static void PlaceAt(float x, float z) => Player.position = new Vector3(x, 1, z);

    /// <summary>
    /// The last Step runs after the axis returns to 0, so the frame that sees the release has
    /// happened before the caller asserts.
    /// </summary>
    static void Hold(float axis, float seconds)
    {
        Host.SetAxis("Horizontal", axis);
        Host.Run(seconds);
        Host.SetAxis("Horizontal", 0);
        Host.Step();
    }

    /// <summary>
    /// FindAll keeps the engine list's order, so the mannequins come in creation order, and only
    /// active ones are included.
    /// </summary>
    static MannequinInteract[] Mannequins() =>
        GameObject.FindGameObjectsWithTag("Target").Select(o => o.GetComponent<MannequinInteract>()).ToArray();

    /// <summary>
    /// SetOutcomes(9, 5) marks indexes 0 to 8 as talked to and 0 to 4 as good; counts above the
    /// number of mannequins simply mark them all.
    /// </summary>
    static void SetOutcomes(int talked, int good)
    {
        var mannequins = Mannequins();
        for (int i = 0; i < mannequins.Length; i++)
        {
            mannequins[i].wasInteractedWith = i < talked;
            mannequins[i].wasGoodEnding = i < good;
        }
    }

    [Fact]
    public void StartPanelClearsInTwoSecondsThenTheCameraMoves()
    {
        var camera = Find("MainCamera").transform;
        var start = camera.position;
        // The camera must still be at its start at 1.9 s and the panel must be gone by 2.1 s,
        // which pins the panel's end between those frames.
        Host.Run(1.9f);
        Assert.NotNull(Find("StartPanel"));
        Assert.Equal(start, camera.position);
        Host.Run(0.2f);
        Assert.Null(Find("StartPanel"));
        Host.Run(0.5f);
        Assert.NotEqual(start, camera.position);
    }

    [Fact]
    public void HeldRightWalksThePlayerAndNothingElseMovesIt()
    {
        // A second with no input must leave the player at x 0.
        Host.Run(1);
        Assert.Equal(0, Player.position.x);
        Hold(1, 0.5f);
        Assert.InRange(Player.position.x, 1, 3);
        Assert.Equal(0, Player.position.z, 3);
        Host.Run(1);
        float x = Player.position.x;
        // After stopping, a second held left must leave x unchanged to 2 decimals.
        Hold(-1, 1);
        Assert.Equal(x, Player.position.x, 2);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AnsweringAMannequinSetsItsEndingThenItsSoulIsTaken(bool yes)
    {
        var mannequin = Find("TruckAccident").GetComponent<MannequinInteract>();
        var box = mannequin.textBox;
        var typer = box.GetComponent<TextTyping>();
        PlaceAt(9.5f, 0);
        Host.Press(KeyCode.E);
        Assert.True(box.activeSelf);
        // Right after the first press only one character has been typed.
        Assert.Equal("O", box.GetComponent<Text>().text);
        //A press while typing shows the line whole
        Host.Press(KeyCode.E);
        Assert.Equal("TA01", typer.GetNameString());
        Assert.EndsWith("the lights.", box.GetComponent<Text>().text);
        Host.Press(KeyCode.E);
        Host.Run(1.5f);
        Host.Press(KeyCode.E);
        Assert.True(typer.answerPanel.activeSelf);
        //The release of the press that showed the panel is ignored
        Host.Run(1.5f);
        Assert.Equal("TA03", typer.GetNameString());
        Assert.Equal(2, typer.GetDialogueCount());
        // A short right hold is expected to move the choice off yes, so the following E press
        // gives the no reply.
        if (!yes)
        {
            Hold(1, 0.1f);
        }
        Host.Press(KeyCode.E);
        Assert.False(typer.answerPanel.activeSelf);
        Assert.Equal(yes ? "TA-Yes01" : "TA-No01", typer.GetNameString());
        Host.Run(1.5f);
        Host.Press(KeyCode.E);
        Assert.False(box.activeSelf);
        Assert.Equal(yes, mannequin.wasGoodEnding);
        Host.Run(1);
        Assert.True(Find("Player").GetComponent<Animator>().GetBool("isTakingSoul"));
        // While the soul is taken, holding right must keep the player at x 9.5 to one decimal; two
        // seconds later the mannequin is gone and walking resumes past x 11.
        Hold(1, 1);
        Assert.Equal(9.5f, Player.position.x, 1);
        Host.Run(2);
        Assert.Null(Find("TruckAccident"));
        Hold(1, 1);
        Assert.True(Player.position.x > 11);
    }

    [Fact]
    public void TheCornerTurnsThePlayerDimsTheSunAndPlaysTheNightMusic()
    {
        PlaceAt(61, 0);
        // Holding right from x 61 is expected to reach the corner, where the player turns to face
        // +z and the music starts to fade.
        Hold(1, 1);
        Assert.Equal(1, Player.forward.z, 3);
        var music = Find("GameManager").GetComponent<AudioSource>();
        Assert.InRange(music.volume, 0.01f, 0.49f);
        float x = Player.position.x;
        // After the turn, the right axis moves the player along z only.
        Hold(1, 1);
        Assert.Equal(x, Player.position.x);
        Assert.True(Player.position.z > 3);
        Assert.Null(Find("City"));
        float light = Find("Sun").GetComponent<Light>().intensity;
        Host.Run(3);
        // Over three seconds the sun must dim by at least 0.1 without going fully dark.
        Assert.InRange(Find("Sun").GetComponent<Light>().intensity, 0.01f, light - 0.1f);
        Assert.Equal("NightMusic", music.clip.name);
    }

    [Theory]
    [InlineData("Two", true, true, "TwoPos01")]
    [InlineData("Two", true, false, "TwoNeg01")]
    [InlineData("Two", false, false, "TwoPass01")]
    [InlineData("Seven", false, false, null)]
    [InlineData("Eight", false, false, null)]
    public void ASpiritSpeaksOfItsMannequinsOutcomeThenVanishes(string name, bool talked, bool good, string line)
    {
        var spirit = Find(name);
        var talk = spirit.GetComponent<SpiritInteract>();
        talk.mannequin.wasInteractedWith = talked;
        talk.mannequin.wasGoodEnding = good;
        Player.position = spirit.transform.position;
        Host.Step();
        Assert.Equal(line != null, talk.textBox.activeSelf);
        // A null line means the spirit stays silent for that outcome: no text box opens and the
        // spirit stays active.
        if (line == null)
        {
            Assert.True(spirit.activeSelf);
            return;
        }
        Assert.Equal(line, talk.textBox.GetComponent<TextTyping>().GetNameString());
        // E is pressed up to four times, stopping as soon as the spirit is gone.
        for (int i = 0; i < 4 && spirit.activeSelf; i++)
        {
            Host.Press(KeyCode.E);
        }
        Assert.False(spirit.activeSelf);
        Assert.False(talk.textBox.activeSelf);
    }

    [Fact]
    public void AFollowingSpiritTrailsThePlayerAlongXThenAlongZ()
    {
        var spirit = Find("Seven").transform;
        spirit.GetComponent<SpiritController>().SetFollow(true);
        Host.Run(3);
        Assert.Equal(Player.position.x - 1, spirit.position.x, 1);
        // The corner run turns the player onto z, so the spirit is expected to switch from
        // trailing 1 behind in x to 1 behind in z.
        PlaceAt(61, 0);
        Hold(1, 2);
        Host.Run(3);
        Assert.Equal(Player.position.x, spirit.position.x, 1);
        Assert.Equal(Player.position.z - 1, spirit.position.z, 1);
        Assert.Equal(270, spirit.localEulerAngles.y, 1);
    }

    [Theory]
    [InlineData(9, 9, "The Friend", SpiritInteract.ManName.ElevenAllPos)]
    [InlineData(9, 5, "The Average Joe", SpiritInteract.ManName.ElevenPos)]
    [InlineData(0, 0, "The Speed...Demon?", SpiritInteract.ManName.Empty)]
    [InlineData(2, 0, "The Businessman", SpiritInteract.ManName.Empty)]
    public void TenTellsTheEndingFromTheMannequins(int talked, int good, string ending, SpiritInteract.ManName eleven)
    {
        SetOutcomes(talked, good);
        var ten = Find("Ten").GetComponent<SpiritInteract>();
        // For example, nine talked to and five good must give The Average Joe and set Eleven to
        // ElevenPos.
        PlaceAt(63, 76);
        Host.Step();
        Assert.Equal("Ending: \n" + ending, ten.endingText.text);
        Assert.Equal(eleven, ten.elevenAllPosTrigger.manNames);
    }

    [Theory]
    [InlineData(9, 9)]
    [InlineData(9, 0)]
    [InlineData(0, 0)]
    public void PurgatoryCommentsComeFromTheOutcomes(int talked, int good)
    {
        SetOutcomes(talked, good);
        PlaceAt(63, 4);
        Host.Step();
        var comment = Find("Comment1").GetComponent<Text>();
        PlaceAt(63, 8);
        Host.Run(1);
        if (talked == 0)
        {
            Assert.Equal("", comment.text);
            return;
        }
        Assert.NotEqual("", comment.text);
        // With any good ending the comment must open in italics; with nine talked to and none good
        // it must not.
        Assert.Equal(good > 0, comment.text.StartsWith("<i>"));
        // One second in, the fade-in is expected to be partway, with alpha between 0.3 and 0.7.
        Assert.InRange(comment.color.a, 0.3f, 0.7f);
        //Staying long stops at full, so halfway through the 6 s fade-out it is half gone
        Host.Run(4);
        PlaceAt(63, 5.5f);
        Host.Run(3);
        Assert.InRange(comment.color.a, 0.4f, 0.6f);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheDoorRollsTheCreditsThenRestartsOrQuits(bool restart)
    {
        // Master is set to -10 first so the branches can be told apart at the end: a restart must
        // keep -10 and a quit must change it.
        GameScene.mixer.SetFloat("Master", -10);
        var credits = Find("GameEndDoor").GetComponent<GameEndDoor>().creditsPanel;
        PlaceAt(63, 92);
        Host.Step();
        Assert.True(credits.activeSelf);
        Host.Run(4);
        Assert.Equal(1, credits.GetComponent<Image>().color.a);
        Host.Run(12.2f);
        // At 16.2 s the credit scroller must have reached y 0.
        Assert.Equal(0, Find("CreditScroller").transform.localPosition.y);
        Host.Run(1.2f);
        Assert.True(Find("Restart").GetComponent<Image>().color.a >= 1);
        if (restart)
        {
            Host.Press(KeyCode.E);
            Host.Press(KeyCode.E);
        }
        else
        {
            Find("Quit").GetComponent<Button>().onClick.Invoke();
        }
        Host.Run(2.2f);
        Assert.Equal(!restart, Host.quit);
        // The engine's equality makes a destroyed panel compare equal to null, so the old panel
        // must be gone after a restart and still present after a quit.
        Assert.Equal(restart, credits == null);
        GameScene.mixer.GetFloat("Master", out float master);
        Assert.Equal(restart, master == -10);
    }

    [Fact]
    public void EscapePausesTheMenuWrapsAndIgnoresTheFirstE()
    {
        // 2.2 s clears the start panel, which the first test times at about 2 s, before Escape is
        // pressed.
        Host.Run(2.2f);
        Host.Press(KeyCode.Escape);
        Assert.NotNull(Find("OptionsPanel"));
        Assert.Equal(0, Time.timeScale);
        // With time stopped, the axis moves the menu selection and not the player, and the
        // selection wraps from Quit to Continue and back.
        Hold(1, 0.5f);
        Assert.Equal(0, Player.position.x);
        Assert.Equal("Quit", EventSystem.current.currentSelectedGameObject.name);
        Hold(1, 0.1f);
        Assert.Equal("Continue", EventSystem.current.currentSelectedGameObject.name);
        Hold(-1, 0.1f);
        Assert.Equal("Quit", EventSystem.current.currentSelectedGameObject.name);
        Hold(1, 0.1f);
        // The first E after the selection moves must be ignored; only the second closes the panel,
        // and the next frame restores timeScale 1.
        Host.Press(KeyCode.E);
        Assert.NotNull(Find("OptionsPanel"));
        Host.Press(KeyCode.E);
        Assert.Null(Find("OptionsPanel"));
        Host.Step();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseSlidersSetTheMixerAndQuitFadesOut()
    {
        Host.Run(2.2f);
        Host.Press(KeyCode.Escape);
        Find("Master").GetComponent<Slider>().value = -20;
        // The -100 set on Music must reach the mixer as -80.
        Find("Music").GetComponent<Slider>().value = -100;
        Find("SFX").GetComponent<Slider>().value = -5;
        Assert.True(GameScene.mixer.GetFloat("Master", out float master) && master == -20);
        Assert.True(GameScene.mixer.GetFloat("Music", out float music) && music == -80);
        Assert.True(GameScene.mixer.GetFloat("SFX", out float sfx) && sfx == -5);
        // Clicking Quit closes the panel at once, and Host.quit must be set between 1.8 and 2.2 s
        // later.
        Find("Quit").GetComponent<Button>().onClick.Invoke();
        Assert.Null(Find("OptionsPanel"));
        Host.Run(1.8f);
        Assert.False(Host.quit);
        Host.Run(0.4f);
        Assert.True(Host.quit);
    }

    [Fact]
    public void ACarReachingTheEndingPointIsReplacedAndDrivesAgain()
    {
        var first = Find("Car(Clone)");
        // Within 5.2 s the first car must be gone and another Car(Clone) must stand at x 80.
        Host.Run(5.2f);
        Assert.True(first == null);
        var next = Find("Car(Clone)").transform;
        Assert.Equal(80, next.position.x);
        // At 0.02 s a frame, 1300 steps allow up to 26 s for the new car to start moving.
        for (int i = 0; i < 1300 && next.position.x == 80; i++)
        {
            Host.Step();
        }
        Assert.True(next.position.x < 80);
    }

    [Fact]
    public void TheNooseSwingsTheRunnerCirclesAndTheSphereDissolves()
    {
        var noose = Find("Noose").transform;
        var runner = Find("Runner").transform;
        var centre = runner.position;
        Host.Run(0.2f);
        // The runner must stay at its start for the first 0.2 s.
        Assert.Equal(centre, runner.position);
        float low = 360, high = 0;
        // 300 frames cover 6 s; the noose's y angle must swing between about 98 and 102 degrees,
        // and the runner must end 1.2 from its start.
        for (int i = 0; i < 300; i++)
        {
            Host.Step();
            low = System.Math.Min(low, noose.localEulerAngles.y);
            high = System.Math.Max(high, noose.localEulerAngles.y);
        }
        Assert.InRange(low, 97.5f, 98.1f);
        Assert.InRange(high, 101.9f, 102.5f);
        Assert.Equal(1.2f, (runner.position - centre).magnitude, 3);
        var sphere = Find("DissolveSphere").GetComponent<Renderer>().material;
        // The dissolve amount must follow sin(time) / 2 + 0.5, which keeps it within 0..1.
        Assert.Equal(Mathf.Sin(Time.time) / 2 + 0.5f, sphere.GetFloat("_DissolveAmount"), 4);
    }
}
