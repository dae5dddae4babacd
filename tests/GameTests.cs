/*
 * Tests the game by sending text commands to Host (load a scene, touch, advance frames, collide,
 * click, resize the screen), then reading object positions, texts, components and the files saved
 * to disk. The constructor resets the static engine state that one test can leave changed for the
 * next. Aim and Shoot bundle the touch sequence that every shot uses. Coins writes shop data
 * before a scene loads, so that scene starts with that balance.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads its scene through the host and drives it as the host's commands do. The engine's
/// state is static, so the tests run one at a time, each with a save folder of its own.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a new temporary folder.
    /// </summary>
    readonly string saves = Directory.CreateTempSubdirectory().FullName;

    public GameTests()
    {
        // The scene store and ShopData write here; later tests read playerScene.dat from this
        // folder.
        Application.persistentDataPath = saves;
        Host.Register();
        // These reset values that tests change: the home test sets timeScale to 0, several set
        // isPaused, and the video test changes the ad answer.
        Time.timeScale = 1;
        // 1080 x 1920 is the default screen; only the camera test changes it, with the "screen"
        // command.
        Screen.width = 1080;
        Screen.height = 1920;
        Pause.isPaused = false;
        Advertisement.answer = ShowResult.Failed;
    }

    public void Dispose() => Directory.Delete(saves, true);

    /// <summary>
    /// Commands run in the order given, and each one finishes before the next starts.
    /// </summary>
    static void Play(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    /// <summary>
    /// If no object has this name, Find returns null and this line throws instead of failing an
    /// assertion.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static Vector3 Position(string name) => GameObject.Find(name).transform.position;
    static GameManager Manager => Get<GameManager>("GameManager");
    static LineRenderer Line() => Get<LineRenderer>("Laser");
    /// <summary>
    /// Only Monete is set, so every other shop field keeps its default, and the balance reaches a
    /// game only if this runs before "load".
    /// </summary>
    static void Coins(int monete) => new ShopData { Monete = monete }.Save();

    /// <summary>
    /// A touch that begins on the pad at (0, -70) and moves sideways aims the shot. Each call
    /// reloads Game, but static flags such as Pause.isPaused stay as they were.
    /// </summary>
    static void Aim(float x) => Play("load Game", "touch Began 0 -70", "frames 1", $"touch Moved {x} -70", "frames 1");
    /// <summary>
    /// Touch and release happen at the same point, so the shot follows the current aim without
    /// moving it. Nothing is reloaded.
    /// </summary>
    static void Shoot() => Play("touch Began 0 -70", "frames 1", "touch Ended 0 -70", "frames 1");

    /// <summary>The arrow turns by Atan2(x, 70) * 140 degrees for a pad at x.</summary>
    static double Turn(float x) => Math.Atan2(x, 70) * 140 * Math.PI / 180;

    /// <summary>
    /// For a pad at x = 40, Turn is 0.519 rad * 140 = 72.7°. That puts Dir at about (40 - 9.55, -70
    /// + 2.98) = (30.45, -67.02), 10 units from the pad.
    /// </summary>
    [Fact]
    public void AimMovesThePadWithinTheFieldAndTurnsTheArrow()
    {
        // Dragging to 60 leaves the pad at 40, the edge of the field. The close button sits at x =
        // 0 while the player aims.
        Aim(60);

        Assert.Equal(new Vector3(40, -70), Position("Player"));
        Assert.Equal(0, Position("CloseButton").x);
        Assert.Equal(40 - 10 * Math.Sin(Turn(40)), Position("Dir").x, 3);
        Assert.Equal(-70 + 10 * Math.Cos(Turn(40)), Position("Dir").y, 3);
    }

    [Fact]
    public void OnlyATouchThatBeganOnThePadAimsAndNotInPause()
    {
        // This touch began at (0, 0), off the pad, so moving it does nothing.
        Play("load Game", "touch Began 0 0", "frames 1", "touch Moved 30 -70", "frames 1");
        Assert.Equal(0, Position("Player").x);

        // Aim reloads the scene, but the static pause flag stays set, so the drag is ignored.
        Pause.isPaused = true;
        Aim(30);
        Assert.Equal(0, Position("Player").x);
    }

    [Fact]
    public void TrajectoryEndsWhereThePreviewBallMeetsABlockOrAWall()
    {
        // sqrt(8) - 1 is about 1.828, so the line should end at y of about 33.17.
        float radius = (float)Math.Sqrt(8) - 1; // the 4 x 4 preview ball's half-diagonal, less one
        Play("load Game", "frames 1");
        LineRenderer line = Line();
        // The line starts at the pad's resting position.
        Assert.Equal(new Vector3(0, -70), line.points[0]);
        Assert.Equal(35 - radius, line.points[1].y, 3); // under Blocco2
        Assert.Equal(line.points[1], Position("PallaTraiettoria"));

        // A positive drag gives a negative x velocity (-sin), so the line turns left and ends at
        // -45 + 1.828, about -43.17.
        Aim(20);
        Assert.Equal(-45 + radius, Line().points[1].x, 3); // the left wall

        // Aimed into open space, the line stays where it last ended, with no error.
        TextWriter output = Console.Out;
        // Console output is captured to show that a ray that hits nothing writes no message.
        StringWriter console = new StringWriter();
        Console.SetOut(console);
        GameObject.Find("WallLeft").SetActive(false);
        Play("frames 1");
        // Output is restored before the assertions so a failure message is still printed.
        Console.SetOut(output);
        Assert.Equal("", console.ToString());
        Assert.Equal(-45 + radius, Line().points[1].x, 3);
    }

    /// <summary>
    /// With Turn(20) = 0.278 * 140 = 38.96°, a speed of 110 gives a velocity of about (-69.2,
    /// 85.5).
    /// </summary>
    [Fact]
    public void AShotLaunchesTheEquippedBallsAlongTheArrow()
    {
        Aim(20);
        Assert.Equal("1", Get<Text>("TextNumeroPalle").text);
        Play("touch Ended 20 -70", "frames 1");

        GameObject ball = GameObject.Find("PrePallaWhite(Clone)");
        Vector2 velocity = ball.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(-110 * Math.Sin(Turn(20)), velocity.x, 3);
        Assert.Equal(110 * Math.Cos(Turn(20)), velocity.y, 3);
        Assert.Equal(new Vector3(20, -70), ball.transform.position);
        // Layer 12 is checked as the value the launched ball is given.
        Assert.Equal(12, ball.layer);
        Assert.Equal("0", Get<Text>("TextNumeroPalle").text);
        Assert.Equal(1, Manager.CountPalle);
        Assert.Equal("LaunchBalls", Controller.Gamestate);
        Assert.False(Line().enabled);
        // After a shot the close button moves out to x = 125.
        Assert.Equal(125, Position("CloseButton").x);

        // While the game is in the LaunchBalls state, a new touch launches no extra ball.
        Shoot(); // no second shot while the balls are out
        Assert.Equal(1, Manager.CountPalle);
    }

    [Fact]
    public void ReleasingOverTheCloseButtonCancelsTheShot()
    {
        Aim(10);
        // Moving the touch to (0, -50) puts it over the close button, which starts its Zoom
        // animation and hides the line.
        Play("touch Moved 0 -50", "frames 1");
        Assert.Equal("Zoom", Get<Animator>("CloseButton").state);
        Assert.False(Line().enabled);

        Play("touch Ended 0 -50", "frames 1");
        Assert.Null(GameObject.Find("PrePallaWhite(Clone)"));
        Assert.Equal(125, Position("CloseButton").x);
        // A frame later the animator state is cleared and the aiming line and preview ball come
        // back.
        Play("frames 1");
        Assert.Null(Get<Animator>("CloseButton").state);
        Assert.True(Line().enabled);
        Assert.NotNull(GameObject.Find("PallaTraiettoria"));

        // After a cancel, a shot works without aiming again.
        Shoot();
        Assert.NotNull(GameObject.Find("PrePallaWhite(Clone)"));
    }

    [Fact]
    public void BallHitsCountABlockDownAndTheLastBreaksIt()
    {
        Play("load Game", "frames 1");
        Shoot();
        Play("collide PrePallaWhite(Clone) Blocco3");
        // A single hit leaves Blocco3 showing 44 and changes its color.
        Assert.Equal("44", Get<Text>("Blocco3").text);
        Assert.Equal(new Color32(250, 0, 5, 255), Get<SpriteRenderer>("Blocco3").color);

        Play("collide PrePallaWhite(Clone) Blocco1");
        Assert.NotNull(GameObject.Find("Blocco1")); // it leaves at the end of the frame
        Play("frames 1");
        Assert.Null(GameObject.Find("Blocco1"));
        // Breaking a block leaves an explosion at the block's position, (-20, 40), plays Kick and
        // adds one to the score.
        ParticleSystem effect = Get<ParticleSystem>("Esplosione(Clone)");
        Assert.True(effect.isPlaying);
        Assert.Equal(new Vector3(-20, 40), effect.transform.position);
        AudioSource kick = Get<AudioSource>("GameManager");
        Assert.Equal("Kick", kick.clip.name);
        Assert.True(kick.isPlaying);
        Assert.Equal(1, Manager.Score);
        // 180 frames later the explosion has been removed.
        Play("frames 180");
        Assert.Null(GameObject.Find("Esplosione(Clone)"));
    }

    [Fact]
    public void OnlyABallHitsABlock()
    {
        // Blocco1 breaks on one ball hit, so a hit count still at 1 after the wall hits it shows
        // that a collision with anything but a ball does nothing.
        Play("load Game", "frames 1", "collide WallTop Blocco1", "frames 1");
        Assert.Equal(1, Get<BloccoQuadrato>("Blocco1").hit);
    }

    /// <summary>
    /// After a bounce, a vertical speed under 30 becomes 30 with the same sign: 10 becomes 30 and
    /// -10 becomes -30. A speed of -40 stays, and x never changes.
    /// </summary>
    [Fact]
    public void ABounceKeepsAVerticalSpeedOfAtLeast30()
    {
        Play("load Game", "frames 1");
        Shoot();
        Rigidbody2D body = Get<Rigidbody2D>("PrePallaWhite(Clone)");
        (Vector2 before, Vector2 after)[] bounces =
        {
            (new Vector2(50, 10), new Vector2(50, 30)),
            (new Vector2(50, -10), new Vector2(50, -30)),
            (new Vector2(10, -40), new Vector2(10, -40)),
        };
        foreach (var (before, after) in bounces)
        {
            body.velocity = before;
            Play("collide PrePallaWhite(Clone) WallTop");
            Assert.Equal(after, body.velocity);
        }
    }

    [Fact]
    public void DoubleBallIsPaidAndDoublesTheNextShot()
    {
        Coins(5);
        // The double ball costs one coin: 5 becomes 4, both in the manager and in the saved data.
        Play("load Game", "frames 1", "click DoubleBall PressDoubleBall");
        Assert.Equal("2", Get<Text>("TextNumeroPalle").text);
        Assert.Equal(4, Manager.Monete);
        Assert.Equal(4, ShopData.Load().Monete);
        Play("frames 1");
        Assert.Null(GameObject.Find("DoubleBall"));

        Shoot();
        // The second ball is launched within 10 frames of the first.
        Play("frames 10");
        Assert.Equal(2, Manager.CountPalle);
    }

    [Fact]
    public void DoubleBallWantsTheMoneyAndTheEndOfTheShot()
    {
        // No Coins call has been made, so the game starts with no money.
        Play("load Game", "frames 1", "click DoubleBall PressDoubleBall");
        Assert.Equal("NOT ENOUGH MONEY", Get<Text>("TextWait").text);
        Assert.Equal(25, Position("CanvasWait").x);
        // The message panel stays at 25 for 110 frames and has moved out to 115 by frame 125.
        Play("frames 110");
        Assert.Equal(25, Position("CanvasWait").x);
        Play("frames 15");
        Assert.Equal(115, Position("CanvasWait").x);
        Assert.Equal("1", Get<Text>("TextNumeroPalle").text);

        Coins(1);
        Play("load Game", "frames 1");
        Shoot();
        // During a shot the purchase is refused and the single coin is kept.
        Play("click DoubleBall PressDoubleBall");
        Assert.Equal("WAIT END OF SHOT", Get<Text>("TextWait").text);
        Assert.Equal(1, Manager.Monete);
    }

    [Fact]
    public void FinishShowsTheScoreStopsTheMusicAndStoresAnEmptyScene()
    {
        Play("load Game", "frames 1", "click AudioManager Play");
        // The continue panel is moved into view here so the test can check that finishing moves it
        // out to -279.
        GameObject.Find("CanvasContinue").transform.position = Vector2.zero; // as a lost game shows it
        // Two score points, so the finish screen shows "2".
        Manager.Punteggio();
        Manager.Punteggio();

        Play("click EndGame vaiFinish");
        Assert.Equal(0, Position("CanvasFinish").x);
        Assert.Equal(-279, Position("CanvasContinue").x);
        Assert.Equal("2", Get<Text>("TestoScoreFinish").text);
        Assert.False(Get<AudioSource>("AudioManager").isPlaying);
        // Finishing saves an empty scene file.
        Assert.Equal("", File.ReadAllText(saves + "/playerScene.dat"));
    }

    [Fact]
    public void HomeLeavesThePauseAndLoadsTheMainMenu()
    {
        Play("load Game", "frames 1");
        Pause.isPaused = true;
        Time.timeScale = 0;

        // vaiHome clears the pause, restores timeScale 1, saves the scene file and loads MainMenu,
        // where Shop exists and Player does not.
        Play("click EndGame vaiHome");
        Assert.NotNull(GameObject.Find("Shop"));
        Assert.Null(GameObject.Find("Player"));
        Assert.False(Pause.isPaused);
        Assert.Equal(1, Time.timeScale);
        Assert.True(File.Exists(saves + "/playerScene.dat"));
    }

    [Fact]
    public void AFinishedVideoGivesTheContinueASkippedOneNothingAFailedOneTheEnd()
    {
        // Each pass reloads Game. Finished hides both panels, Skipped keeps the continue panel at
        // 0, and Failed hides the continue panel and shows the finish panel at 0. The pause is
        // cleared every time.
        foreach (ShowResult answer in new[] { ShowResult.Finished, ShowResult.Skipped, ShowResult.Failed })
        {
            Play("load Game", "frames 1");
            GameObject.Find("CanvasContinue").transform.position = Vector2.zero;
            Pause.isPaused = true;
            Advertisement.answer = answer;

            Play("click EndGame vaiVideo");
            Assert.False(Pause.isPaused);
            Assert.Equal(answer == ShowResult.Skipped ? 0 : -279, Position("CanvasContinue").x);
            Assert.Equal(answer == ShowResult.Failed ? 0 : 279, Position("CanvasFinish").x);
        }
    }

    [Fact]
    public void TheShopSellsABallForTwentyCoinsAndTheGameUsesTheEquippedOne()
    {
        Coins(25);
        // An unbought ball opens the info panel and turns off the shop's raycaster, so the shop
        // buttons behind the panel ignore clicks.
        Play("load MainMenu", "click Shop RedBall");
        Assert.Equal(0, Position("CanvasInfoPalla").x);
        Assert.False(Get<GraphicRaycaster>("CanvasShop").enabled);
        Assert.Equal("Price: 20", Get<Text>("PriceBall").text);
        Assert.Equal(new Color32(255, 0, 0, 255), Get<RawImage>("ImageBall").color);

        // Buying costs 20 (25 - 20 = 5) and closes the panel, but the white ball stays equipped.
        Play("click Shop BuyBall");
        Assert.Equal(-629, Position("CanvasInfoPalla").x);
        Assert.True(Get<GraphicRaycaster>("CanvasShop").enabled);
        ShopData saved = ShopData.Load();
        Assert.True(saved.bought_Ball_Red);
        Assert.Equal(5, saved.Monete);
        Assert.Equal("Ball_White", saved.Ball_Active);

        Play("click Shop RedBall"); // bought: it is equipped, with no panel
        Assert.Equal(-629, Position("CanvasInfoPalla").x);
        Assert.Equal("Ball_Red", ShopData.Load().Ball_Active);
        Play("click Shop WhiteBall");
        Assert.Equal("Ball_White", ShopData.Load().Ball_Active);

        // The equipped ball decides which prefab a shot clones: PrePallaRed instead of
        // PrePallaWhite.
        Play("click Shop RedBall", "load Game", "frames 1");
        Shoot();
        Assert.NotNull(GameObject.Find("PrePallaRed(Clone)"));
    }

    [Fact]
    public void NothingIsBoughtWithoutTwentyCoinsOrAfterCancel()
    {
        Coins(19);
        // Cancel closes the panel and turns the shop's raycaster back on.
        Play("load MainMenu", "click Shop BluBall", "click Shop CancelBuy");
        Assert.Equal(-629, Position("CanvasInfoPalla").x);
        Assert.True(Get<GraphicRaycaster>("CanvasShop").enabled);

        // With 19 coins, BuyBall closes the panel but sets no flag and keeps the coins.
        Play("click Shop BluBall", "click Shop BuyBall");
        Assert.Equal(-629, Position("CanvasInfoPalla").x);
        ShopData saved = ShopData.Load();
        Assert.False(saved.bought_Ball_Blu);
        Assert.Equal(19, saved.Monete);
    }

    [Fact]
    public void TheMusicPlaysPausesAndStops()
    {
        Play("load Game", "click AudioManager Play");
        AudioSource music = Get<AudioSource>("AudioManager");
        Assert.Equal("Traccia1", music.clip.name);
        Assert.True(music.isPlaying);
        // Pausa leaves the music paused; Stop stops it.
        Play("click AudioManager Pausa");
        Assert.True(music.paused);
        Play("click AudioManager Stop");
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void TheCoinTextFadesInHalfASecondThenGoes()
    {
        // The text is half faded in after 15 frames, is still there after 30, and is gone after
        // 33.
        Play("load Game", "frames 15");
        Assert.Equal(0.5f, Get<Text>("SoldiUp").color.a, 3);
        Play("frames 15");
        Assert.NotNull(GameObject.Find("SoldiUp"));
        Play("frames 3");
        Assert.Null(GameObject.Find("SoldiUp"));
    }

    [Fact]
    public void TheCameraLetterboxesATallScreenAndPillarboxesAWideOne()
    {
        // Both rects fit a 1080:1920 view. A 1080 x 2400 screen gives 0.45 / 0.5625 = 0.8 of the
        // height, with 0.1 above and below. A 1440 x 1920 screen gives 0.5625 / 0.75 = 0.75 of the
        // width, with 0.125 at each side. The screen is set before the scene loads.
        Play("screen 1080 2400", "load Game", "frames 1");
        Assert.Equal("(x:0, y:0.1, width:1, height:0.8)", Get<Camera>("Main Camera").rect.ToString());

        Play("screen 1440 1920", "load Game", "frames 1");
        Assert.Equal("(x:0.125, y:0, width:0.75, height:1)", Get<Camera>("Main Camera").rect.ToString());
    }
}
