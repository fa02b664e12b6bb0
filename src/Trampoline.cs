/*
 * Bounces the player upward in step with a Spine animation. A Player-tagged collision stores the
 * player and plays the push animation once. The push event then applies the upward force, and when
 * the push animation completes the idle loop resumes.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class Trampoline : MonoBehaviour
{
    public SkeletonAnimation ani;
    public float jumpForce = 100;
    GameObject player;

    [SpineAnimation]
    public string aniNormal;

    [SpineAnimation]
    public string aniPush;

    [SpineEvent]
    public string eventPush;

    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        ani.state.SetAnimation(0, aniNormal, true);
        ani.state.Complete += CompleteSpine;
        ani.state.Event += State_Event;
    }

    private void State_Event(TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name == eventPush)
        {
            AddForce();
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            player = other.gameObject;
            // Track 0 is replaced, so a new contact restarts the push from its start.
            ani.state.SetAnimation(0, aniPush, false);
        }
    }
    void CompleteSpine(TrackEntry track)
    {
        if (track.Animation.Name == aniPush)
        {
            ani.state.SetAnimation(0, aniNormal, true);
        }
    }

    void AddForce()
    {
        if (player!=null)
        {
            player.GetComponent<Rigidbody2D>().AddForce(Vector2.up * jumpForce);
            // Clearing the reference means further push events add no force until the player
            // collides again.
            player = null;
        }
    }
}
