using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu: shows one page of levels from the save, open ones clickable and locked ones not.
/// </summary>
public class MapControl : MonoBehaviour
{
    public static MapControl Ins;
    public static int mapSelected;
    public static int currPage;
    public GameObject loading;
    public DataManager dataManager;
    public PageInfo[] pages;
    public Button btnNext, btnBack;
    public GameObject unlockStage;

    DataListMap dataMap;

    void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }
    }

    void Start()
    {
        // Both write only when no save exists, so this makes the save on first start.
        dataManager.CreateDataMap();
        dataManager.CreateDataCoin();
        Ultis.LoadGameData("DataMap.json", ref dataMap);
        currPage = dataMap.currentStage;
        btnNext.onClick.AddListener(OnClickBtnNext);
        btnBack.onClick.AddListener(OnClickBtnBack);
        LoadPage();
    }

    void OnClickBtnNext()
    {
        if (currPage < pages.Length - 1)
        {
            currPage++;
            LoadPage();
        }
    }

    void OnClickBtnBack()
    {
        if (currPage > 0)
        {
            currPage--;
            LoadPage();
        }
    }

    void LoadPage()
    {
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].gameObject.SetActive(i == currPage);
        }
        // A locked page opens the unlock window.
        unlockStage.SetActive(dataMap.listDatamap[currPage].status != 1);
        for (int j = 0; j < pages[currPage].level.Length; j++)
        {
            MapModel mapModel = pages[currPage].level[j].GetComponent<MapModel>();
            DataLevel dataLevel = dataMap.listDatamap[currPage].dataLevel[j];
            bool isOpen = dataLevel.status == 1;
            mapModel.btnSelectMap.interactable = isOpen;
            mapModel.SetImg(isOpen ? 1 : 0);
            mapModel.SetStar(isOpen ? dataLevel.star : 0, isOpen);
        }
        pages[currPage].Show();
    }
}
