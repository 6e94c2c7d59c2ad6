// The game's scene, built in code as Unity would load it from the scene file: plain objects, no art, fields
// wired as the inspector would.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds every object of the scene at the root or under a parent, then fills the scripts' fields
/// by hand. Objects are looked up later by name (Program.Click, GameObject.Find) and by child order
/// (GetChild), so renaming or reordering here changes what those lookups reach.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Tiles go on this layer and each ball's whatIsGround mask is 1 &lt;&lt; 8 = 256, so both uses
    /// must change together.
    /// </summary>
    public const int GroundLayer = 8;

    public static void Build()
    {
        // Prefabs wait under an inactive holder; Instantiate gives live copies.
        GameObject prefabs = Child(null, "Prefabs", Vector3.zero);
        // Engine.Live only collects objects whose own active flag and every parent's flag are on,
        // so nothing under this holder is awakened, started or updated.
        prefabs.SetActive(false);
        GameObject roadPart = Ground(prefabs, "RoadPart");
        roadPart.AddComponent<Rigidbody>().isKinematic = true;
        // The trigger sits 0.5 above the tile top and is 1 tall, so it spans from the tile top to
        // 1 above it over the tile's full 0.7 by 0.7 footprint.
        Trigger(roadPart, "RoadTrigger", 0.5f, new Vector3(0.7f, 1f, 0.7f));
        // Road.CreateNewRoadPart switches this on for about one part in four.
        Trigger(roadPart, "Crystal", 0.25f, new Vector3(0.3f, 0.3f, 0.3f)).SetActive(false);
        GameObject trap = Trigger(roadPart, "Trap", 0.1f, new Vector3(0.6f, 0.2f, 0.6f));
        trap.AddComponent<Animator>();
        // Road switches the trap on only after its isBuilded flag is set, and only on parts that
        // got no crystal.
        trap.SetActive(false);
        GameObject brokenBall = Child(prefabs, "BrokenBall", Vector3.zero);
        brokenBall.tag = "DistructedBall";
        for (int i = 0; i < 4; i++)
        {
            // i % 2 picks the x column and i / 2, by integer division, picks the z row: i = 0
            // gives (-0.1, 0.1, -0.1) and i = 3 gives (0.1, 0.1, 0.1), a 2 by 2 grid.
            Child(brokenBall, "Piece", new Vector3(i % 2 * 0.2f - 0.1f, 0.1f, i / 2 * 0.2f - 0.1f)).AddComponent<Rigidbody>();
        }

        // The start tile is not added to Road.roads, so Program.Screen marks it separately.
        Ground(null, "StartTile");
        Road road = Child(null, "Road", Vector3.zero).AddComponent<Road>();
        road.roadPrefab = roadPart;
        // Starting from the origin, the first part lands at (0.707, 0, 0.707) or (-0.707, 0,
        // 0.707), one diagonal step from the start tile.
        road.lastPos = Vector3.zero;

        GameObject managers = Child(null, "Managers", Vector3.zero);
        GameManager gameManager = managers.AddComponent<GameManager>();
        BallShop ballShop = managers.AddComponent<BallShop>();
        SaveBall saveBall = managers.AddComponent<SaveBall>();
        managers.AddComponent<Swipe>();
        SettingsManager settings = managers.AddComponent<SettingsManager>();
        Ads ads = managers.AddComponent<Ads>();
        managers.AddComponent<AdMob>();

        GameObject balls = Child(null, "Balls", Vector3.zero);
        string[] ballNames = { "Ball", "FireBall", "IceBlock" };
        for (int i = 0; i < ballNames.Length; i++)
        {
            // The balls sit 75.6 apart on x: 0, 75.6 and 151.2.
            GameObject ball = Child(balls, ballNames[i], new Vector3(75.6f * i, 0.25f, 0f));
            // Turning 45 degrees about y lines the ball's local axes up with the road's diagonal
            // steps.
            ball.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
            ball.AddComponent<Rigidbody>().useGravity = false;
            // The cube is 0.5 on a side and centred 0.25 up, so its bottom rests at y = 0, the
            // tile top, where the contact point below is placed.
            ball.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            Distruction distruction = ball.AddComponent<Distruction>();
            distruction.destroyedVersion = brokenBall;
            CharController controller = ball.AddComponent<CharController>();
            // A disabled script gets neither Start nor any Update from Engine.Frame until
            // something enables it.
            controller.enabled = false;
            // Ball and FireBall count as balls; only FireBall is a fire ball, and only IceBlock
            // has particles.
            controller.isBall = i < 2;
            controller.isFireBall = i == 1;
            controller.hasParticles = i == 2;
            controller.whatIsGround = 1 << GroundLayer;
            controller.isFalling = true;
            controller.distruction = distruction;
            controller.rayStart = Child(ball, "RayStart", Vector3.zero).transform;
            controller.contactPoint = Child(ball, "ContactPoint", new Vector3(0f, -0.25f, 0f)).transform;
            // Only the plain Ball starts active.
            ball.SetActive(i == 0);
            // Entries follow child order under Balls: IDs 101, 102 and 103, prices 0, 50 and 100.
            ballShop.ballList.Add(new Balls { ballName = ballNames[i], ballPrefab = ball, ballID = 101 + i, ballPrice = 50 * i });
        }
        // Child 1 is FireBall. Because FireBall starts inactive, RotateBall's Awake, which caches
        // this Rigidbody, runs only once FireBall is switched on, well after the Rigidbody is
        // added.
        GameObject fire = Child(balls.transform.GetChild(1).gameObject, "Fire", Vector3.zero);
        fire.AddComponent<RotateBall>();
        fire.AddComponent<Rigidbody>().useGravity = false;

        GameObject mainCamera = Child(null, "Main Camera", Vector3.zero);
        FollowCam camFollow = mainCamera.AddComponent<FollowCam>();
        // Program.Screen subtracts this offset from the camera's position to get the point being
        // followed.
        camFollow.offset = new Vector3(-5f, 8f, -5f);
        GameObject light = Child(null, "Light", Vector3.zero);
        light.AddComponent<FollowCam1>().offset = new Vector3(0f, 5f, 0f);
        GameObject iceParticles = Child(null, "IceParticles", Vector3.zero);
        FollowIceBlock followIceBlock = iceParticles.AddComponent<FollowIceBlock>();
        // Child 2 is IceBlock.
        followIceBlock.target = balls.transform.GetChild(2);
        ParticleManagerIceBlock particles = iceParticles.AddComponent<ParticleManagerIceBlock>();
        particles.particles = Child(iceParticles, "Particles", Vector3.zero);
        GameObject audio = Child(null, "AudioManager", Vector3.zero);
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        // AudioManager.Play matches by object name, so these names are the strings that callers
        // must pass.
        audioManager.sounds = new[] { Sound(audio, "LeftWay"), Sound(audio, "RightWay"), Sound(audio, "CollectCrystal"), Sound(audio, "Trap") };

        GameObject canvas = Child(null, "Canvas", Vector3.zero);
        // Program.Click finds buttons by object name, so each name given to Btn is also its click
        // command.
        gameManager.startGameBtn = Btn(canvas, "Start", gameManager.StartGame);
        gameManager.videoRewardBtn = Btn(canvas, "VideoReward", ads.ShowRewardedAd);
        Btn(canvas, "Shop", gameManager.ShopEnter);
        gameManager.scoreText = Txt(canvas, "Score", "0");
        gameManager.crystalText = Txt(canvas, "Crystals", "0");
        settings.lowGraphicBtn = Btn(canvas, "Low", settings.OnLowGraphicBtn);
        settings.mediumGraphicBtn = Btn(canvas, "Medium", settings.OnMediumGraphicBtn);
        settings.highGraphicBtn = Btn(canvas, "High", settings.OnHighGraphicBtn);
        settings.soundOnBtn = Btn(canvas, "SoundOn", settings.OnSoundOnBtn);
        settings.soundOffBtn = Btn(canvas, "SoundOff", settings.OnSoundOffBtn);
        settings.audioManager = audio;
        settings.googlePlayLoginBtn = Btn(canvas, "GooglePlay", settings.OnGooglePlayLoginBtn);
        settings.googlePlayConnectedText = Txt(canvas, "GooglePlayStatus", "");
        settings.connectedColor = new Color(0f, 1f, 0f, 1f);
        settings.disconnectedColor = new Color(1f, 0f, 0f, 1f);
        Btn(canvas, "YouTube", settings.YouTubeLinkBtn);
        Btn(canvas, "Twitter", settings.TwitterLinkBtn);

        // The shop's own controls show only with its top bar.
        GameObject topBar = Child(canvas, "TopBar", Vector3.zero);
        ballShop.topBar = topBar;
        ballShop.crystalTextShop = Txt(topBar, "ShopCrystals", "");
        ballShop.currentballText = Txt(topBar, "CurrentBall", "");
        ballShop.vectoreMoveText = Txt(topBar, "VectorMove", "");
        // This object is made with a RectTransform rather than through Child, because SaveBall
        // takes its RectTransform.
        GameObject itemHolder = new GameObject("ItemHolder", typeof(RectTransform));
        itemHolder.transform.SetParent(topBar.transform);
        ballShop.itemholder = itemHolder;
        saveBall.itemholder = itemHolder.GetComponent<RectTransform>();
        for (int i = 0; i < ballShop.ballList.Count; i++)
        {
            // This makes one button per ball, Buy1 to Buy3, each holding a price text with a
            // crystal image below it.
            Button buy = Btn(itemHolder, "Buy" + (i + 1), ballShop.buyBallBtn);
            Child(Txt(buy.gameObject, "Buy" + (i + 1) + "Price", "").gameObject, "CrystalImage", Vector3.zero).AddComponent<Image>();
            ballShop.ballList[i].ballBuyButton = buy.gameObject;
        }
        Btn(topBar, "Select", ballShop.selectBallBtn);
        ballShop.ArrowLeft = Btn(topBar, "ArrowLeft", ballShop.LeftArrowButton).gameObject;
        ballShop.ArrowRight = Btn(topBar, "ArrowRight", ballShop.RightArrowButton).gameObject;
        // GameManager.ShopEnter turns the top bar and the back button on, and ShopExit turns them
        // off again.
        topBar.SetActive(false);
        ballShop.backMenuBtn = Btn(canvas, "Back", ballShop.BackMenuBtn).gameObject;
        ballShop.backMenuBtn.SetActive(false);

        gameManager.messageNote = Child(canvas, "MessageNote", Vector3.zero);
        Txt(gameManager.messageNote, "Message", "");
        gameManager.messageNote.SetActive(false);
        ads.CompleteMessage = Child(canvas, "CompleteMessage", Vector3.zero);
        Txt(ads.CompleteMessage, "Reward", "Reward received");
        gameManager.anim = ads.CompleteMessage.AddComponent<Animator>();
        ads.CompleteMessage.SetActive(false);
        ads.rewardCrystal = 50;
        gameManager.camAnim = mainCamera.AddComponent<Animator>();

        ballShop.allBallsParent = balls;
        // This source is a root object outside AudioManager.sounds, so BallShop must play it
        // directly.
        ballShop.swishAudio = Sound(null, "Swish");
        saveBall.allBallParentsObject = balls;
        saveBall.cameraObject = mainCamera;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        if (parent != null)
        {
            // With no parent, the object stays at the root and localPosition is its world
            // position.
            child.transform.SetParent(parent.transform);
        }
        child.transform.localPosition = localPosition;
        return child;
    }

    // A solid tile on the ground layer, 0.7 x 1 x 0.7, its top at the object's height.
    static GameObject Ground(GameObject parent, string name)
    {
        GameObject tile = Child(parent, name, Vector3.zero);
        tile.layer = GroundLayer;
        BoxCollider box = tile.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, -0.5f, 0f);
        // A diagonal neighbour's centre is 0.707 away on both x and z, so adjacent 0.7 tiles
        // nearly meet corner to corner, with a 0.007 gap.
        box.size = new Vector3(0.7f, 1f, 0.7f);
        return tile;
    }

    // A trigger child whose tag is its name.
    static GameObject Trigger(GameObject parent, string name, float height, Vector3 size)
    {
        GameObject trigger = Child(parent, name, new Vector3(0f, height, 0f));
        // Callers rely on this: Crystal, Trap and RoadTrigger are told apart by tag.
        trigger.tag = name;
        BoxCollider box = trigger.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return trigger;
    }

    static AudioSource Sound(GameObject parent, string name)
    {
        return Child(parent, name, Vector3.zero).AddComponent<AudioSource>();
    }

    static Button Btn(GameObject parent, string name, UnityAction onClick)
    {
        GameObject gameObject = Child(parent, name, Vector3.zero);
        gameObject.AddComponent<Image>();
        Button button = gameObject.AddComponent<Button>();
        // The listener is the bound method itself, so clicking calls it on the instance that was
        // wired here.
        button.onClick.AddListener(onClick);
        return button;
    }

    static Text Txt(GameObject parent, string name, string text)
    {
        Text label = Child(parent, name, Vector3.zero).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
