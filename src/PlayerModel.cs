/*
 * Inspector-set tuning values for the player: move and jump speeds, drag, gravity, a velocity cap
 * and effect timers.
 */
using UnityEngine;

public class PlayerModel : MonoBehaviour
{
    public float speedMove;
    public float speedMove2;
    public float speedJump;
    public float speedJumpDouble = 9;
    public float speedJumpClimb = 300;
    public float forceEnemy = 2;

    public float drag1  = 1;
    public float drag2 = 40;
    public float gravity1 = 3;
    
    public float maxVelocity;

    /// <summary>
    /// Support reads this as the number of seconds before a summoned helper hides itself.
    /// </summary>
    public float timerSupport;
    public float timerPower;
    public float timerMagnet;
    public float timerDamage;
    public float timerDie;
    
    
}
