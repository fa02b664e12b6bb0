/*
 * When a trap- or Enemy-tagged collider enters this object's 2D trigger, it passes that collider's
 * x position to PlayerControl.CheckDie on the same object.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "trap"
            || other.gameObject.tag == "Enemy")
        {
            GetComponent<PlayerControl>().CheckDie(other.transform.position.x);
        }
    }


}
