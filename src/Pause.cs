/*
 * Runs the pause panel. Each time it is enabled, it sets the game state to Pause, moves the
 * buttons off screen and slides them back in. It also reloads saved map progress to show the
 * current level's name, a bobbing marker and the star states of the current page. Each button
 * plays AnimateBtn first and then runs its handler. The isResetButton guard lets only one handler
 * act per showing, and every handler sets the time scale back to 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    public Button btnContinue, btnHome, btnReplay, btnMusic, btnSound;
    public Text txtNameMap;
    public GameObject curIconMap;
    public Transform parentGrid;
    public PageInfo[] pages;

    /// <summary>
    /// Set true by OnEnable and cleared by whichever handler runs first, so further clicks during
    /// the same showing do nothing.
    /// </summary>
    bool isResetButton;

    DataListMap dataMap;

    // Start is called before the first frame update
    void Start()
    {
        btnContinue.onClick.AddListener(() => {
            btnContinue.AnimateBtn(OnClickContinue);
        });

        btnHome.onClick.AddListener(() => {
            btnHome.AnimateBtn(OnClickBtnHome); 
        });

        btnReplay.onClick.AddListener(() => {
            btnReplay.AnimateBtn(OnClickBtnRePlay);
        });
    }

    /// <summary>
    /// Saves coins before loading scene 0, so the coin data is written before the scene changes.
    /// </summary>
    private void OnClickBtnHome() {
        if (!isResetButton) {
            return;
        }

        GameManager.Ins.SaveDataCoin();
        GameManager.Ins.LoadScene(0);
        Time.timeScale = 1;
        isResetButton = false;
    }

    private void OnClickContinue() {
        if (!isResetButton) {
            return;
        }

        // Hides the panel through popupControl.parentPause rather than through this object.
        GameManager.Ins.popupControl.parentPause.SetActive(false);
        Time.timeScale = 1;
        isResetButton = false;
    }

    private void OnClickBtnRePlay() {
        if (!isResetButton) {
            return;
        }

        Time.timeScale = 1;
        GameManager.Ins.SaveDataCoin();
        SpawnManager.Ins.ReSpawnMap(false);
        // Deactivating this object runs OnDisable, which puts the game state back to Playing.
        gameObject.SetActive(false);
        isResetButton = false;
    }

    private void OnEnable() {
        isResetButton = true;

        // Action buttons start at x 854 and the music and sound buttons at -739; the tweens below
        // slide them to 400 and -535.
        btnContinue.transform.localPosition = new Vector3(854, btnContinue.transform.localPosition.y);
        btnHome.transform.localPosition = new Vector3(854, btnHome.transform.localPosition.y);
        btnReplay.transform.localPosition = new Vector3(854, btnReplay.transform.localPosition.y);
        btnMusic.transform.localPosition = new Vector3(-739, btnMusic.transform.localPosition.y);
        btnSound.transform.localPosition = new Vector3(-739, btnSound.transform.localPosition.y);

        GameManager.Ins.gameState = GameState.Pause;
        LoadDataMap(parentGrid);
        // SetUpdate(true) runs the tween on unscaled time, so it still moves when the time scale
        // is 0.
        btnContinue.transform.DOLocalMoveX(400, 0.5f).SetUpdate(true);

        // Delays of 0.12 and 0.24 stagger the slide-in order: continue, then replay, then home.
        btnHome.transform.DOLocalMoveX(400, 0.5f).SetDelay(0.24f).SetUpdate(true);
        btnReplay.transform.DOLocalMoveX(400, 0.5f).SetDelay(0.12f).SetUpdate(true);

        btnMusic.transform.DOLocalMoveX(-535, 0.5f).SetUpdate(true);
        btnSound.transform.DOLocalMoveX(-535, 0.5f).SetUpdate(true);
    }

    private void OnDisable() {
        // When the component itself is disabled, enabled is already false, so only deactivating
        // the GameObject restores the Playing state.
        if (enabled) {
            GameManager.Ins.gameState = GameState.Playing;
        }
        
    }

    void LoadDataMap(Transform gridMap)
    {
        // Reads the save file again on every showing so the panel reflects the latest progress.
        Ultis.LoadGameData<DataListMap>("DataMap.json", ref dataMap);
        // currPage is zero-based, so page 0 is labelled "Stage 1".
        txtNameMap.text = "Level " + MapControl.mapSelected + " Stage " + (MapControl.currPage+1);
        // Stops the previous bobbing tween before moving the marker, so looping tweens do not pile
        // up.
        curIconMap.transform.DOKill();
        // currentMapPlaying is 1-based: a value of 3 places the marker 0.4 units above level[2] of
        // the current page.
        curIconMap.transform.position = pages[MapControl.currPage].level[dataMap.currentMapPlaying - 1].transform.position + new Vector3(0, 0.4f, 0);
        curIconMap.transform.DOLocalMoveY(curIconMap.transform.localPosition.y + 20f, 1).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
        for (int i = 0; i < pages.Length; i++)
        {
            if (i != MapControl.currPage)
            {
                pages[i].gameObject.SetActive(false);
            }
            else
            {
                pages[i].gameObject.SetActive(true);
                for (int j = 0; j < pages[i].level.Length; j++)
                {
                    // The page index also indexes listDatamap and j indexes dataLevel, so the
                    // scene's pages and levels must line up with the saved lists.
                    int statusData = dataMap.listDatamap[i].dataLevel[j].status;
                    // Status 1 shows image 1 with the saved stars, and any other status shows
                    // image 0 with no stars. In both cases the button is made non-interactable, so
                    // no level can be picked from this panel.
                    if (statusData == 1)
                    {
                        MapModel mapModel = pages[i].level[j].GetComponent<MapModel>();
                        mapModel.btnSelectMap.interactable = false;
                        mapModel.SetImg(1);
                        mapModel.parentStar.SetActive(true);
                        int starData = dataMap.listDatamap[i].dataLevel[j].star;
                        mapModel.SetStar(starData, true);
                    }
                    else
                    {
                        MapModel mapModel = pages[i].level[j].GetComponent<MapModel>();
                        mapModel.btnSelectMap.interactable = false;
                        mapModel.SetImg(0);
                        mapModel.SetStar(0, false);
                    }
                }
            }
        }
    }
}
