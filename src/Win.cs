/*
 * Runs the win panel. When enabled, it fades the music, sets the time scale to 0, sets the game
 * state to Win and slides the buttons in. It then updates DataMap.json by keeping the best star
 * count for the level and unlocking the next level, or the next page after the last level. After
 * saving, it shows the stars, coins and a "stage-level" label. Next, replay and home each restore
 * the time scale to 1 before moving on.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Win : MonoBehaviour
{
    public Button btnReplay, btnHome, btnNext;
    public Text txtCoin, txtScore, txtLevel;
    public GameObject[] starObj;
    // Start is called before the first frame update
    void Start()
    {
        btnReplay.onClick.AddListener(() => {
            btnReplay.AnimateBtn(OnClickBtnRePlay);
        });

        btnNext.onClick.AddListener(() => {
            btnNext.AnimateBtn(OnClickBtnNext);
        });

        btnHome.onClick.AddListener(() => {
            btnHome.AnimateBtn(OnClickBtnHome);
        });
        
    }

    void OnEnable(){

        SoundManager.Ins.FadeMusic(null, 1f);
        // Stops gameplay time; the button tweens use SetUpdate(true) so they still animate.
        Time.timeScale = 0 ;
        btnNext.transform.localPosition = new Vector3(854, btnNext.transform.localPosition.y);
        btnHome.transform.localPosition = new Vector3(854, btnHome.transform.localPosition.y);
        btnReplay.transform.localPosition = new Vector3(854, btnReplay.transform.localPosition.y);
        GameManager.Ins.gameState = GameState.Win;

        btnReplay.transform.DOLocalMoveX(400, 0.5f).SetUpdate(true);

        btnNext.transform.DOLocalMoveX(400, 0.5f).SetDelay(0.12f).SetUpdate(true);

        btnHome.transform.DOLocalMoveX(400, 0.5f).SetDelay(0.24f).SetUpdate(true);
        DataListMap dataMap = null;
        Ultis.LoadGameData<DataListMap>("DataMap.json", ref dataMap);

        print(MapControl.currPage);
        print(MapControl.mapSelected);
        // mapSelected is 1-based and currPage is 0-based. Only a better result is stored: saved 2
        // and earned 3 gives 3, while saved 3 and earned 1 stays 3.
        if(dataMap.listDatamap[MapControl.currPage].dataLevel[MapControl.mapSelected-1].star < GameManager.Ins.uiGamePlay.numOfStar)
            dataMap.listDatamap[MapControl.currPage].dataLevel[MapControl.mapSelected - 1].star = GameManager.Ins.uiGamePlay.numOfStar;
        // Used as an index, mapSelected points at the following level: finishing level 2 of 5 sets
        // dataLevel[2] to status 1. On the last level, the next page is unlocked instead, if one
        // exists.
        if(MapControl.mapSelected < dataMap.listDatamap[MapControl.currPage].dataLevel.Count)
            dataMap.listDatamap[MapControl.currPage].dataLevel[MapControl.mapSelected ].status = 1;
        else if(MapControl.currPage + 1 < dataMap.listDatamap.Count) {
            dataMap.listDatamap[MapControl.currPage + 1].status = 1;
        }

        // Progress is written before any button can be pressed, so leaving through any button
        // keeps it.
        Ultis.SaveData<DataListMap>("DataMap.json", dataMap, true);

        ShowResult(GameManager.Ins.uiGamePlay.numOfStar);
        GameManager.Ins.SaveDataCoin();
        txtCoin.text = GameManager.Ins.uiGamePlay.numOfCoin.ToString();
        txtLevel.text = (MapControl.currPage + 1).ToString() + "-" + MapControl.mapSelected;
    }

    void ShowResult(int star) {
        // Stars light up cumulatively: 2 stars activates the first two objects.
        starObj[0].SetActive(star >= 1);
        starObj[1].SetActive(star >= 2);
        starObj[2].SetActive(star >= 3);
    }

    void OnClickBtnRePlay() {

        SoundManager.Ins.PlayMusicRandom(0.4f);
        Time.timeScale = 1;
        SpawnManager.Ins.ReSpawnMap(false);
        gameObject.SetActive(false);
    }

    void OnClickBtnHome() {

        Time.timeScale = 1;
        GameManager.Ins.LoadScene(0);
    }

    void OnClickBtnNext() {

        SoundManager.Ins.PlayMusicRandom(0.4f);
        Time.timeScale = 1;
        // Reads back the file that OnEnable just saved.
        DataListMap dataMap = null;
        Ultis.LoadGameData<DataListMap>("DataMap.json", ref dataMap);
        // Next advances to the page's next level. After the page's last level it goes home.
        if (MapControl.currPage < dataMap.listDatamap.Count)
        {
            // With 5 levels on the page, mapSelected 5 goes home and mapSelected 4 advances to
            // level 5.
            if (MapControl.mapSelected >= dataMap.listDatamap[MapControl.currPage].dataLevel.Count)
            {
                OnClickBtnHome();
            }
            else
            {
                dataMap.currentMapPlaying++;
                // Clamps the value to the page's level count: with 5 levels, 6 becomes 5.
                dataMap.currentMapPlaying = dataMap.currentMapPlaying > dataMap.listDatamap[MapControl.currPage].dataLevel.Count ?
                    dataMap.listDatamap[MapControl.currPage].dataLevel.Count : dataMap.currentMapPlaying;
                MapControl.mapSelected++;
                SpawnManager.Ins.SpawnNextMap(true);
                gameObject.SetActive(false);
            }
        }else
            OnClickBtnHome();

        // Runs on both paths; only the advance path has changed currentMapPlaying before this
        // write.
        Ultis.SaveData<DataListMap>("DataMap.json", dataMap, true);

    }
}
