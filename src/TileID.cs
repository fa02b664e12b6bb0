/*
 * Tags a game object with an integer id, set per object.
 */
using UnityEngine;

public class TileID : MonoBehaviour
{
    public int id;
}
