using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the example's scene and plays it through frames, input and the buttons.
public class GameTests
{
    /// <summary>
    /// One file shared by all tests; the constructor empties it, so nothing saved by one test
    /// reaches the next, and playerprefs.txt in the working directory is left alone.
    /// </summary>
    static readonly string PrefsFile = Path.GetTempFileName();
    /// <summary>
    /// Debug.Log writes to the console, so sending the console to this writer lets a test assert on
    /// the logged lines.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", PrefsFile);
        PlayerPrefs.DeleteAll();
        // Sign-in and the ad outcome live in statics that earlier tests change, so each is reset
        // here.
        PlayGamesPlatform.Instance.SignOut();
        Advertisement.Ready = true;
        Advertisement.Result = ShowResult.Finished;
        Console.SetOut(log);
    }

    /// <summary>
    /// Looked up on every read rather than kept, so each read reflects the objects live at that
    /// moment, including after a second launch.
    /// </summary>
    static GameManager Game { get { return Object.FindObjectOfType<GameManager>(); } }
    static BallShop Shop { get { return Object.FindObjectOfType<BallShop>(); } }
    static Road Road { get { return Object.FindObjectOfType<Road>(); } }

    static void Launch()
    {
        // Seeding first makes draws through UnityEngine.Random repeat from run to run, and the
        // fixed tap counts, part indices and trap checks below depend on that.
        UnityEngine.Random.InitState(1);
        Program.Launch();
    }

    static void Click(string name)
    {
        // Invokes the listeners directly, so the button's interactable flag is not consulted, then
        // runs one frame so that per-frame code reacts; a name with no live object throws here.
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
    }

    static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static void Tap()
    {
        // Two frames: the press at the screen origin in the first, the release in the second.
        Engine.MouseDown(Vector2.zero);
        Engine.Frame();
        Engine.MouseUp();
        Engine.Frame();
    }

    // A press, a drag over four frames, a release; eachFrame looks at every frame of it.
    static void Drag(float dx, float dy, Action eachFrame)
    {
        Engine.MouseDown(Vector2.zero);
        Engine.Frame();
        // For dx = -200 the pointer sits at -50, -100, -150 and -200 on the four move frames;
        // eachFrame runs five times, after each move and after the release, but not after the
        // press.
        for (int i = 1; i <= 4; i++)
        {
            Engine.MouseMove(new Vector2(dx * i / 4, dy * i / 4));
            Engine.Frame();
            eachFrame();
        }
        Engine.MouseUp();
        Engine.Frame();
        eachFrame();
    }

    // Plays as a player would, tapping whenever the next part ahead lies the other way, until done.
    static int Steer(Func<bool> done)
    {
        Transform ball = Game.character.transform;
        int taps = 0;
        // At most 2000 passes, each one frame or a two-frame tap; the assertion after the loop
        // fails the test if done never turns true.
        for (int frame = 0; frame < 2000 && !done(); frame++)
        {
            Vector3 at = ball.position;
            // The first part lying strictly ahead in z; First throws if the road has none ahead.
            GameObject next = Road.roads.First(part => part.transform.position.z > at.z + 0.01f);
            // A tap is needed when the part lies at larger x while forward.x is not positive, or
            // the other way round.
            if (next.transform.position.x > at.x != ball.forward.x > 0f)
            {
                Tap();
                taps++;
            }
            else
            {
                Engine.Frame();
            }
        }
        Assert.True(done());
        return taps;
    }

    /// <summary>
    /// Hides the crystal on every laid part and shows one named child on one part, so the only
    /// crystal is the chosen one, or there is none when a trap is chosen; other children keep their
    /// state.
    /// </summary>
    static GameObject Only(string childName, int part)
    {
        foreach (GameObject laid in Road.roads)
        {
            laid.transform.Find("Crystal").gameObject.SetActive(false);
        }
        GameObject child = Road.roads[part].transform.Find(childName).gameObject;
        child.SetActive(true);
        return child;
    }

    [Fact]
    public void ARoundTurnsScoresAndLaysTheRoad()
    {
        Launch();
        GameManager game = Game;
        CharController ball = game.character;
        GameObject crystal = Only("Crystal", 3);
        int parts = Road.roads.Count;

        Click("Start");
        Vector3 from = ball.transform.position;
        Engine.Frame();
        Vector3 moved = ball.transform.position - from;
        // The first frame after Start moves the ball along +x and +z by equal amounts, to within
        // 0.0001.
        Assert.True(moved.x > 0f && Math.Abs(moved.x - moved.z) < 0.0001f);

        int taps = Steer(() => game.score > 0);
        // Exactly one tap scores the first point, and it turns the heading toward -x.
        Assert.Equal(1, taps);
        Assert.Equal(1, game.score);
        Assert.True(ball.transform.forward.x < 0f);

        taps += Steer(() => !crystal.activeInHierarchy);
        Assert.Equal(1, game.crystalScore);
        // Once the crystal is taken, the score is expected to run two ahead of all taps so far.
        Assert.Equal(taps + 2, game.score);

        Steer(() => Road.ii == 5);
        // parts was counted before any frame, so five new parts were laid; the first is hidden,
        // the second still shown, and the speed has reached 2.05 to three places.
        Assert.Equal(parts + 5, Road.roads.Count);
        Assert.False(Road.roads[0].activeInHierarchy);
        Assert.True(Road.roads[1].activeInHierarchy);
        Assert.Equal(2.05f, ball.speed, 3);
    }

    [Fact]
    public void AFallEndsTheRoundAndSavesItsCrystals()
    {
        // Ten saved crystals plus the one taken must give 11 once the round ends.
        PlayerPrefs.SetInt("CrystalScore", 10);
        Launch();
        GameManager game = Game;
        Transform ball = game.character.transform;
        Only("Crystal", 1);
        Click("Start");
        Steer(() => game.crystalScore == 1);

        // No taps now, so the ball leaves the road; at most 1000 frames run while the round lasts.
        for (int frame = 0; frame < 1000 && game.gameStarted; frame++)
        {
            Engine.Frame();
        }
        Assert.True(ball.position.y < -2f);
        Assert.False(game.gameStarted);
        Assert.Equal(11, PlayerPrefs.GetInt("CrystalScore"));
        Assert.Equal("11", TextOf("Crystals"));
        Program.Frames(20);
        // Splitting on newline and trimming drops the carriage return that Console.WriteLine adds
        // on some platforms; by now the interstitial must have been shown exactly once.
        Assert.Single(log.ToString().Split('\n'), line => line.Trim() == "AppLovin: interstitial shown");
    }

    [Fact]
    public void ATrapEndsTheRoundAndBreaksTheBall()
    {
        // Runs once per launch: shows one trap on part 1, plays until the round ends and gives the
        // trap's animator one more frame before its trigger is checked.
        Action playIntoTrap = () =>
        {
            GameObject trap = Only("Trap", 1);
            Click("Start");
            Steer(() => !Game.gameStarted);
            Engine.Frame();
            Assert.True(trap.GetComponent<Animator>().GetBool("TrapTrigger"));
        };
        Launch();
        // Signed in, so the achievement line checked below is expected in the log.
        Click("GooglePlay");
        GameObject ball = Game.character.gameObject;
        playIntoTrap();
        Assert.False(ball.activeInHierarchy);
        Transform pieces = GameObject.FindWithTag("DistructedBall").transform;
        // Every piece under the object tagged DistructedBall must have been pushed faster than 1
        // unit a second.
        for (int i = 0; i < pieces.childCount; i++)
        {
            Assert.True(pieces.GetChild(i).GetComponent<Rigidbody>().velocity.magnitude > 1f);
        }
        Assert.Contains("Achievement ACHIEVEMENT_DIE_THROUGH_TRAP_ID: 1 steps", log.ToString());

        PlayerPrefs.SetInt("LastBall", 3);
        // -151.2 is two steps of -75.6 from 0; -75.6 is the offset the other tests expect for ball
        // 2, and this one is saved for ball 3.
        PlayerPrefs.SetFloat("ballX", -151.2f);
        Launch();
        GameObject iceBlock = Game.character.gameObject;
        Assert.Equal("IceBlock", iceBlock.name);
        playIntoTrap();
        Assert.False(iceBlock.activeInHierarchy);
        Assert.Null(GameObject.FindWithTag("DistructedBall"));
    }

    [Fact]
    public void TheShopShowsEachBallInTurn()
    {
        Launch();
        BallShop shop = Shop;
        // A swipe before the shop is opened must leave the first ball and the row at x 0.
        Drag(-200f, 0f, () => { });
        Program.Frames(60);
        Assert.Equal(1, shop.currentBall);
        Assert.Equal(0f, shop.allBallsParent.transform.position.x);

        Click("Shop");
        // Opening the shop shows the first three balls, and the left arrow is hidden at the first
        // ball.
        Assert.All(Enumerable.Range(0, 3), i => Assert.True(shop.allBallsParent.transform.GetChild(i).gameObject.activeSelf));
        Assert.False(shop.ArrowLeft.activeSelf);

        Click("ArrowRight");
        Program.Frames(60);
        Assert.Equal(2, shop.currentBall);
        // The holder moves -1000 per ball, so ball 2 sits at -1000 and ball 3 at -2000; the row of
        // balls sits at -75.6 for ball 2.
        Assert.Equal(-1000f, shop.itemholder.transform.localPosition.x);
        Assert.Equal(-75.6f, shop.allBallsParent.transform.position.x, 3);
        Assert.True(shop.ArrowLeft.activeSelf);

        Drag(-200f, 0f, () => { });
        Program.Frames(60);
        Assert.Equal(3, shop.currentBall);
        Assert.Equal(-2000f, shop.itemholder.transform.localPosition.x);
        Assert.False(shop.ArrowRight.activeSelf);
    }

    [Fact]
    public void BuyingTakesThePriceOnlyOnceAndOnlyWhenThereIsEnough()
    {
        // 120 crystals pay for ball 2 (120 - 50 = 70) but then fall short of ball 3's 100.
        PlayerPrefs.SetInt("CrystalScore", 120);
        Launch();
        Click("GooglePlay");
        Click("Shop");
        Click("ArrowRight");
        Program.Frames(60);
        Click("Buy2");
        Assert.Equal(70, PlayerPrefs.GetInt("CrystalScore"));
        Assert.Equal("70", TextOf("ShopCrystals"));
        Assert.Equal("Select", TextOf("Buy2Price"));
        Assert.Contains("Analytics: Ball bought: FireBall", log.ToString());
        Assert.Contains("Achievement ACHIEVEMENT_UNLOCK_THE_FIREBALL_ID: 100%", log.ToString());
        Assert.Contains("Achievement ACHIEVEMENT_UNLOCK_ALL_ID: 20 steps", log.ToString());
        // A second click on a bought ball must not charge again.
        Click("Buy2");
        Assert.Equal(70, PlayerPrefs.GetInt("CrystalScore"));

        Click("ArrowRight");
        Program.Frames(60);
        Click("Buy3");
        Assert.Equal(70, PlayerPrefs.GetInt("CrystalScore"));
        Assert.Equal("100", TextOf("Buy3Price"));
        // The key "103" stays unset, which GetInt reads as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("103"));
    }

    [Theory]
    [InlineData("Select")]
    [InlineData("Back")]
    [InlineData("Escape")]
    public void TheShopIsLeftOnlyWithABoughtBall(string exit)
    {
        // 50 crystals match ball 2's price in the buying test, enough for it and nothing more.
        PlayerPrefs.SetInt("CrystalScore", 50);
        Launch();
        BallShop shop = Shop;
        Click("Shop");
        Click("ArrowRight");
        Program.Frames(60);
        // Leaving while an unbought ball is shown is refused with a message, and the shop stays
        // open.
        Click("Back");
        Assert.Equal("Please choose a purchased Ball", TextOf("Message"));
        Assert.True(shop.inShop);

        Click("Buy2");
        if (exit == "Escape")
        {
            // Escape goes through the engine's key input and needs a frame to be read.
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
        }
        else
        {
            Click(exit);
        }
        Assert.False(shop.inShop);
        Assert.False(shop.topBar.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LastBall"));
        Assert.Equal(-75.6f, PlayerPrefs.GetFloat("ballX"), 3);
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => shop.allBallsParent.transform.GetChild(i).gameObject.activeSelf));
    }

    [Fact]
    public void ANewLaunchBringsBackTheSavedBallWhereItWasLeft()
    {
        PlayerPrefs.SetInt("CrystalScore", 50);
        Launch();
        Click("Shop");
        Click("ArrowRight");
        Program.Frames(60);
        // Buys and selects ball 2; the relaunch below checks what that saved choice restores.
        Click("Buy2");
        Click("Select");

        Launch();
        CharController ball = Game.character;
        Assert.Equal("FireBall", ball.name);
        Assert.True(ball.enabled && ball.gameObject.activeSelf);
        // The ball itself sits at world x 0 while the holder keeps ball 2's slot at -1000.
        Assert.Equal(0f, ball.transform.position.x, 3);
        Assert.Equal(-1000f, Shop.itemholder.transform.localPosition.x);
        Click("Start");
        Program.Frames(5);
        // Five frames after Start the ball has moved forward and is still above y 0.
        Assert.True(ball.transform.position.z > 0.1f && ball.transform.position.y > 0f);
    }

    [Fact]
    public void SettingsAreSavedAndApplied()
    {
        // A saved level 2 is applied at launch, and its button is disabled.
        PlayerPrefs.SetInt("GraphicSetting", 2);
        Launch();
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.False(GameObject.Find("High").GetComponent<Button>().interactable);
        Click("Medium");
        Assert.Equal(1, PlayerPrefs.GetInt("GraphicSetting"));
        Click("Low");
        Assert.Equal(0, PlayerPrefs.GetInt("GraphicSetting"));
        Assert.Equal(0, QualitySettings.GetQualityLevel());

        Click("SoundOff");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        // Turning sound off saves Sound = 1 and removes the AudioManager object; turning it on
        // deletes the key.
        Assert.Null(GameObject.Find("AudioManager"));
        Click("Start");
        Tap();
        Assert.DoesNotContain("Sound:", log.ToString());
        Click("SoundOn");
        Assert.False(PlayerPrefs.HasKey("Sound"));
        Tap();
        Assert.Contains("Sound: LeftWay", log.ToString());

        Click("YouTube");
        Click("Twitter");
        Assert.Contains("OpenURL: https://www.youtube.com/channel/YOUR_CHANNEL_ID", log.ToString());
        Assert.Contains("OpenURL: https://twitter.com/example_account", log.ToString());
    }

    [Fact]
    public void TheGooglePlayButtonSignsInAndOut()
    {
        Launch();
        SettingsManager settings = Object.FindObjectOfType<SettingsManager>();
        Click("GooglePlay");
        Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
        Assert.Equal("connected", TextOf("GooglePlayStatus"));
        // Color is a struct, so Assert.Equal compares its four channels.
        Assert.Equal(settings.connectedColor, settings.googlePlayLoginBtn.image.color);
        Click("GooglePlay");
        Assert.False(PlayGamesPlatform.Instance.IsAuthenticated());
        Assert.Equal("disconnected", TextOf("GooglePlayStatus"));
        Assert.Equal(settings.disconnectedColor, settings.googlePlayLoginBtn.image.color);
    }

    [Fact]
    public void TheRewardedVideoAddsCrystals()
    {
        PlayerPrefs.SetInt("CrystalScore", 5);
        Launch();
        Click("VideoReward");
        // 5 saved plus a finished video's 50 gives 55.
        Assert.Equal(55, PlayerPrefs.GetInt("CrystalScore"));
        Assert.Equal("55", TextOf("Crystals"));
        Assert.NotNull(GameObject.Find("CompleteMessage"));
        Assert.Null(GameObject.Find("VideoReward"));
        Assert.NotNull(GameObject.Find("Start"));

        // A video that is not ready, is skipped or fails gives nothing and leaves Start to press.
        foreach (var (ready, result) in new[] { (false, ShowResult.Finished), (true, ShowResult.Skipped), (true, ShowResult.Failed) })
        {
            Advertisement.Ready = ready;
            Advertisement.Result = result;
            // The saved 55 carries over each relaunch, so any payout would show up as a larger
            // count.
            Launch();
            Click("VideoReward");
            Assert.Equal(55, PlayerPrefs.GetInt("CrystalScore"));
            Assert.NotNull(GameObject.Find("Start"));
        }
    }

    [Fact]
    public void AdsLoadAtLaunchUnlessNoAdsWasBought()
    {
        Launch();
        Assert.Contains("AppLovin: banner shown", log.ToString());
        Assert.Contains("AppLovin: interstitial loaded", log.ToString());

        PlayerPrefs.SetInt("NoAds", 1);
        // Cleared so that the absence checks see only the second launch's lines.
        log.GetStringBuilder().Clear();
        Launch();
        Assert.DoesNotContain("AppLovin: banner shown", log.ToString());
        Assert.DoesNotContain("AppLovin: interstitial loaded", log.ToString());
    }

    /// <summary>
    /// Each row gives the drag offsets, then how many checked frames must report a left or a right
    /// swipe: a long sideways drag reports once, a short one (40) or a mostly vertical one (30,
    /// 200) not at all.
    /// </summary>
    [Theory]
    [InlineData(-200f, 0f, 1, 0)]
    [InlineData(200f, 0f, 0, 1)]
    [InlineData(40f, 0f, 0, 0)]
    [InlineData(30f, 200f, 0, 0)]
    public void ADragIsOneSwipeOnlyWhenLongAndSideways(float dx, float dy, int lefts, int rights)
    {
        Launch();
        Swipe swipe = Object.FindObjectOfType<Swipe>();
        int left = 0, right = 0;
        Drag(dx, dy, () =>
        {
            // Counts frames, so a swipe flag that stayed set over several frames would break an
            // expected count of one.
            left += swipe.SwipeLeft ? 1 : 0;
            right += swipe.SwipeRight ? 1 : 0;
        });
        Assert.Equal(lefts, left);
        Assert.Equal(rights, right);
    }

    [Fact]
    public void TrapsComeOnlyPastTheFirstStretchAndNeverWithACrystal()
    {
        Launch();
        Road road = Road;
        Func<GameObject, string, bool> on = (part, child) => part.transform.Find(child).gameObject.activeSelf;
        for (int i = 0; i < 100; i++)
        {
            road.CreateNewRoadPart();
        }
        // While isBuilded is false, none of 100 new parts shows a trap.
        Assert.DoesNotContain(road.roads, part => on(part, "Trap"));

        road.isBuilded = true;
        for (int i = 0; i < 200; i++)
        {
            road.CreateNewRoadPart();
        }
        Assert.Contains(road.roads, part => on(part, "Trap"));
        // After isBuilded is set, 200 more parts include at least one trap, and no part shows a
        // trap and a crystal together.
        Assert.DoesNotContain(road.roads, part => on(part, "Trap") && on(part, "Crystal"));
    }
}
