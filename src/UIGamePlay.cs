using UnityEngine;
using UnityEngine.UI;

public class UIGamePlay : MonoBehaviour
{
    public int numOfStar;
    public int numOfCoin;
    public int numOfHeart;
    public GameObject[] heart;
    public Button btnPause;

    void Start()
    {
        ResetHeart(3);
        btnPause.onClick.AddListener(OnClickBtnPause);
    }

    /// <summary>
    /// Shows the first n heart icons.
    /// </summary>
    public void ResetHeart(int n)
    {
        numOfHeart = n;
        for (int i = 0; i < heart.Length; i++)
        {
            heart[i].SetActive(i < n);
        }
    }

    /// <summary>
    /// With saveMe the stars stay as collected.
    /// </summary>
    public void ResetItems(bool saveMe = false)
    {
        if (!saveMe)
        {
            numOfStar = 0;
        }
    }

    void OnClickBtnPause()
    {
        Time.timeScale = 0;
        GameManager.Ins.popupControl.parentPause.SetActive(true);
    }
}
