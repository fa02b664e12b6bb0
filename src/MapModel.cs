/*
 * Drives one map-selection entry: SetImg picks its icon and eye particles from a status, SetStar
 * shows up to three stars, and a click saves the chosen map and page to DataMap.json before
 * loading GamePlay asynchronously. Boss entries keep their icon and hide the stars.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapModel : MonoBehaviour
{
    public int number { get; set; }
    public Button btnSelectMap;
    public Text txtNumber;
    public GameObject[] star;
    public Sprite[] icon;
    public Image img;
    public GameObject parentStar;
    public ParticleSystem[] parEye;
    public bool isBoss;

    public void SetImg(int status)
    {
        if (isBoss)
        {
            return;
        }
        if (status >= 1 && parEye != null && parEye.Length > 0)
        {
            parEye[0].Stop();
            // Stop then Play restarts each eye effect from the beginning.
            parEye[0].Play();
            parEye[1].Stop();
            parEye[1].Play();
        }
        else if (status < 1 && parEye != null && parEye.Length > 0)
        {
            parEye[0].Stop();
            parEye[1].Stop();
        }
        // Any status of 1 or more uses icon[1], while 0 uses icon[0].
        status = status >= 1 ? 1 : status;
        img.sprite = icon[status];
    }

    public void SetStar(int numStar, bool isOpen = true)
    {
        if (isBoss)
        {
            parentStar.SetActive(false);
            return;
        }
        parentStar.SetActive(isOpen);

        // Stars fill cumulatively, so numStar 2 lights the first two and anything above 3 lights
        // all three.
        star[0].SetActive(numStar >= 1);
        star[1].SetActive(numStar >= 2);
        star[2].SetActive(numStar >= 3);
    }

    private void Start()
    {
        btnSelectMap.onClick.AddListener(OnClickBtnMap);
    }

    private void OnClickBtnMap()
    {
        MapControl.mapSelected = Ultis.ConvertStringToInt(gameObject.name);
        // The name gives an index across pages, which is turned into one within the page: a name
        // converting to 11 on page 1 gives map 3.
        MapControl.mapSelected -= 8 * MapControl.currPage;
        DataListMap data = null;
        Ultis.LoadGameData("DataMap.json", ref data);
        data.currentMapPlaying = MapControl.mapSelected;
        data.currentStage = MapControl.currPage;
        // The selection is saved before the loading screen appears and the scene starts loading.
        Ultis.SaveData("DataMap.json", data, true);
        MapControl.Ins.loading.SetActive(true);
        SceneManager.LoadSceneAsync("GamePlay");
    }
}
