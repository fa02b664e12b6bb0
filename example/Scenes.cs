// The two scenes as their scene files would hold them (objects, components and inspector values),
// built in code since nothing here loads Unity's scene files. Art is blank placeholders.
using System;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Menu and GamePlay scenes in code and stands in for the physics engine's trigger
/// messages.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each scene name is tied to a builder that creates that scene's objects.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("Menu", Menu);
        Host.AddScene("GamePlay", GamePlay);
    }

    /// <summary>What the physics would do on contact: each side gets the message with the other's collider.</summary>
    public static void Touch(GameObject player, GameObject other, string message = "OnTriggerEnter2D")
    {
        player.SendMessage(message, other.GetComponent<Collider2D>());
        other.SendMessage(message, player.GetComponent<Collider2D>());
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", string layer = "Default", bool active = true)
    {
        // NameToLayer turns the layer name into its index; tag and layer are set before the object
        // gets a parent or any components.
        var g = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        g.transform.SetParent(parent);
        // An object made with active false starts inactive, and so do any children added under it
        // later, as with the Prefabs root.
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The setter runs right after AddComponent, so the inspector values are in place before the
    /// first frame's Start reads them.
    /// </summary>
    static T Add<T>(this GameObject g, Action<T> set = null) where T : Component
    {
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static Button Btn(string name, Transform parent) => Make(name, parent).Add<Button>();
    static Text Txt(string name, Transform parent) => Make(name, parent).Add<Text>();
    /// <summary>
    /// Names run from 1, for example Icons("heart", canvas, 3) gives heart1, heart2 and heart3.
    /// </summary>
    static GameObject[] Icons(string name, Transform parent, int n)
    {
        var icons = new GameObject[n];
        for (int i = 0; i < n; i++) icons[i] = Make(name + (i + 1), parent);
        return icons;
    }

    /// <summary>
    /// The skeleton's data holds the listed animations, so components can play them by the names
    /// set in their string fields.
    /// </summary>
    static SkeletonAnimation Skeleton(GameObject g, params Spine.Animation[] animations) =>
        g.Add<SkeletonAnimation>(s => s.skeletonData.AddRange(animations));

    static Spine.Animation Anim(string name, float duration = 0.5f) => new Spine.Animation { name = name, duration = duration };

    /// <summary>
    /// Both scenes get one, so Transition.Ins is available to CameraControl and to
    /// GameManager.LoadScene in either scene.
    /// </summary>
    static void AddTransition()
    {
        var g = Make("Transition");
        var ani = Skeleton(g, Anim("close"), Anim("open"));
        g.Add<Transition>(t => { t.ani = ani; t.aniClose = "close"; t.aniOpen = "open"; t.timeDelay = 0.5f; });
    }

    /// <summary>The 5 pages of 8 level buttons named 1-40; the last of a page is the boss.</summary>
    static PageInfo[] Pages(Transform parent)
    {
        var pages = new PageInfo[5];
        for (int p = 0; p < pages.Length; p++)
        {
            // The page's level array is sized in the setter, then each slot is filled in the loop
            // below.
            pages[p] = Make("Page" + (p + 1), parent).Add<PageInfo>(page => page.level = new GameObject[8]);
            for (int l = 0; l < 8; l++)
            {
                // The name is the level number across pages: for page p = 1 and slot l = 0 it is 1
                // * 8 + 0 + 1 = 9, and slots are 150 units apart along x.
                GameObject level = Make((p * 8 + l + 1).ToString(), pages[p].transform);
                level.transform.localPosition = new Vector3(l * 150, 0);
                GameObject parentStar = Make("stars", level.transform);
                level.Add<MapModel>(m =>
                {
                    // The button and image sit on the level object itself, and MapControl.LoadPage
                    // switches their state per level.
                    m.btnSelectMap = level.Add<Button>();
                    m.img = level.Add<Image>();
                    m.txtNumber = Txt("number", level.transform);
                    // Index 0 is the locked sprite and index 1 the open one, matching MapControl's
                    // SetImg(isOpen ? 1 : 0).
                    m.icon = new[] { new Sprite { name = "locked" }, new Sprite { name = "open" } };
                    m.parentStar = parentStar;
                    m.star = Icons("star", parentStar.transform, 3);
                    m.parEye = new ParticleSystem[0];
                    // Only slot 7, the eighth button, is a boss level: 8, 16, 24, 32 and 40.
                    m.isBoss = l == 7;
                });
                pages[p].level[l] = level;
            }
        }
        return pages;
    }

    static void Menu()
    {
        AddTransition();
        Transform canvas = Make("Canvas").transform;
        // The unlock window starts hidden; MapControl.LoadPage shows it when the current page's
        // status is not 1.
        GameObject unlock = Make("UnlockStage", canvas, active: false);
        unlock.Add<UnlockStage>(u => { u.btnUnlockStage = Btn("btnUnlockStage", unlock.transform); u.txtStar = Txt("txtStar", unlock.transform); });
        GameObject control = Make("MapControl");
        control.Add<MapControl>(m =>
        {
            m.dataManager = control.Add<DataManager>();
            // The menu's pages sit under the canvas, separate from the set that the Pause panel
            // builds.
            m.pages = Pages(canvas);
            m.btnNext = Btn("btnNext", canvas);
            m.btnBack = Btn("btnBack", canvas);
            // The loading cover starts hidden.
            m.loading = Make("Loading", canvas, active: false);
            m.unlockStage = unlock;
        });
    }

    static void GamePlay()
    {
        AddTransition();
        // The MainCamera tag is what lets Camera.main find this object; z = -10 sets the camera
        // back from the scene at z = 0.
        GameObject cam = Make("Main Camera", null, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        Camera camera = cam.Add<Camera>();
        ProCamera2D pro = cam.Add<ProCamera2D>();
        // basicBlit is the camera's post effect, a plain Behaviour here.
        Make("CameraControl").Add<CameraControl>(c => { c.mainCamera = camera; c.proCamera = pro; c.basicBlit = cam.Add<MonoBehaviour>(); });
        GameObject sound = Make("SoundManager");
        sound.Add<SoundManager>(s =>
        {
            s.music = sound.Add<AudioSource>();
            s.sound = sound.Add<AudioSource>();
            s.musicClips = new[] { new AudioClip { name = "music1" }, new AudioClip { name = "music2" } };
            s.clips = new[] { new AudioClip { name = "musicBoss" }, new AudioClip { name = "hidecheck" } };
        });
        Make("FPSDisplay").Add<FPSDisplay>();

        Transform canvas = Make("Canvas").transform;
        // Three heart icons go on the canvas.
        UIGamePlay ui = Make("UIGamePlay", canvas).Add<UIGamePlay>(u => { u.heart = Icons("heart", canvas, 3); u.btnPause = Btn("btnPause", canvas); });
        // Pause, Win and Gameover all start hidden; they open when their objects are activated.
        GameObject pause = Make("Pause", canvas, active: false);
        pause.Add<Pause>(p =>
        {
            p.btnContinue = Btn("btnContinue", pause.transform);
            p.btnHome = Btn("btnHome", pause.transform);
            p.btnReplay = Btn("btnReplay", pause.transform);
            p.btnMusic = Btn("btnMusic", pause.transform);
            p.btnSound = Btn("btnSound", pause.transform);
            p.txtNameMap = Txt("txtNameMap", pause.transform);
            p.curIconMap = Make("curIconMap", pause.transform);
            p.parentGrid = pause.transform;
            // The Pause panel gets its own five pages of 40 level buttons, built the same way as
            // the menu's.
            p.pages = Pages(pause.transform);
        });
        GameObject win = Make("Win", canvas, active: false);
        win.Add<Win>(w =>
        {
            w.btnReplay = Btn("btnReplay", win.transform);
            w.btnHome = Btn("btnHome", win.transform);
            w.btnNext = Btn("btnNext", win.transform);
            w.txtCoin = Txt("txtCoin", win.transform);
            w.txtScore = Txt("txtScore", win.transform);
            w.txtLevel = Txt("txtLevel", win.transform);
            w.starObj = Icons("star", win.transform, 3);
        });
        GameObject gameover = Make("Gameover", canvas, active: false);
        // PlayerControl opens parentWin on touching Finish and parentGameover after the last heart
        // is lost; this component's replay and home buttons sit inside the Gameover panel.
        PopupControl popup = Make("PopupControl").Add<PopupControl>(p =>
        {
            p.parentPause = pause;
            p.parentWin = win;
            p.parentGameover = gameover;
            p.btnReplay = Btn("btnReplay", gameover.transform);
            p.btnHome = Btn("btnHome", gameover.transform);
        });
        // GameManager.Start reads DataCoin.json into this ui's coin count, so the save has to
        // exist by then; the menu creates it.
        Make("GameManager").Add<GameManager>(g => { g.uiGamePlay = ui; g.popupControl = popup; });

        // Prefabs wait under an inactive root, as assets that are never in the scene itself.
        Transform root = Make("Prefabs", active: false).transform;
        // Every prefab gets a TileID holding its id (0 unless given) and a trigger box collider,
        // so Touch finds a Collider2D on any spawned copy.
        GameObject Prefab(string name, string tag = "Untagged", string layer = "Default", int id = 0)
        {
            GameObject g = Make(name, root, tag, layer);
            g.Add<TileID>(t => t.id = id);
            g.Add<BoxCollider2D>(c => c.isTrigger = true);
            return g;
        }
        // The Player tag and Player layer go on the player prefab.
        GameObject player = Prefab("Player", "Player", "Player");
        player.Add<Rigidbody2D>();
        // With forceEnemy 2, a hit from the right gives CheckDie a velocity of (-2, 2);
        // timerDamage 1 is the guard after a hit, timerDie 1 the wait before game over, and
        // timerPower 3 how long a player spawned with isPower stays guarded.
        player.Add<PlayerModel>(m => { m.forceEnemy = 2; m.timerDamage = 1; m.timerDie = 1; m.timerPower = 3; m.timerSupport = 3; });
        player.Add<PlayerControl>();
        player.Add<PlayerCollision>();
        // The boss is tagged Enemy and is on the Boss layer.
        GameObject boss = Prefab("Boss", "Enemy", "Boss");
        boss.Add<Rigidbody2D>();
        SkeletonAnimation bossAni = Skeleton(boss, Anim("idle"), Anim("jump"));
        boss.Add<EnemyBoss>(b => { b.ani = bossAni; b.aniNormal = "idle"; b.aniJump = "jump"; });
        GameObject bossSpawn = Prefab("BossSpawn", layer: "Boss");
        bossSpawn.Add<IdBoss>();
        GameObject coin = Prefab("Coin", layer: "Item");
        coin.Add<MoveObject>();
        GameObject star = Prefab("Star", "Star", "Item");
        star.Add<ScaleEffect>();
        GameObject tree = Prefab("TreeEnemy", "Enemy");
        tree.Add<EnemyInTree>();
        GameObject fish = Prefab("Fish", "Enemy");
        fish.Add<EnemyFish>();
        GameObject platform = Prefab("Platform", layer: "Land");
        platform.Add<ObjectMoveModel>();
        GameObject bee = Prefab("Bee", "Enemy");
        bee.Add<Rigidbody2D>();
        bee.Add<EnemyModel>(e => { e.isCanMove = true; e.isFlipX = true; });
        GameObject spider = Prefab("Spider", "Enemy");
        spider.Add<Rigidbody2D>();
        LineRenderer line = spider.Add<LineRenderer>();
        spider.Add<EnemySpider>(s => s.line = line);
        spider.Add<EnemyModel>(e => { e.isCanMove = true; e.isFlipY = true; });
        GameObject trampoline = Prefab("Trampoline", id: 20);
        Spine.Animation push = Anim("push");
        // The push animation fires an event named push 0.3 s into its 0.5 s length, the eventPush
        // name Trampoline is given.
        push.events["push"] = 0.3f;
        SkeletonAnimation trampolineAni = Skeleton(trampoline, Anim("normal"), push);
        trampoline.Add<Trampoline>(t => { t.ani = trampolineAni; t.aniNormal = "normal"; t.aniPush = "push"; t.eventPush = "push"; });
        GameObject sign = Prefab("Tutorial", id: 21);
        SkeletonAnimation signAni = Skeleton(sign, Anim("normal"), Anim("wakeup"), Anim("sleeping"));
        sign.Add<Turtoral>(t => { t.ani = signAni; t.board = Make("board", sign.transform); t.aniNormal = "normal"; t.aniWakeup = "wakeup"; t.aniSleeping = "sleeping"; });
        GameObject fire = Prefab("TrapFire", id: 22);
        fire.Add<TrapFire>(t => { t.parFire = Make("fire", fire.transform).Add<ParticleSystem>(); t.box = Make("box", fire.transform, "trap"); t.box.Add<BoxCollider2D>(); });
        // The red block is tagged blockRed, sits on the Land layer and has id 23.
        GameObject blockRed = Prefab("BlockRed", "blockRed", "Land", 23);
        blockRed.Add<BlockRed>();

        GameObject playerSpawn = Prefab("PlayerSpawn", layer: "Player");
        GameObject bulletPoint = Prefab("BulletPoint", id: 83);
        GameObject heartPoint = Prefab("HeartPoint", id: 87);
        // The Respawn tag makes PlayerControl store this position as the checkpoint and set
        // isCheckpointed.
        GameObject checkPoint = Prefab("CheckPoint", "Respawn");
        checkPoint.Add<RotateObj>();
        // The Finish tag makes PlayerControl open the Win panel.
        GameObject finish = Prefab("Finish", "Finish", id: 24);
        Make("PrefabManager").Add<PrefabManager>(p =>
        {
            // The tile and collider templates also wait under the inactive root.
            p.tiledObj = Make("Tile", root);
            p.tiledObj.Add<SpriteRenderer>();
            p.colliderObj = Make("Collider", root);
            p.colliderObj.Add<PolygonCollider2D>();
            p.player = player;
            p.boss = new[] { boss };
            // The particle prefabs are made the same way.
            p.parBullet = Make("ParBullet", root).Add<ParticleSystem>();
            p.parFireWork = Make("ParFireWork", root).Add<ParticleSystem>();
        });

        var maps = new List<TiledMapModel>();
        for (int i = 0; i < 40; i++)
        {
            TiledMapModel m = ScriptableObject.CreateInstance<TiledMapModel>();
            m.name = "Map" + (i + 1);
            // i % 8 == 7 marks Map8, Map16 and so on up to Map40, the same slots the level pages
            // mark as bosses.
            m.isBoss = i % 8 == 7;
            m.top = 10; m.right = 40; m.bot = -5; m.left = -10;
            m.listTileSet.Add(new Tileset { trans = At(0, 0), sprite = new Sprite { name = "ground" } });
            m.listBG.Add(new Tileset { trans = At(0, 2), sprite = new Sprite { name = "wall" }, flipX = true });
            m.listHide.Add(new Tileset { trans = At(20, 3), sprite = new Sprite { name = "secret" } });
            foreach (string name in new[] { "hidencheck0", "Xuyen0", "Land0" })
                m.listCollider.Add(new ColliderObj { name = name, pos = new Vector2(m.listCollider.Count * 10, 0), points = new[] { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 1) } });
            m.listItems.Add(new Obj { prefab = coin, trans = At(3, 1) });
            m.listObj.Add(new Obj { prefab = playerSpawn, trans = At(0, 1, 3) });
            // Only boss maps get a boss spawn point.
            if (m.isBoss) m.listObj.Add(new Obj { prefab = bossSpawn, trans = At(25, 1) });
            float x = 4;
            foreach (GameObject obj in new[] { bulletPoint, heartPoint, trampoline, sign, fire, blockRed, finish })
                m.listObj.Add(new Obj { prefab = obj, trans = At(x += 4, 1), flipX = true });
            m.checkPoint.Add(new Obj { prefab = checkPoint, trans = At(15, 1) });
            m.listMonster.Add(new Obj { prefab = tree, trans = At(10, 0) });
            m.listMonster.Add(new Obj { prefab = fish, trans = At(12, 3) });
            // The platform's path runs between (5, 2) and (9, 2).
            m.listColliderObj.Add(new ObjectMove { prefab = platform, pathMove = new[] { new Vector3(5, 2), new Vector3(9, 2) } });
            m.listEnemy.Add(new EnemyMovePath { prefab = bee, pathMove = new[] { new Vector3(14, 3), new Vector3(18, 3) } });
            // The spider's path is vertical, from (22, 6) down to (22, 2).
            m.listEnemy.Add(new EnemyMovePath { prefab = spider, pathMove = new[] { new Vector3(22, 6), new Vector3(22, 2) } });
            m.starItem.Add(new Obj { prefab = star, trans = At(6, 2) });
            maps.Add(m);
        }
        var stages = new List<BgStage>();
        // There is one background set per page of eight levels: two normal sprites and one boss
        // sprite.
        for (int i = 0; i < 5; i++) stages.Add(new BgStage { bgNormal = new[] { new Sprite { name = "bg1" }, new Sprite { name = "bg2" } }, bgBoss = new Sprite { name = "bgBoss" } });
        Make("SpawnManager").Add<SpawnManager>(s =>
        {
            s.listMap = maps;
            // The kill box is tagged trap.
            s.boxKill = Make("BoxKill", null, "trap").Add<BoxCollider2D>();
            s.materialHide = new Material { name = "hide" };
            s.bg = Make("BG").Add<SpriteRenderer>();
            s.bgStage = stages;
            // layerPlayer is a bit mask, not a layer index: the Player layer's index n becomes 1
            // << n.
            s.layerPlayer = 1 << LayerMask.NameToLayer("Player");
        });
    }

    /// <summary>
    /// Each placement uses no rotation and unit scale.
    /// </summary>
    static trans At(float x, float y, float z = 0) =>
        new trans { position = new Vector3(x, y, z), rotation = Quaternion.identity, scale = new Vector3(1, 1, 1) };
}
