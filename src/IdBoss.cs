/*
 * Attaches one public integer id to a game object, editable in the Inspector.
 */
using UnityEngine;

public class IdBoss : MonoBehaviour {

    public int id;


}
