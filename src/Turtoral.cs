/*
 * Controls a Spine character that sleeps until a Player-tagged collider enters its trigger, then
 * plays the wake-up animation. When that animation completes, the character switches to the
 * looping normal animation and shows the board. When the player leaves, it plays the sleep
 * animation and hides the board at once. SetAnimation ignores a request for the animation that is
 * already current, so repeated trigger events do not restart it.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Turtoral : MonoBehaviour
{
    public GameObject board;
    public SkeletonAnimation ani;
    [SpineAnimation] public string aniNormal;
    [SpineAnimation] public string aniWakeup;
    [SpineAnimation] public string aniSleeping;

    private string currentAnimation;
    private void OnEnable()
    {
        board.SetActive(false); 
    }
    private void OnDisable()
    {
        if (enabled)
        {
            SetAnimation(aniSleeping, true);
        }
    }
    void Start()
    {
        ani.state.Complete += State_Complete;
    }

    void State_Complete(TrackEntry trackEntry)
    {
        // Only completion of the wake-up animation triggers a change; completions of the sleep and
        // normal animations are ignored.
        if (trackEntry.animation.name.Equals(aniWakeup)) {
            SetAnimation(aniNormal, true);
            Show();
        }
    }

    public void Show()
    {
        board.SetActive(true);
    }
    public void Hide()
    {
        board.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            SetAnimation(aniWakeup);
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player")) {
            SetAnimation(aniSleeping);
            Hide();
        }
    }

    void SetAnimation(string name, bool loop = false)
    {
        if (name == currentAnimation) // Không có gì mới, ko cần set lại
            return;
        if (ani != null)
        {
            ani.state.SetAnimation(0, name, loop);
            currentAnimation = name;
        }
    }
}
