/*
 * Checks the save files and the level-select menu. DataManager creates, keeps, opens, copies and
 * deletes the save files. The menu scene shows pages and levels from the save, and picking a level
 * or going Home moves between the menu and gameplay scenes.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SaveIsMadeOnlyWhenMissingAndOpensFully()
    {
        DataManager data = new GameObject().AddComponent<DataManager>();
        data.CreateDataMap();
        data.CreateDataCoin();
        DataListMap save = Save();
        // A new save has five pages of eight levels, with only page 1 and its level 1 open, plus
        // 1000 coins.
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, save.listDatamap.Select(m => m.status));
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0 }, save.listDatamap[0].dataLevel.Select(l => l.status));
        DataCoin coin = new DataCoin(0);
        Ultis.LoadGameData("DataCoin.json", ref coin);
        Assert.Equal(1000, coin.count);

        save.listDatamap[0].dataLevel[0].star = 3;
        save.listDatamap[1].dataLevel[7].star = 2;
        Ultis.SaveData("DataMap.json", save, true);
        // A second CreateDataMap keeps the existing file, so the stars survive: 3 on page 1, 2 on
        // page 2, and 5 in all.
        data.CreateDataMap();
        Assert.Equal(3, Save().listDatamap[0].GetStar());
        Assert.Equal(2, Save().listDatamap[1].GetStar());
        Assert.Equal(5, Save().GetAllStar());

        data.OpenFullMap();
        Assert.All(Save().listDatamap, m => Assert.All(m.dataLevel, l => Assert.Equal(1, l.status)));
        string resources = Application.dataPath + "/GameAdventure/Resources/Data/";
        Directory.CreateDirectory(resources);
        // The copies go under dataPath/GameAdventure/Resources/Data, which has to exist first, and
        // hold the same text as the saved files.
        data.CopyFileMapToResource();
        data.CopyFileCoinToResource();
        Assert.Equal(File.ReadAllText(Application.persistentDataPath + "/DataMap.json"), File.ReadAllText(resources + "DataMap.json"));
        data.DeleteDataMap();
        data.DeleteDataCoin();
        Assert.False(File.Exists(Application.persistentDataPath + "/DataMap.json"));

        // A missing file leaves the data as it was.
        Ultis.LoadGameData("DataCoin.json", ref coin);
        Assert.Equal(1000, coin.count);
    }

    [Fact]
    public void MenuShowsThePagesLevelsAndPagesOn()
    {
        Load(0, 1);
        DataListMap save = Save();
        save.listDatamap[0].dataLevel[0].star = 2;
        Ultis.SaveData("DataMap.json", save, true);
        Load(0, 0.3f);
        PageInfo[] pages = MapControl.Ins.pages;
        // Shortly after loading, level 8's icon is still transparent; by 2 s it has faded in
        // fully.
        Assert.Equal(0, pages[0].level[7].GetComponent<Image>().color.a);
        Host.Run(1.7f);
        MapModel first = pages[0].level[0].GetComponent<MapModel>();
        // Only level 1 is clickable. With 2 stars saved, its first two star icons are lit, and
        // locked levels show none.
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, pages[0].level.Select(l => l.GetComponent<Button>().interactable));
        Assert.Equal(new[] { true, true, false }, first.star.Select(s => s.activeSelf));
        Assert.False(pages[0].level[1].GetComponent<MapModel>().parentStar.activeSelf);
        Assert.Equal(1, pages[0].level[7].GetComponent<Image>().color.a);
        Assert.False(pages[1].gameObject.activeSelf);

        // Next moves to page 2, which is locked, so the unlock popup appears and its button closes
        // it.
        Click(MapControl.Ins.btnNext);
        Assert.Equal(1, MapControl.currPage);
        Assert.True(pages[1].gameObject.activeSelf);
        UnlockStage unlock = One<UnlockStage>();
        Assert.True(unlock);
        Click(unlock.btnUnlockStage);
        Assert.False(unlock.gameObject.activeSelf);
        Click(MapControl.Ins.btnBack);
        Assert.Equal(0, MapControl.currPage);
        Assert.True(pages[0].gameObject.activeSelf);
    }

    [Fact]
    public void ClickingAnOpenLevelSavesItAndLoadsGamePlay()
    {
        Load(0, 1);
        // Clicking locked level 2 shows no loading screen. Open level 1 shows it, saves level 1 of
        // stage 0 as current, and loads Map1.
        Host.Click(MapControl.Ins.pages[0].level[1].GetComponent<Button>());
        Assert.False(MapControl.Ins.loading.activeSelf);
        Host.Click(MapControl.Ins.pages[0].level[0].GetComponent<Button>());
        Assert.True(MapControl.Ins.loading.activeSelf);
        Assert.Equal(1, Save().currentMapPlaying);
        Assert.Equal(0, Save().currentStage);
        Host.Run(4);
        Assert.Equal(1, MapControl.mapSelected);
        Assert.Equal("Map1", SpawnManager.Ins.mapSelect.name);
    }

    [Fact]
    public void HomeClosesTheCoverThenLoadsTheMenu()
    {
        Play();
        // The menu loads only after the transition: 0.3 s in, the gameplay scene is still there.
        GameManager.Ins.LoadScene(0);
        Host.Run(0.3f);
        Assert.True(SpawnManager.Ins);
        Host.Run(3);
        Assert.False(SpawnManager.Ins);
        Assert.True(MapControl.Ins);
    }
}
