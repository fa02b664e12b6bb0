/*
 * End-to-end checks of the gameplay scene. Each test enters a level through the menu with Play,
 * then drives it by faking touches with Scenes.Touch, clicking buttons and running simulated time.
 * It reads the results from SpawnManager, GameManager, SoundManager, the gameplay UI and the save
 * file. Map names follow page × 8 + level, so page 0, level 1 is Map1.
 */
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelIsBuiltFromItsMap()
    {
        // Tiles are set up by their names: hidencheck is a trigger on the CheckHide layer, Xuyen's
        // effector mask is the player's layer, and Land sits on the Land layer.
        Play();
        SpawnManager spawn = SpawnManager.Ins;
        Assert.Equal("Map1", spawn.mapSelect.name);
        PolygonCollider2D[] colliders = Object.FindObjectsOfType<PolygonCollider2D>();
        PolygonCollider2D hide = colliders.First(c => c.name == "hidencheck0"), oneWay = colliders.First(c => c.name == "Xuyen0");
        Assert.True(hide.isTrigger);
        Assert.Equal(LayerMask.NameToLayer("CheckHide"), hide.gameObject.layer);
        Assert.Equal((int)spawn.layerPlayer, oneWay.GetComponent<PlatformEffector2D>().colliderMask);
        Assert.Equal(LayerMask.NameToLayer("Land"), colliders.First(c => c.name == "Land0").gameObject.layer);
        // The player starts at the map's spawn point, and the main camera sits over it at z = -10.
        Assert.Equal(new Vector3(0, 1, 0), Player.transform.position);
        Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);
        Assert.Equal(40, One<ProCamera2D>().right);
        Assert.Equal(new Vector3(15, -7), spawn.boxKill.transform.position);
        Assert.Single(Object.FindObjectsOfType<EnemyInTree>());
        Assert.Equal(2, Object.FindObjectsOfType<EnemyModel>().Length);
        // Only one renderer carries the hide material, so fading that material's alpha hides just
        // the hidden area.
        Assert.Single(Object.FindObjectsOfType<SpriteRenderer>(), s => s.material == spawn.materialHide);
        Assert.Equal("Star(Clone)", Tagged("Star").name);
        Assert.StartsWith("music", SoundManager.Ins.music.clip.name);
        Assert.Empty(Object.FindObjectsOfType<EnemyBoss>());
    }

    [Fact]
    public void BossMapIsPickedFromPageAndLevel()
    {
        // Page 1, level 8 gives 1 × 8 + 8 = 16, a boss map. It changes the camera size, music and
        // background, and has two spots in all for boss bullets and hearts.
        Play(1, 8);
        Assert.Equal("Map16", SpawnManager.Ins.mapSelect.name);
        Assert.Single(Object.FindObjectsOfType<EnemyBoss>());
        Assert.Equal(7, Camera.main.orthographicSize);
        Assert.Equal("musicBoss", SoundManager.Ins.music.clip.name);
        Assert.Equal("bgBoss", SpawnManager.Ins.bg.sprite.name);
        Assert.Equal(2, SpawnManager.Ins.posBulletBoss.Count + SpawnManager.Ins.posHeartBoss.Count);
    }

    [Fact]
    public void HiddenAreaFadesOutAndBack()
    {
        Play();
        GameObject check = Object.FindObjectsOfType<PolygonCollider2D>().First(c => c.name == "hidencheck0").gameObject;
        // Entering the trigger fades the hide material to alpha 0 within half a second and plays
        // the hidecheck sound once; leaving brings the alpha back to 1.
        Scenes.Touch(Player, check);
        Host.Run(0.5f);
        Assert.Equal(0, SpawnManager.Ins.materialHide.color.a);
        Assert.Equal("hidecheck", SoundManager.Ins.sound.oneShots.Single().name);
        Scenes.Touch(Player, check, "OnTriggerExit2D");
        Host.Run(0.5f);
        Assert.Equal(1, SpawnManager.Ins.materialHide.color.a);

        // A replay while the area is faded out lets the next entry fade it again.
        Scenes.Touch(Player, check);
        Host.Run(0.5f);
        SpawnManager.Ins.ReSpawnMap(false);
        Host.Run(3);
        Assert.Equal(1, SpawnManager.Ins.materialHide.color.a);
        Scenes.Touch(Player, check);
        Host.Run(0.5f);
        Assert.Equal(0, SpawnManager.Ins.materialHide.color.a);
    }

    [Fact]
    public void HitCostsAHeartAndTheLastOpensGameOver()
    {
        Play();
        PlayerControl player = Player.GetComponent<PlayerControl>();
        GameObject enemy = Tagged("Enemy");
        // First hit: three hearts drop to two, two heart icons stay lit, and the player is knocked
        // back at -2 on x.
        Scenes.Touch(Player, enemy);
        Assert.Equal(2, UI.numOfHeart);
        Assert.Equal(2, UI.heart.Count(h => h.activeSelf));
        Assert.Equal(-2, Player.GetComponent<Rigidbody2D>().velocity.x);
        // A second hit straight away costs nothing while isPower is set. It clears within 1.1 s,
        // so the next two hits bring the hearts to 0.
        Scenes.Touch(Player, enemy);
        Assert.Equal(2, UI.numOfHeart);
        Host.Run(1.1f);
        Assert.False(player.isPower);
        Scenes.Touch(Player, enemy);
        Host.Run(1.1f);
        Scenes.Touch(Player, enemy);
        Assert.Equal(0, UI.numOfHeart);
        // Game over opens only after a delay, within 1.1 s of the last hit. Replay then closes it
        // and restores three hearts.
        Assert.False(GameManager.Ins.popupControl.parentGameover.activeSelf);
        Host.Run(1.1f);
        Assert.True(GameManager.Ins.popupControl.parentGameover.activeSelf);
        Click(GameManager.Ins.popupControl.btnReplay, 3);
        Assert.False(GameManager.Ins.popupControl.parentGameover.activeSelf);
        Assert.Equal(3, UI.numOfHeart);
    }

    [Fact]
    public void StarCheckpointAndFinishAreTouched()
    {
        Play();
        GameObject star = Tagged("Star"), checkPoint = Tagged("Respawn");
        Scenes.Touch(Player, star);
        Assert.Equal(1, UI.numOfStar);
        Assert.False(star.activeSelf);
        Scenes.Touch(Player, checkPoint);
        Assert.True(SpawnManager.Ins.isCheckpointed);
        Assert.Equal(checkPoint.transform.position, SpawnManager.Ins.posCheckPoint);
        Scenes.Touch(Player, Tagged("Finish"));
        Assert.True(GameManager.Ins.popupControl.parentWin.activeSelf);
    }

    [Fact]
    public void WinKeepsTheBestStarsAndOpensTheNextLevel()
    {
        Play();
        Scenes.Touch(Player, Tagged("Star"));
        Scenes.Touch(Player, Tagged("Finish"));
        Host.Run(1);
        Win win = One<Win>();
        // Winning freezes time and mutes the music. The popup shows page-level as 1-1, the 1000
        // starting coins, and one lit star for the one star taken.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, SoundManager.Ins.music.volume);
        Assert.Equal("1-1", win.txtLevel.text);
        Assert.Equal("1000", win.txtCoin.text);
        Assert.Equal(1, win.starObj.Count(s => s.activeSelf));
        // The save marks level 1 done, level 2 unlocked and level 3 still locked, with one star
        // recorded for level 1.
        Assert.Equal(new[] { 1, 1, 0 }, Save().listDatamap[0].dataLevel.Take(3).Select(l => l.status));
        Assert.Equal(1, Save().listDatamap[0].dataLevel[0].star);

        Click(win.btnReplay, 4);
        Assert.Equal(1, Time.timeScale);
        Assert.False(win.gameObject.activeSelf);
        // Finishing again without the star keeps the best result of one star.
        Scenes.Touch(Player, Tagged("Finish"));
        Assert.Equal(1, Save().listDatamap[0].dataLevel[0].star);

        // Next goes to level 2 of the same page (Map2); Home from the pause popup then returns to
        // the menu scene.
        Click(win.btnNext, 4);
        Assert.Equal(2, MapControl.mapSelected);
        Assert.Equal("Map2", SpawnManager.Ins.mapSelect.name);
        Click(UI.btnPause);
        Click(One<Pause>().btnHome, 4);
        Assert.True(MapControl.Ins);
    }

    [Fact]
    public void WinAfterAPagesLastLevelOpensTheNextPage()
    {
        Play(0, 8);
        Scenes.Touch(Player, Tagged("Finish"));
        Host.Run(1);
        // After a page's last level, the next page is unlocked and Next leads to the menu rather
        // than to a level.
        Assert.Equal(1, Save().listDatamap[1].status);
        Click(One<Win>().btnNext, 4);
        Assert.True(MapControl.Ins);
    }

    [Fact]
    public void NextOnTheLastPageOpensItsNextLevel()
    {
        // Page 4 is the last of the save's five pages. Next there stays on the page and loads
        // level 2, which is map 4 × 8 + 2 = 34.
        Play(4, 1);
        Scenes.Touch(Player, Tagged("Finish"));
        Host.Run(1);
        Click(One<Win>().btnNext, 4);
        Assert.Equal(2, MapControl.mapSelected);
        Assert.Equal("Map34", SpawnManager.Ins.mapSelect.name);
    }

    [Fact]
    public void PauseStopsTimeAndShowsTheStage()
    {
        Play();
        Host.Click(UI.btnPause);
        Pause pause = One<Pause>();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(GameState.Pause, GameManager.Ins.gameState);
        // The current marker sits 0.4 above the icon of the level being played.
        Assert.Equal("Level 1 Stage 1", pause.txtNameMap.text);
        Assert.Equal(pause.pages[0].level[0].transform.position + new Vector3(0, 0.4f), pause.curIconMap.transform.position);
        // Level 1 is open with its stars shown, level 2 is locked with none, and the level being
        // played cannot be picked.
        MapModel open = pause.pages[0].level[0].GetComponent<MapModel>(), locked = pause.pages[0].level[1].GetComponent<MapModel>();
        Assert.Equal("open", open.img.sprite.name);
        Assert.True(open.parentStar.activeSelf);
        Assert.Equal("locked", locked.img.sprite.name);
        Assert.False(locked.parentStar.activeSelf);
        Assert.False(open.btnSelectMap.interactable);
        Host.Run(0.1f);
        Click(pause.btnContinue);
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.gameObject.activeSelf);
        Assert.Equal(GameState.Playing, GameManager.Ins.gameState);
    }

    [Fact]
    public void ReplayRebuildsAndContinueKeepsStarsAtTheCheckpoint()
    {
        Play();
        GameObject star = Tagged("Star"), checkPoint = Tagged("Respawn");
        Scenes.Touch(Player, star);
        Scenes.Touch(Player, checkPoint);
        // true continues from the checkpoint: the star stays taken and counted, one heart is left,
        // and the player stands on the checkpoint with isPower set.
        SpawnManager.Ins.ReSpawnMap(true);
        Host.Run(3);
        Assert.Equal(1, UI.numOfStar);
        Assert.Equal(1, UI.numOfHeart);
        Assert.Equal(checkPoint.transform.position, Player.transform.position);
        Assert.True(Player.GetComponent<PlayerControl>().isPower);
        Assert.False(star.activeSelf);

        // false replays from scratch, resetting stars, hearts, the spawn point, the star object
        // and the checkpoint flag.
        SpawnManager.Ins.ReSpawnMap(false);
        Host.Run(3);
        Assert.Equal(0, UI.numOfStar);
        Assert.Equal(3, UI.numOfHeart);
        Assert.Equal(new Vector3(0, 1, 0), Player.transform.position);
        Assert.False(Player.GetComponent<PlayerControl>().isPower);
        Assert.True(star.activeSelf);
        Assert.False(SpawnManager.Ins.isCheckpointed);
    }

    [Fact]
    public void NextMapRecyclesEverythingAndBuildsTheNext()
    {
        Play();
        int sprites = Object.FindObjectsOfType<SpriteRenderer>().Length;
        // Map2 reuses the pooled hide tile as a plain one, and the trigger and the one-way collider
        // for other kinds.
        TiledMapModel next = SpawnManager.Ins.listMap[1];
        next.listTileSet.AddRange(next.listHide);
        next.listCollider.Add(next.listCollider[0]);
        next.listCollider.RemoveAt(0);
        // This hit shows that moving to the next map also restores three hearts.
        Scenes.Touch(Player, Tagged("Enemy"));
        SpawnManager.Ins.SpawnNextMap();
        Host.Run(3);
        Assert.Equal("Map2", SpawnManager.Ins.mapSelect.name);
        // One more sprite for the added tile, yet still only one with the hide material. Together
        // with the cleared effector and trigger flags below, this shows pooled objects are reset
        // for their new kind.
        Assert.Equal(sprites + 1, Object.FindObjectsOfType<SpriteRenderer>().Length);
        Assert.Single(Object.FindObjectsOfType<SpriteRenderer>(), s => s.material == SpawnManager.Ins.materialHide);
        PolygonCollider2D[] colliders = Object.FindObjectsOfType<PolygonCollider2D>();
        Assert.False(colliders.First(c => c.name == "Land0").usedByEffector);
        Assert.False(colliders.First(c => c.name == "Xuyen0").isTrigger);
        Assert.Single(Object.FindObjectsOfType<PlayerControl>());
        Assert.Equal(3, UI.numOfHeart);
    }
}
