using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class UnlockStage : MonoBehaviour
{
    public Button btnUnlockStage;
    public Text txtStar;
    
    // Start is called before the first frame update
    void Start()
    {
        btnUnlockStage.onClick.AddListener(OnClickBtnUnlockStage);
    }


    /// <summary>
    /// Clicking only hides this window and changes no saved progress.
    /// </summary>
    void OnClickBtnUnlockStage()
    {
        gameObject.SetActive(false);
    }
}
