using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public bool isPower;

    private PlayerModel model;
    private Rigidbody2D rib;

    void Awake()
    {
        model = GetComponent<PlayerModel>();
        rib = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        // A player spawned with isPower (saveMe) keeps it for timerPower.
        if (isPower)
        {
            Invoke("PowerOff", model.timerPower);
        }
    }

    void PowerOff()
    {
        isPower = false;
    }

    /// <summary>
    /// A hit costs a heart. While hearts are left the player is knocked back away from x and
    /// guarded for timerDamage; on the last one the game-over panel opens after timerDie.
    /// </summary>
    public void CheckDie(float x)
    {
        if (isPower)
            return;
        UIGamePlay ui = GameManager.Ins.uiGamePlay;
        ui.ResetHeart(ui.numOfHeart - 1);
        if (ui.numOfHeart > 0)
        {
            rib.velocity = new Vector2(transform.position.x < x ? -model.forceEnemy : model.forceEnemy, model.forceEnemy);
            isPower = true;
            Invoke("PowerOff", model.timerDamage);
        }
        else
        {
            Invoke("ShowGameover", model.timerDie);
        }
    }

    void ShowGameover()
    {
        GameManager.Ins.popupControl.parentGameover.SetActive(true);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("CheckHide"))
        {
            SpawnManager.Ins.HideLand();
        }
        else if (other.tag == "Star")
        {
            GameManager.Ins.uiGamePlay.numOfStar++;
            other.gameObject.Recycle();
        }
        else if (other.tag == "Respawn")
        {
            SpawnManager.Ins.posCheckPoint = other.transform.position;
            SpawnManager.Ins.isCheckpointed = true;
        }
        else if (other.tag == "Finish")
        {
            GameManager.Ins.popupControl.parentWin.SetActive(true);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("CheckHide"))
        {
            SpawnManager.Ins.ShowHide();
        }
    }
}
