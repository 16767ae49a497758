// The host's part: the scenes that the scripts load by name, built in code with just the objects
// the scripts need and their fields wired as a scene file would.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Holoville.HOTween.Path;
using Prime31;
using Rooster;
using StandIn;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Each layer number is used both as a GameObject layer and as a mask bit. For example, Ground
    /// 8 gives 1 &lt;&lt; 8 = 256, and the player's platform mask 1 &lt;&lt; 8 | 1 &lt;&lt; 11 is
    /// 256 + 2048 = 2304.
    /// </summary>
    const int Ground = 8, Enemy = 9, EnemyHead = 10, Lock = 11, PlayerLayer = 12, Item = 13;
    /// <summary>
    /// SoundManager looks up clips by these names, so each becomes an AudioClip with only its name
    /// set. A name the scripts play that is missing here makes the lookup throw.
    /// </summary>
    static readonly string[] Clips = { "menu", "theme", "starman", "kick", "enm_die", "1up", "powerup", "jump", "fire", "pipe", "mariodie", "stage_clear", "firework" };

    /// <summary>
    /// Only the menu's ad objects take adService. MapScene's builder adds nothing, and the two
    /// more-games scenes share one builder that differs only in screen type.
    /// </summary>
    public static void Register(string adService)
    {
        Engine.Register("MenuScene", () => Menu(adService));
        Engine.Register("MainGameScene", Stage);
        Engine.Register("MapScene", () => { });
        Engine.Register("MoreGameLandscape", () => MoreGames(ScreenType.HORIZONTAL));
        Engine.Register("MoreGamePotrait", () => MoreGames(ScreenType.VERTICAL));
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are offsets from the parent. Without a
    /// parent they place the object in the scene directly.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// A trigger box reports overlaps without blocking, while the default solid box collides.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A kinematic body is moved by scripts rather than by gravity and forces. Enemies on a path,
    /// the player and the lock platform get one.
    /// </summary>
    static Rigidbody2D Body(GameObject go, bool kinematic = false)
    {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.isKinematic = kinematic;
        return body;
    }

    static tk2dButton Button(string name, GameObject parent, float x)
    {
        return Make(name, x, 0, parent).AddComponent<tk2dButton>();
    }

    /// <summary>
    /// Both the menu and the stage call this, since each scene builds its own SoundManager with the
    /// full clip list.
    /// </summary>
    static void Sound()
    {
        Make("SoundManager").AddComponent<SoundManager>().clips = Clips.Select(c => new AudioClip { name = c }).ToArray();
    }

    /// <summary>
    /// The popups are parked here, 10000 units out on every axis, out of view of the scene's
    /// objects.
    /// </summary>
    static Vector3 Off
    {
        get { return Vector3.one * 10000; }
    }

    /// <summary>
    /// The four menu buttons sit 2 units apart and the logo sits 3 above them. The music and sound
    /// buttons also carry the sprites the manager holds for them.
    /// </summary>
    static void Menu(string adService)
    {
        MenuManager menu = Make("MenuManager").AddComponent<MenuManager>();
        menu.btnPlay = Button("btnPlay", menu.gameObject, 0);
        menu.btnMoreGames = Button("btnMoreGames", menu.gameObject, 2);
        menu.btnMusic = Button("btnMusic", menu.gameObject, 4);
        menu.btnSound = Button("btnSound", menu.gameObject, 6);
        menu.spriteMusic = menu.btnMusic.gameObject.AddComponent<tk2dSprite>();
        menu.spriteSound = menu.btnSound.gameObject.AddComponent<tk2dSprite>();
        menu.logo = Make("Logo", 0, 3, menu.gameObject).transform;
        Sound();

        GameObject ads = Make("RoosterCrossAdManager");
        RoosterCrossAdManager cross = ads.AddComponent<RoosterCrossAdManager>();
        cross.gameId = "platformer";
        cross.adServiceUrl = adService;
        cross.mScene = "MenuScene";
        // The cross-ad manager and the HTTP client share one object, and both point at the same ad
        // service address.
        ads.AddComponent<HTTPClientMain>().url = adService;

        RoosterPopupNewGame newGame = Make("RoosterPopupNewGame").AddComponent<RoosterPopupNewGame>();
        newGame.image = Make("NewGameImage", 0, 0, newGame.gameObject).AddComponent<UITexture>();
        newGame.transform.localPosition = Off;
        RoosterPopupUpgrade upgrade = Make("RoosterPopupUpgrade").AddComponent<RoosterPopupUpgrade>();
        upgrade.txtDescription = Make("Description", 0, 0, upgrade.gameObject).AddComponent<UILabel>();
        upgrade.transform.localPosition = Off;
        GameObject banner = Make("Banner", 0, -4);
        RoosterAdBanner ad = banner.AddComponent<RoosterAdBanner>();
        ad.image = banner.AddComponent<UITexture>();
        RoosterPopupExit exit = Make("RoosterPopupExit").AddComponent<RoosterPopupExit>();
        // The exit popup is handed the banner's RoosterAdBanner, not the banner object.
        exit.ad = ad;
        exit.transform.localPosition = Off;
    }

    static void MoreGames(ScreenType screenType)
    {
        MoreGameManager more = Make("MoreGameManager").AddComponent<MoreGameManager>();
        more.screenType = screenType;
        more.grid = Make("Grid", 0, 0, more.gameObject).AddComponent<UIGrid>();
        // The vertical list gets a single column with cells 200 apart. The horizontal list keeps
        // the grid's own cell values.
        if (screenType == ScreenType.VERTICAL)
        {
            more.grid.cellWidth = 0;
            more.grid.cellHeight = 200;
        }
        // Both templates are built whatever the screen type, and the name label sits 60 units
        // below the icon.
        more.item = Template("MoreGameItem");
        more.itemP = Template("MoreGameItemP");
    }

    static MoreGameItem Template(string name)
    {
        GameObject go = Make(name);
        Engine.Prefab(go);
        MoreGameItem item = go.AddComponent<MoreGameItem>();
        item.txtName = Make("Name", 0, -60, go).AddComponent<UILabel>();
        item.image = Make("Icon", 0, 0, go).AddComponent<UITexture>();
        return item;
    }

    /// <summary>
    /// Solids default to the Ground layer, which both the player's and the enemies' platform masks
    /// include. The lock platform passes Lock instead.
    /// </summary>
    static GameObject Solid(string name, float x, float y, float w, float h, int layer = Ground)
    {
        GameObject go = Make(name, x, y, null, "Untagged", layer);
        Box(go, w, h);
        return go;
    }

    /// <summary>
    /// Triggers stay on layer 0, so they are told apart by their tags.
    /// </summary>
    static GameObject Trigger(string name, float x, float y, float w, float h, string tag, GameObject parent = null)
    {
        GameObject go = Make(name, x, y, parent, tag);
        Box(go, w, h, true);
        return go;
    }

    /// <summary>
    /// The stage runs left to right along x: wall at 10, jump pad 16, trap 20, ledge 26, path enemy
    /// 31–35, lock platform 42, pipes 46 and 50, finish 66, end wall 70.5. A room below sits around
    /// x 85, y -10.
    /// </summary>
    static void Stage()
    {
        Sound();
        GameObject background = Make("Background");
        Make("GameManager").AddComponent<GameManager>().background = background;

        // Ground spans x -10 to 54 and Ground2 spans 56 to 70, both with their top at y 0.
        // AreaDie, 200 wide at y -20, lies below the 2-unit gap between them and below everything
        // else.
        Solid("Ground", 22, -0.5f, 64, 1);
        Solid("Ground2", 63, -0.5f, 14, 1);
        Solid("Wall", 10, 0.6f, 1, 1.2f);
        Solid("Ledge", 26, 1.8f, 4, 0.4f);
        Solid("EndWall", 70.5f, 2, 1, 4);
        Solid("UnderGround", 85, -10.5f, 20, 1);
        Trigger("AreaDie", 60, -20, 200, 2, "AreaDie");

        Player player = MakePlayer();

        // This enemy stands on the ground, since its 0.8-high box centred at 0.4 rests on y 0. The
        // WalkRevert enemy at 2.4 rests on the ledge, whose top is at 1.8 + 0.2 = 2.0.
        EnemyMove walk = MakeEnemy("EnemyWalk", EnemyType.Walk, 12, 0.4f, null);
        walk.speed = 1.5f;
        MakeEnemy("EnemyWalkRevert", EnemyType.WalkRevert, 27, 2.4f, null);
        GameObject tree = Make("EnemyTree", 33, 3);
        // As a child of EnemyTree at 33,3 with offset 0,0, this enemy starts at 33,3 on a path
        // from x 31 to 35. It gets a kinematic body, and the AreaStop at 38 is given it.
        EnemyMove byPath = MakeEnemy("EnemyByPath", EnemyType.ByPath, 0, 0, tree);
        byPath.hoPath = tree.AddComponent<HOPath>();
        byPath.hoPath.Points = new[] { new Vector3(31, 3), new Vector3(35, 3) };
        byPath.speed = 2;
        Trigger("AreaStop", 38, 1, 2, 2, "AreaStop").AddComponent<AreaStop>().enemyMove = byPath;

        MakeItem<ItemLife>("Life", 3, "Life");
        MakeItem<ItemBullet>("Bullet", 5, "Bullet").PlatformLayerMask = 1 << Ground;
        MakeItem<ItemStar>("Star", 7, "Star");
        Trigger("Trap", 20, 0.25f, 0.8f, 0.5f, "Traps").AddComponent<TrapFire>();
        GameObject jumpPad = Trigger("JumpPad", 16, 0.2f, 1, 0.4f, "Jump");
        jumpPad.AddComponent<JumpPop>();
        jumpPad.AddComponent<tk2dSpriteAnimator>();

        // On the Lock layer, the platform stops the player through both its platform mask and
        // layermaskLock. Its kinematic body holds it in place until PlatformDrop makes it dynamic.
        GameObject lockPlatform = Solid("LockPlatform", 42, 2, 2, 0.4f, Lock);
        lockPlatform.tag = "LockPlatform";
        lockPlatform.AddComponent<PlatformDrop>();
        Body(lockPlatform, true);

        // The light point is at the ground view's height and the dark point is in the underground
        // room. The deep hole hands the dark point to the camera along with the exit just above
        // UnderGround's top at -10.
        CameraPoint light = Make("LightPoint", 0, 3).AddComponent<CameraPoint>();
        CameraPoint dark = Make("DarkPoint", 85, -7).AddComponent<CameraPoint>();
        dark.bgType = BgType.Dark;
        Solid("DeepPipe", 46, 0.75f, 1.6f, 1.5f);
        // The hole trigger, centred at 1.7, sits on the pipe top at 0.75 + 0.75 = 1.5.
        DeepHole hole = Trigger("DeepHole", 46, 1.7f, 1, 0.4f, "DeepHole").AddComponent<DeepHole>();
        hole.outObj = Make("DeepHoleExit", 85, -9.5f).transform;
        hole.pointCamera = dark;
        hole.type = DeepOutType.Down;
        Solid("RespawnPipe", 50, 0.75f, 1.6f, 1.5f);
        // The respawn trigger carries a Finish with only stage set, and none of the path, flag or
        // effects of the real finish.
        Trigger("Respawn", 50, 1.7f, 1, 0.4f, "Respawn").AddComponent<Finish>().stage = "1-2";

        Finish finish = Trigger("Finish", 66, 1.5f, 0.4f, 3, "Finish").AddComponent<Finish>();
        finish.stage = "1-2";
        finish.path = finish.gameObject.AddComponent<HOPath>();
        finish.path.Points = new[] { new Vector3(0, -2) };
        finish.flag = Make("Flag", 0, 1.2f, finish.gameObject).transform;
        finish.effectList = new List<ParticleSystem>();
        // Fireworks go at x i - 2.5 from the finish, giving -1.5, -0.5, 0.5 and 1.5. They start
        // inactive.
        for (int i = 1; i <= 4; i++)
        {
            GameObject firework = Make("Firework" + i, i - 2.5f, 4, finish.gameObject);
            firework.SetActive(false);
            finish.effectList.Add(firework.AddComponent<ParticleSystem>());
        }

        SmoothFollow follow = Make("Camera", 0, 3).AddComponent<SmoothFollow>();
        follow.target = player.transform;
        follow.cameraPoint = light;
        // Parented to the camera, this 24 by 20 trigger moves with the view.
        Trigger("ActiveEnemies", 0, 0, 24, 20, "ActiveEnemies", follow.gameObject);

        GameObject pause = Make("PauseManager");
        PauseManager pauseManager = pause.AddComponent<PauseManager>();
        pauseManager.buttonResume = Button("btnResume", pause, 0);
        pauseManager.buttonRestart = Button("btnRestart", pause, 2);
        pauseManager.buttonMenu = Button("btnMenu", pause, 4);
        // The panel starts inactive, and ControllerManager's pause button activates it before
        // calling Show.
        pause.SetActive(false);

        GameObject controls = Make("ControllerManager");
        ControllerManager controller = controls.AddComponent<ControllerManager>();
        controller.player = player;
        controller.pauseManager = pauseManager;
        controller.btnLeft = Button("btnLeft", controls, 0);
        controller.btnRight = Button("btnRight", controls, 1);
        controller.btnDown = Button("btnDown", controls, 2);
        controller.btnJumpLow = Button("btnJumpLow", controls, 3);
        controller.btnJumpHigh = Button("btnJumpHigh", controls, 4);
        controller.btnFire = Button("btnFire", controls, 5);
        controller.btnPause = Button("btnPause", controls, 6);

        // PoolUtils finds prefabs by name, so spawns of "PlayerBullet" and "HudText" must match
        // these names. The bullet gets a dynamic body of mass 0.25, and its hits are masked to
        // Ground.
        GameObject bullet = Make("PlayerBullet", 0, 0, null, "BulletPlayer");
        Engine.Prefab(bullet);
        Bullets bullets = bullet.AddComponent<Bullets>();
        bullets.moveSpeed = 6;
        bullets.layerMask = 1 << Ground;
        bullet.AddComponent<tk2dSprite>();
        bullet.AddComponent<Renderer>();
        Box(bullet, 0.3f, 0.3f);
        Body(bullet).mass = 0.25f;
        GameObject hud = Make("HudText");
        Engine.Prefab(hud);
        hud.AddComponent<tk2dTextMesh>();
        Make("PoolUtils").AddComponent<PoolUtils>().prefabs = new[] { bullet, hud };
    }

    /// <summary>
    /// The player starts with its 1-high box resting on y 0. Its platform mask Ground | Lock is
    /// 2304. layerHeadEnemy is 1 &lt;&lt; 10 = 1024, the layer MakeEnemy puts each enemy's head on.
    /// Head and Protect start inactive.
    /// </summary>
    static Player MakePlayer()
    {
        GameObject go = Make("Player", 0, 0.5f, null, "Player", PlayerLayer);
        go.AddComponent<CharacterController2D>().platformMask = 1 << Ground | 1 << Lock;
        Box(go, 0.8f, 1, true);
        Body(go, true);
        go.AddComponent<Animator>();
        go.AddComponent<tk2dSpriteAnimator>();
        go.AddComponent<Renderer>();
        Player player = go.AddComponent<Player>();
        player.head = Make("Head", 0, 0.4f, go);
        player.head.SetActive(false);
        player.gunTip = Make("GunTip", 0.6f, 0.2f, go).transform;
        player.protect = Make("Protect", 0, 0, go);
        player.protect.SetActive(false);
        player.layermaskLock = 1 << Lock;
        player.layerHeadEnemy = 1 << EnemyHead;
        return player;
    }

    /// <summary>
    /// The solid 0.6 by 0.8 body reaches 0.4 above the centre. The head trigger spans 0.6 to 0.9
    /// above it, so it sits on top of the enemy rather than overlapping it.
    /// </summary>
    static EnemyMove MakeEnemy(string name, EnemyType type, float x, float y, GameObject parent)
    {
        GameObject go = Make(name, x, y, parent, "Enemy", Enemy);
        Box(go, 0.6f, 0.8f);
        Body(go, type == EnemyType.ByPath);
        go.AddComponent<tk2dSpriteAnimator>();
        EnemyMove enemy = go.AddComponent<EnemyMove>();
        enemy.enemyType = type;
        enemy.enemyName = name;
        enemy.score = 100;
        enemy.PlatformLayerMask = 1 << Ground;
        Box(Make("EnemyHead", 0, 0.75f, go, "EnemyHead", EnemyHead), 0.6f, 0.3f, true);
        return enemy;
    }

    /// <summary>
    /// Items start with their 0.8 box resting on y 0 and fall under gravity. The typed return lets
    /// the caller set fields, as the Bullet item does with its mask.
    /// </summary>
    static T MakeItem<T>(string name, float x, string tag) where T : ItemBase
    {
        GameObject go = Make(name, x, 0.4f, null, tag, Item);
        go.AddComponent<tk2dSprite>();
        go.AddComponent<tk2dSpriteAnimator>();
        go.AddComponent<Renderer>();
        Box(go, 0.8f, 0.8f);
        Body(go);
        T item = go.AddComponent<T>();
        item.score = 100;
        return item;
    }
}
