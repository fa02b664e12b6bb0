/*
 * A component with a public ability check and three private item checks, named for speed, magnet
 * and power.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerAbility : MonoBehaviour
{


    public void CheckAbility()
    {

    }

    void CheckUsingItemSpeed()
    {

    }
    void CheckUsingItemMagnet()
    {

    }
    void CheckUsingItemPower()
    {

    }
}
