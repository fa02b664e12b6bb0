/*
 * Wires the game-over panel's replay and home buttons. Each click plays the press animation and
 * then acts: replay rebuilds the map through SpawnManager.ReSpawnMap(false), and home returns to
 * scene 0 through GameManager's transition.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupControl : MonoBehaviour
{
    public GameObject parentPause;
    public GameObject parentWin;
    public GameObject parentGameover;
    public Button btnReplay, btnHome;

    void Start()
    {
        btnReplay.onClick.AddListener(() => {
            btnReplay.AnimateBtn(OnClickBtnRePlay);
        });

        btnHome.onClick.AddListener(() => {
            btnHome.AnimateBtn(OnClickBtnHome);
        });
    }

    public void StopGameover()
    {
        parentGameover.SetActive(false);
    }

    void OnClickBtnRePlay()
    {
        SpawnManager.Ins.ReSpawnMap(false);
    }

    void OnClickBtnHome()
    {
        GameManager.Ins.LoadScene(0);
    }
}
