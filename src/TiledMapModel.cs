/*
 * Keeps a level as a ScriptableObject with a boss flag, four edge values named top, right, bot and
 * left, and lists of sprite tiles, placed prefabs, collider outlines and prefabs with move paths.
 * Sprite tiles and placed prefabs each carry a trans, which holds position, rotation and scale,
 * plus flip flags. Every list is created empty along with the asset, so code that reads it needs
 * no null checks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One level's map data, as SpawnManager builds it.
/// </summary>
public class TiledMapModel : ScriptableObject
{
    public bool isBoss;
    public float top, right, bot, left;
    public List<Tileset> listTileSet = new List<Tileset>();
    public List<Tileset> listBG = new List<Tileset>();
    public List<Tileset> listHide = new List<Tileset>();
    public List<Obj> listItems = new List<Obj>();
    public List<Obj> listObj = new List<Obj>();
    public List<Obj> checkPoint = new List<Obj>();
    public List<Obj> listMonster = new List<Obj>();
    public List<Obj> starItem = new List<Obj>();
    public List<ColliderObj> listCollider = new List<ColliderObj>();
    public List<ObjectMove> listColliderObj = new List<ObjectMove>();
    public List<EnemyMovePath> listEnemy = new List<EnemyMovePath>();
}

[System.Serializable]
public class trans
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 scale;
}

[System.Serializable]
public class Tileset
{
    public trans trans;
    public Sprite sprite;
    public bool flipX, flipY;
}

[System.Serializable]
public class Obj
{
    public GameObject prefab;
    public trans trans;
    public bool flipX, flipY;
}

[System.Serializable]
public class ColliderObj
{
    public string name;
    public Vector2 pos;
    public Vector2[] points;
}

[System.Serializable]
public class ObjectMove
{
    public GameObject prefab;
    public Vector3[] pathMove;
    public string property;
}

/// <summary>
/// Declares no members of its own, so each entry in listEnemy holds the same prefab, path and
/// property fields as an ObjectMove.
/// </summary>
[System.Serializable]
public class EnemyMovePath : ObjectMove
{
}
