// The start: does the host's part that Unity would, loading the scenes and running frames, and
// plays level 1 as a player would, printing what each step shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Each run starts with an empty data folder, so the menu's first start finds no save and writes a
// new one instead of reading an earlier run's.
Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "program-example");
if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
Directory.CreateDirectory(Application.persistentDataPath);
Scenes.Register();
// Index 0 is the menu scene: ShowMenu reads MapControl, and only the Menu builder makes one.
UnityEngine.SceneManagement.SceneManager.LoadScene(0);
// Running frames lets Awake and Start happen, so MapControl.Start has loaded its page before
// ShowMenu reads the buttons.
Host.Run(2);
ShowMenu();

Host.Click(Level("1"));
// These frames cover the scene change, so SpawnManager.Ins and GameManager.Ins.uiGamePlay exist by
// the time they are read below.
Host.Run(4);
SpawnManager spawn = SpawnManager.Ins;
UIGamePlay ui = GameManager.Ins.uiGamePlay;
Say($"Built {spawn.mapSelect.name}: player at {Player().transform.position}, camera at {Camera.main.transform.position}, " +
    $"{Object.FindObjectsOfType<SpriteRenderer>().Length} sprites, {Object.FindObjectsOfType<EnemyModel>().Length} path enemies, hearts {ui.numOfHeart}, music {SoundManager.Ins.music.clip.name}");

// PlayerControl sees the Star tag, adds one to numOfStar and recycles the star object.
Scenes.Touch(Player(), Tagged("Star"));
Say($"Touched the star: stars {ui.numOfStar}");
// hidencheck0 is the first entry of every map's listCollider in Scenes; PlayerControl calls
// HideLand on entering a CheckHide-layer collider and ShowHide on leaving it, and the frames run
// after each before the material's alpha is read.
GameObject hide = Object.FindObjectsOfType<PolygonCollider2D>().First(c => c.name == "hidencheck0").gameObject;
Scenes.Touch(Player(), hide);
Host.Run(0.5f);
Say($"Entered the hidden area: hidden tiles' alpha {spawn.materialHide.color.a}, sounds {SoundManager.Ins.sound.oneShots.Count}");
Scenes.Touch(Player(), hide, "OnTriggerExit2D");
Host.Run(0.5f);
Say($"Left it: alpha {spawn.materialHide.color.a}");
// PlayerControl has no Enemy branch; the printed hearts and isPower show whether CheckDie took a
// heart and guarded the player.
Scenes.Touch(Player(), Tagged("Enemy"));
Say($"Hit by an enemy: hearts {ui.numOfHeart}, guarded {Player().GetComponent<PlayerControl>().isPower}");

Scenes.Touch(Player(), Tagged("Finish"));
Host.Run(1);
DataListMap save = null;
// save starts null and LoadGameData fills it from DataMap.json through the ref parameter.
Ultis.LoadGameData("DataMap.json", ref save);
Win win = Object.FindObjectOfType<Win>();
Say($"Finish: win panel shows level {win.txtLevel.text}, {win.starObj.Count(s => s.activeSelf)} star(s), coins {win.txtCoin.text}; " +
    $"saved levels of page 1: {string.Join(" ", save.listDatamap[0].dataLevel.Select(l => l.status + "/" + l.star))}");

Host.Click(win.btnNext);
Host.Run(4);
Say($"Next: {spawn.mapSelect.name}, level {MapControl.mapSelected}, hearts {ui.numOfHeart}, stars {ui.numOfStar}, time scale {Time.timeScale}");

Host.Click(ui.btnPause);
Host.Run(1);
Pause pause = Object.FindObjectOfType<Pause>();
Say($"Pause: '{pause.txtNameMap.text}', state {GameManager.Ins.gameState}, time scale {Time.timeScale}, levels " +
    string.Join(" ", pause.pages[0].level.Select(l => l.GetComponent<MapModel>().img.sprite?.name ?? "boss")));

Host.Click(pause.btnHome);
Host.Run(4);
ShowMenu();

static void Say(string text) => Console.WriteLine("> " + text);

static GameObject Player() => Object.FindObjectOfType<PlayerControl>().gameObject;

// Takes the first collider with the tag in the search's order; every map has several Enemy-tagged
// objects (tree, fish, bee, spider), so which of them is touched is not fixed.
static GameObject Tagged(string tag) => Object.FindObjectsOfType<Collider2D>().First(c => c.CompareTag(tag)).gameObject;

static Button Level(string name) => Object.FindObjectsOfType<MapModel>().First(m => m.name == name).btnSelectMap;

static void ShowMenu()
{
    // currPage is static, so it outlives scene loads; MapControl.Start resets it from the save's
    // currentStage.
    PageInfo page = MapControl.Ins.pages[MapControl.currPage];
    Say($"Menu, page {MapControl.currPage + 1}: " + string.Join(" ", page.level.Select(l =>
        l.name + (l.GetComponent<MapModel>().btnSelectMap.interactable ? " open" : " locked"))));
}
