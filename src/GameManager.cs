/*
 * Holds the gameplay scene's shared references in the Ins static, which the first instance to wake
 * sets. Start fills the UI's coin count from DataCoin.json, and SaveDataCoin writes it back.
 * LoadScene closes the transition cover before loading the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Ins;
    public GameState gameState;
    public UIGamePlay uiGamePlay;
    public PopupControl popupControl;
    public int countWatchVideo;

    void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }
    }

    void Start()
    {
        DataCoin dataCoin = null;
        Ultis.LoadGameData("DataCoin.json", ref dataCoin);
        // LoadGameData fills dataCoin through the ref parameter; count is read from it right
        // after.
        uiGamePlay.numOfCoin = dataCoin.count;
    }

    public void SaveDataCoin()
    {
        Ultis.SaveData("DataCoin.json", new DataCoin(uiGamePlay.numOfCoin), true);
    }

    /// <summary>
    /// The Transition cover closes first; the scene loads in its callback.
    /// </summary>
    public void LoadScene(int index)
    {
        Transition.Ins.Hide(() =>
        {
            SceneManager.LoadScene(index);
        });
    }
}
