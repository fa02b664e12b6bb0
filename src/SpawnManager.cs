/*
 * Builds a level from a TiledMapModel and rebuilds it on a retry or on advancing to the next map.
 * Awake keeps the first instance in the static Ins. Start picks the map index from MapControl,
 * sets the background, creates empty parent objects and then spawns each layer of the model,
 * mostly through the object pool. The Spawn methods record the prefabs they used in lists that the
 * respawn coroutine later recycles prefab by prefab, while the next-map path uses the
 * parameterless pool recycle. Hidden areas share materialHide, whose alpha two coroutines fade,
 * and isHideLand and fadeHide track the running fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// Holds the background sprites for one MapControl page: normal maps get a random sprite from
/// bgNormal, and boss maps get bgBoss.
/// </summary>
[System.Serializable]
public class BgStage
{
    public Sprite[] bgNormal;
    public Sprite bgBoss;
}

public class SpawnManager : MonoBehaviour
{
    public static SpawnManager Ins;
    public LayerMask layerPlayer;
    public List<TiledMapModel> listMap;
    public BoxCollider2D boxKill;
    /// <summary>
    /// Index into listMap. Start overwrites it from MapControl, and SpawnNextMap advances it by
    /// one.
    /// </summary>
    public int map;
    public TiledMapModel mapSelect { get; set; }
    public bool isCheckHide { get; set; }
    private GameObject parentMap;
    private GameObject parentTile;
    private GameObject parentTileBG;
    private GameObject parentCollider;
    private GameObject parentItems;
    private GameObject parentObj;
    private GameObject parentMonster;
    private GameObject parentColliderObj;
    private GameObject parentEnemy;
    private GameObject parentCheckPoint;
    private GameObject parentStar;
    public GameObject parentHide { get; set; }
    public Material materialHide;

    public SpriteRenderer bg;
    public List<BgStage> bgStage;
    public Vector3 posCheckPoint { get; set; }
    public bool isCheckpointed { get; set; }
    private List<GameObject> checkPoints;
    private List<GameObject> starItems;
    public List<GameObject> listItem { get; set; }
    public List<GameObject> listMonster { get; set; }
    private List<GameObject> listObject;
    public List<Vector2> posBulletBoss { get; set; }
    public List<Vector2> posHeartBoss { get; set; }
    public Vector2 posLandBoss { get; set; }
    private GameObject player;
    private GameObject boss;
    private bool isHideLand = false;
    private IEnumerator fadeHide;
    private static UnityAction fx;
    void Awake()
    {
        // A second instance leaves Ins pointing at the first.
        if (Ins == null)
        {
            Ins = this;
        }
    }
    void Start()
    {
        GameManager.Ins.gameState = GameState.Ready;
        // A positive mapSelected is 1-based and becomes 0-based here, while zero keeps the
        // serialized map. Each page adds 8, so mapSelected 3 on page 1 gives 2 + 8 = 10.
        map = MapControl.mapSelected > 0 ? MapControl.mapSelected - 1 : map;
        map += 8 * MapControl.currPage;
        mapSelect = listMap[map];
        SetBG();
        SpawnParent();
        SpawnMap();
        // Every hide tile shares materialHide, so this one colour sets their visibility together.
        // Each level therefore starts with them fully opaque.
        materialHide.color = new Color(1, 1, 1, 1);
        StartCoroutine(Ultis.WaitForSecondsThenExecute(() => { CameraControl.Ins.TransitionEnter(); }, 1.5f));

        // The callback handed to FadeMusic, with 3 as its second argument, plays the boss track on
        // boss maps and a random track otherwise.
        SoundManager.Ins.FadeMusic(() =>
        {
            if (!mapSelect.isBoss)
            {
                SoundManager.Ins.PlayMusicRandom(0.4f);
            }
            else
            {
                SoundManager.Ins.PlayMusic(TypeClip.musicBoss, 0.6f);
            }

        }, 3f);
    }

    void SetBG()
    {
        // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
        // Length - 1. bgStage needs an entry for each page in use, and that entry's bgNormal array
        // must not be empty.
        if (!mapSelect.isBoss)
        {
            Sprite[] arr = bgStage[MapControl.currPage].bgNormal;
            bg.sprite = arr[Random.Range(0, arr.Length)];
        }
        else
        {
            bg.sprite = bgStage[MapControl.currPage].bgBoss;
        }
    }

    public void HideLand()
    {
        // Does nothing while the hidden area fades or is faded out. ShowHide clears the flag when
        // it fades back in.
        if (!isHideLand)
        {
            SoundManager.Ins.PlayClipSingle(TypeClip.hidecheck, 1);
            isHideLand = true;
            // The running fade, if any, is stopped through the enumerator it was started with.
            if (fadeHide != null) StopCoroutine(fadeHide);
            fadeHide = AnimateColorDownHide();
            StartCoroutine(fadeHide);
        }
    }

    IEnumerator AnimateColorDownHide()
    {
        // The alpha drops in steps of 0.1, 0.02 s apart, so the fade-out takes about 0.2 s. Float
        // steps need not land exactly on 0, so the value is pinned to 0 after the loop.
        for (float i = 1; i > 0; i -= 0.1f)
        {
            materialHide.color = new Color(1, 1, 1, i);
            yield return new WaitForSeconds(0.02f);
        }
        materialHide.color = new Color(1, 1, 1, 0);
    }

    IEnumerator AnimateColorUpHide()
    {

        // This is the mirror of the fade-out and ends pinned at full alpha.
        for (float i = 0; i < 1; i += 0.1f)
        {
            materialHide.color = new Color(1, 1, 1, i);
            yield return new WaitForSeconds(0.02f);
        }
        materialHide.color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Stops a running fade and restores full opacity, so the next entry fades the area again.
    /// </summary>
    public void ResetHide()
    {
        if (fadeHide != null) StopCoroutine(fadeHide);
        materialHide.color = new Color(1, 1, 1, 1);
        isHideLand = false;
    }

    public void ShowHide()
    {
        // isHideLand only becomes true after HideLand has stored a coroutine in fadeHide, so
        // fadeHide is set whenever it is stopped here.
        if (isHideLand)
        {
            isHideLand = false;
            StopCoroutine(fadeHide);
            fadeHide = AnimateColorUpHide();
            StartCoroutine(fadeHide);
        }
    }

    void SpawnTileMap()
    {
        // Foreground and background tiles both use the tile prefab's shared material, which is
        // read once here.
        Material tileMaterial = PrefabManager.Ins.tiledObj.GetComponent<SpriteRenderer>().sharedMaterial;
        for (var i = 0; i < mapSelect.listTileSet.Count; i++)
        {
            Tileset data = mapSelect.listTileSet[i];
            var tileObj = PrefabManager.Ins.tiledObj.Spawn(parentTile.transform, data.trans.position, data.trans.rotation);
            tileObj.transform.localScale = data.trans.scale;
            SpriteRenderer tileSprite = tileObj.GetComponent<SpriteRenderer>();
            // Pooled tiles may come back with a colour or the hide material from their last use, so
            // every foreground tile is reset to white and the prefab's material.
            Extension.ChangeColor(tileSprite, new Color(1, 1, 1, 1));
            tileSprite.sharedMaterial = tileMaterial;
            tileSprite.sprite = data.sprite;
            tileSprite.flipX = data.flipX;
            tileSprite.flipY = data.flipY;
        }

        for (var i = 0; i < mapSelect.listBG.Count; i++)
        {
            Tileset data = mapSelect.listBG[i];
            var tileObj = PrefabManager.Ins.tiledObj.Spawn(parentTileBG.transform, data.trans.position, data.trans.rotation);
            tileObj.transform.localScale = data.trans.scale;
            SpriteRenderer tileSprite = tileObj.GetComponent<SpriteRenderer>();
            // Background tiles get this fixed tint instead of white, which also replaces whatever
            // colour a pooled tile brought back.
            Extension.ChangeColor(tileSprite, new Color32(62, 33, 33, 255));
            tileSprite.sharedMaterial = tileMaterial;
            tileSprite.sprite = data.sprite;
            tileSprite.flipX = data.flipX;
            tileSprite.flipY = data.flipY;
        }
    }

    /// <summary>
    /// Spawns pickups from the map data and records the prefabs used in listItem.
    /// ReSpawnMapCoroutine walks that list to recycle the pooled instances of each prefab.
    /// </summary>
    void SpawnItem()
    {
        if (listItem == null)
        {
            listItem = new List<GameObject>();
        }
        else
        {
            listItem.Clear();
        }

        for (var i = 0; i < mapSelect.listItems.Count; i++)
        {
            Obj data = mapSelect.listItems[i];
            if (data.prefab == null)
            {
                continue;
            }
            var objItem = data.prefab.Spawn(parentItems.transform, data.trans.position, data.trans.rotation);
            // Items that carry MoveObject are initialised right after spawning, before their scale
            // is set from the data.
            MoveObject move = objItem.GetComponent<MoveObject>();
            if (move != null)
            {
                move.Init();
            }
            objItem.transform.localScale = data.trans.scale;

            if (listItem.Count == 0)
            {
                listItem.Add(data.prefab);
            }
            else
            {
                for (int j = 0; j < listItem.Count; j++)
                {
                    if (listItem[j].Equals(data.prefab))
                    {
                        continue;
                    }
                    else
                    {
                        listItem.Add(data.prefab);
                        break;
                    }
                }
            }
        }
    }

    void SpawnCollider()
    {
        // Each shape comes from a pooled collider object, and the name stored in the map data
        // chooses how it behaves.
        for (var i = 0; i < mapSelect.listCollider.Count; i++)
        {
            ColliderObj data = mapSelect.listCollider[i];
            var colliderObj = PrefabManager.Ins.colliderObj.Spawn(parentCollider.transform, data.pos);
            colliderObj.name = mapSelect.listCollider[i].name;
            PolygonCollider2D polygonCollider = colliderObj.GetComponent<PolygonCollider2D>();
            // The four hidencheck names become triggers on the CheckHide layer rather than solid
            // ground.
            if (colliderObj.name == "hidencheck0" || colliderObj.name == "hidencheck1" || colliderObj.name == "hidencheck2" || colliderObj.name == "hidencheck3")
            {
                polygonCollider.isTrigger = true;
                polygonCollider.gameObject.layer = LayerMask.NameToLayer("CheckHide");
            }
            else if (colliderObj.name == "Xuyen0")
            {
                // A pooled collider may come back as a trigger on another layer from its last use.
                polygonCollider.isTrigger = false;
                polygonCollider.gameObject.layer = PrefabManager.Ins.colliderObj.layer;
                polygonCollider.usedByEffector = true;
                PlatformEffector2D effector2D = colliderObj.GetComponent<PlatformEffector2D>();
                // The effector is added once per pooled object and reused on later spawns. Its
                // colliderMask limits which layers it acts on to layerPlayer.
                if (effector2D == null)
                {
                    effector2D = colliderObj.AddComponent<PlatformEffector2D>();
                }
                effector2D.colliderMask = layerPlayer;
            }
            else
            {
                // Everything else is solid ground on the Land layer. Any effector left on a reused
                // object is switched off through usedByEffector.
                polygonCollider.isTrigger = false;
                polygonCollider.usedByEffector = false;
                polygonCollider.gameObject.layer = LayerMask.NameToLayer("Land");

            }
            // The points are set last, so the shape comes from this map's data whichever branch
            // ran.
            polygonCollider.points = data.points;
        }
    }

    /// <summary>
    /// saveMe is true on a respawn that keeps progress, and it places the player at posCheckPoint
    /// instead of the level start.
    /// </summary>
    void SpawnObject(bool saveMe = false)
    {
        if (listObject == null)
        {
            listObject = new List<GameObject>();
        }
        else
        {
            listObject.Clear();
        }

        // The boss bullet and heart positions are rebuilt on every call, so repeated respawns do
        // not pile up old points.
        if (posBulletBoss == null)
        {
            posBulletBoss = new List<Vector2>();
        }
        else
        {
            posBulletBoss.Clear();
        }

        if (posHeartBoss == null)
        {
            posHeartBoss = new List<Vector2>();
        }
        else
        {
            posHeartBoss.Clear();
        }

        for (var i = 0; i < mapSelect.listObj.Count; i++)
        {
            Obj data = mapSelect.listObj[i];
            if (data.prefab == null)
            {
                continue;
            }
            // Objects are sorted by their prefab's layer first and then by TileID. Every prefab
            // that is neither Player nor Boss must therefore carry a TileID component for the
            // GetComponent calls below.
            if (data.prefab.layer == LayerMask.NameToLayer("Player"))
            {
                // The player is instantiated rather than pooled. Subtracting the z component
                // flattens its position to z = 0, so (3, 4, 7) becomes (3, 4, 0).
                GameObject obj = Instantiate(PrefabManager.Ins.player, data.trans.position - new Vector3(0f, 0f, data.trans.position.z), Quaternion.identity);
                posLandBoss = obj.transform.position;
                if (saveMe)
                {
                    obj.GetComponent<PlayerControl>().isPower = true;
                    obj.transform.position = posCheckPoint;
                }
                else
                {
                    // On a fresh start the level start becomes the checkpoint, so a later
                    // keep-progress respawn with no checkpoint reached still lands here.
                    posCheckPoint = obj.transform.position;
                }
                player = obj;
                CameraControl.Ins.SetZoom(true);
                // The camera is snapped onto the player at z = -10 while ProCamera2D is off, and
                // its movement is reset before it is re-enabled and given the player as its
                // target.
                CameraControl.Ins.proCamera.enabled = false;
                CameraControl.Ins.mainCamera.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, -10);
                Camera.main.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().ResetMovement();
                CameraControl.Ins.proCamera.enabled = true;
                CameraControl.Ins.SetTarget(obj.transform);
            }
            else if (data.prefab.layer == LayerMask.NameToLayer("Boss"))
            {
                // The boss prefab is chosen by the IdBoss id on the map's prefab. The final zoom
                // depends on list order, because a boss later in listObj replaces the player's
                // SetZoom(true) with false.
                GameObject bossObj = Instantiate(PrefabManager.Ins.boss[data.prefab.GetComponent<IdBoss>().id], data.trans.position - new Vector3(0f, 0f, data.trans.position.z), Quaternion.identity);
                boss = bossObj;
                CameraControl.Ins.SetZoom(false);
            }
            else if (data.prefab.GetComponent<TileID>().id == 83)
            {
                posBulletBoss.Add(data.trans.position);
            }
            else if (data.prefab.GetComponent<TileID>().id == 87)
            {
                posHeartBoss.Add(data.trans.position);
            }
            else
            {
                // Other objects are pooled and placed 5 units further along z than their stored
                // position, with flips applied only when they have a SpriteRenderer.
                var objMap = data.prefab.Spawn(parentObj.transform, data.trans.position + new Vector3(0, 0, 5), data.trans.rotation);
                SpriteRenderer s = objMap.GetComponent<SpriteRenderer>();
                if (s != null)
                {
                    s.flipX = data.flipX;
                    s.flipY = data.flipY;
                }
                objMap.transform.localScale = data.trans.scale;


                if (listObject.Count > 0)
                {
                    for (int j = 0; j < listObject.Count; j++)
                    {
                        if (listObject[j].Equals(data.prefab))
                        {
                            continue;
                        }
                        else
                        {
                            listObject.Add(data.prefab);
                            break;
                        }
                    }
                }
                else
                {
                    listObject.Add(data.prefab);
                }
            }
        }
    }
    /// <summary>
    /// Checkpoints are recycled and spawned again only on a full restart. On a keep-progress
    /// respawn, the checkpoints already spawned stay as they are.
    /// </summary>
    void SpawnCheckPoint()
    {
        if (checkPoints == null)
        {
            checkPoints = new List<GameObject>();
        }
        else
        {
            checkPoints.Clear();
        }
        for (var i = 0; i < mapSelect.checkPoint.Count; i++)
        {
            Obj data = mapSelect.checkPoint[i];
            if (data.prefab == null)
            {
                continue;
            }
            data.prefab.Spawn(parentCheckPoint.transform, data.trans.position + new Vector3(0, 0, 5), data.trans.rotation);
            if (checkPoints.Count > 0)
            {
                for (int j = 0; j < checkPoints.Count; j++)
                {
                    if (checkPoints[j].Equals(data.prefab))
                    {
                        continue;
                    }
                    else
                    {
                        checkPoints.Add(data.prefab);
                        break;
                    }
                }
            }
            else
            {
                checkPoints.Add(data.prefab);
            }
        }
    }

    void SpawnMonster()
    {
        if (listMonster == null)
        {
            listMonster = new List<GameObject>();
        }
        else
        {
            listMonster.Clear();
        }

        for (var i = 0; i < mapSelect.listMonster.Count; i++)
        {
            Obj data = mapSelect.listMonster[i];
            if (data.prefab == null)
            {
                continue;
            }
            var monsterObj = data.prefab.Spawn(parentMonster.transform, data.trans.position, data.trans.rotation);
            monsterObj.transform.localScale = data.trans.scale;
            // Monsters with EnemyInTree are started with MoveUp right after spawning.
            if (monsterObj.GetComponent<EnemyInTree>())
            {
                monsterObj.GetComponent<EnemyInTree>().MoveUp();
            }
            if (listMonster.Count > 0)
            {
                for (int j = 0; j < listMonster.Count; j++)
                {
                    if (listMonster[j].Equals(data.prefab))
                    {
                        continue;
                    }
                    else
                    {
                        listMonster.Add(data.prefab);
                        break;
                    }
                }
            }
            else
            {
                listMonster.Add(data.prefab);
            }

        }
    }

    /// <summary>
    /// Hide tiles take materialHide as their material, so the fade coroutines, which change its
    /// colour, act on all of them together. They are not recorded in any list, so they stay in
    /// place through a respawn.
    /// </summary>
    void SpawnHide()
    {
        for (var i = 0; i < mapSelect.listHide.Count; i++)
        {
            Tileset data = mapSelect.listHide[i];
            var tileObj = PrefabManager.Ins.tiledObj.Spawn(parentHide.transform, data.trans.position, data.trans.rotation);
            tileObj.transform.localScale = data.trans.scale;
            SpriteRenderer tileSprite = tileObj.GetComponent<SpriteRenderer>();
            tileSprite.material = materialHide;
            tileSprite.sprite = data.sprite;
            tileSprite.flipX = data.flipX;
            tileSprite.flipY = data.flipY;
        }
    }

    void SpawnColliderObj()
    {
        for (var i = 0; i < mapSelect.listColliderObj.Count; i++)
        {
            ObjectMove data = mapSelect.listColliderObj[i];
            if (data.prefab == null)
            {
                continue;
            }
            // Moving colliders start at their first path point, so pathMove needs at least one
            // point. They are not listed anywhere, so a respawn leaves them running.
            var objMove = data.prefab.Spawn(parentColliderObj.transform, data.pathMove[0]);
            ObjectMoveModel omodel = objMove.GetComponent<ObjectMoveModel>();
            omodel.pathMove = data.pathMove;
            omodel.property = data.property;
            omodel.MoveToPath();
        }
    }
    void SpawnColliderEnemy()
    {
        for (var i = 0; i < mapSelect.listEnemy.Count; i++)
        {
            EnemyMovePath data = mapSelect.listEnemy[i];
            if (data.prefab == null)
            {
                continue;
            }
            var objMove = data.prefab.Spawn(parentEnemy.transform, data.pathMove[0]);
            // Path enemies are appended to listMonster, which SpawnMonster creates or clears. This
            // method must therefore run after SpawnMonster, and its enemies are recycled together
            // with the monsters on respawn.
            if (listMonster.Count > 0)
            {
                for (int j = 0; j < listMonster.Count; j++)
                {
                    if (listMonster[j].Equals(data.prefab))
                    {
                        continue;
                    }
                    else
                    {
                        listMonster.Add(data.prefab);
                        break;
                    }
                }
            }
            else
            {
                listMonster.Add(data.prefab);
            }
            EnemyModel enemyModel = objMove.GetComponent<EnemyModel>();
            enemyModel.pathMove = data.pathMove;
            enemyModel.propertyEnemy = data.property;
            enemyModel.MoveToPath();
        }
    }

    void SpawnStar()
    {
        if (starItems == null)
        {
            starItems = new List<GameObject>();
        }
        else
        {
            starItems.Clear();
        }

        for (var i = 0; i < mapSelect.starItem.Count; i++)
        {

            Obj data = mapSelect.starItem[i];
            if (data.prefab == null)
            {
                continue;
            }
            data.prefab.Spawn(parentStar.transform, data.trans.position, data.trans.rotation);
            if (starItems.Count == 0)
            {
                starItems.Add(data.prefab);
            }
            else
            {
                for (int j = 0; j < starItems.Count; j++)
                {
                    if (starItems[j].Equals(data.prefab))
                    {
                        continue;
                    }
                    else
                    {
                        starItems.Add(data.prefab);
                        break;
                    }
                }
            }
        }
    }



    /// <summary>
    /// Called once from Start, and SpawnNextMap reuses these containers. The monster container is
    /// moved to z = -2 before it is parented.
    /// </summary>
    void SpawnParent()
    {
        parentMap = new GameObject("parentMap");
        parentColliderObj = new GameObject("colliderObj");
        parentColliderObj.transform.SetParent(parentMap.transform);

        parentTile = new GameObject("map");
        parentTile.transform.SetParent(parentMap.transform);
        parentTileBG = new GameObject("bg");
        parentTileBG.transform.SetParent(parentMap.transform);

        parentCollider = new GameObject("collider");
        parentCollider.transform.SetParent(parentMap.transform);
        parentItems = new GameObject("item");
        parentItems.transform.SetParent(parentMap.transform);
        parentObj = new GameObject("object");
        parentObj.transform.SetParent(parentMap.transform);

        parentMonster = new GameObject("monster");
        parentMonster.transform.position = parentMonster.transform.position + new Vector3(0, 0, -2);
        parentMonster.transform.SetParent(parentMap.transform);

        parentHide = new GameObject("hide");
        parentHide.transform.SetParent(parentMap.transform);

        parentEnemy = new GameObject("enemy");
        parentEnemy.transform.SetParent(parentMap.transform);

        parentCheckPoint = new GameObject("checkPoint");
        parentCheckPoint.transform.SetParent(parentMap.transform);

        parentStar = new GameObject("star");
        parentStar.transform.SetParent(parentMap.transform);
    }

    void SpawnMap()
    {
        SpawnTileMap();
        SpawnCollider();
        SpawnItem();
        SpawnObject();
        SpawnCheckPoint();
        SpawnMonster();
        SpawnHide();
        SpawnColliderObj();
        SpawnColliderEnemy();
        SpawnStar();

        CameraControl.Ins.SetBound(mapSelect.top, mapSelect.right, mapSelect.bot, mapSelect.left);
        // The kill box spans the map width. With left = -10 and right = 30 it is 40 wide, centred
        // at x = 10, 2 units below bot.
        boxKill.size = new Vector2(Mathf.Abs(mapSelect.right) + Mathf.Abs(mapSelect.left), 1);
        boxKill.transform.position = new Vector3((mapSelect.right + mapSelect.left) / 2, mapSelect.bot - 2);
    }

    public void ReSpawnMap(bool saveMe = false)
    {
        // A full restart also clears the watched-video count; a keep-progress respawn leaves it as
        // it is.
        if (!saveMe)
        {
            GameManager.Ins.countWatchVideo = 0;
        }
        GameManager.Ins.popupControl.StopGameover();
        StartCoroutine(ReSpawnMapCoroutine(saveMe));
    }

    IEnumerator ReSpawnMapCoroutine(bool saveMe = false)
    {
        // The rebuild below starts only after waiting timeExit following the exit transition.
        CameraControl.Ins.TransitionExit();
        GameManager.Ins.uiGamePlay.ResetItems(saveMe);
        yield return new WaitForSeconds(CameraControl.Ins.timeExit);
        CameraControl.Ins.basicBlit.enabled = true;
        ResetHide();
        // Items, monsters (path enemies included) and objects are recycled by prefab through the
        // lists the Spawn methods filled. Tiles, colliders, hide tiles and moving colliders stay
        // as spawned.
        for (int i = 0; i < listItem.Count; i++)
        {
            ObjectPool.RecycleAll(listItem[i]);
        }
        listItem.Clear();

        for (int i = 0; i < listMonster.Count; i++)
        {
            ObjectPool.RecycleAll(listMonster[i]);
        }
        listMonster.Clear();
        for (int i = 0; i < listObject.Count; i++)
        {
            ObjectPool.RecycleAll(listObject[i]);
        }
        listObject.Clear();

        if (player != null)
        {
            // The player was instantiated rather than pooled, so it is destroyed instead of
            // recycled.
            Destroy(player);
        }
        if(boss!=null)
        {
            boss.Recycle();
        }
        // Only a full restart resets checkpoints, stars and isCheckpointed. Keeping progress
        // leaves the reached checkpoint and the stars unchanged.
        if (!saveMe)
        {
            for (int i = 0; i < checkPoints.Count; i++)
            {
                ObjectPool.RecycleAll(checkPoints[i]);
            }
            checkPoints.Clear();
            isCheckpointed = false;
            SpawnCheckPoint();
            for (int i = 0; i < starItems.Count; i++)
            {
                ObjectPool.RecycleAll(starItems[i]);
            }
            starItems.Clear();
            SpawnStar();
        }

        // SpawnObject creates a new player, placed at posCheckPoint when saveMe is true.
        SpawnItem();
        SpawnObject(saveMe);
        SpawnMonster();
        SpawnColliderEnemy();

        yield return new WaitForSeconds(CameraControl.Ins.timeEnter);

        // A full restart gives 3 hearts, and a keep-progress respawn gives 1.
        if (!saveMe)
        {
            GameManager.Ins.uiGamePlay.ResetHeart(3);
        }
        else
        {
            GameManager.Ins.uiGamePlay.ResetHeart(1);
        }
        CameraControl.Ins.TransitionEnter();
    }

    public void SpawnNextMap(bool invoke = true)
    {
        GameManager.Ins.countWatchVideo = 0;
        GameManager.Ins.popupControl.StopGameover();
        // With no arguments, C# prefers the overload that needs no default values. This call
        // therefore starts the IEnumerator SpawnNextMap and does not call this method again.
        StartCoroutine(SpawnNextMap());
    }

    IEnumerator SpawnNextMap()
    {
        CameraControl.Ins.TransitionExit();
        yield return new WaitForSeconds(CameraControl.Ins.timeExit);
        if (player != null)
        {
            Destroy(player);
        }
        if (boss != null)
        {
            boss.Recycle();
        }
        ResetHide();
        // Here the parameterless ObjectPool.RecycleAll is used instead of recycling by prefab,
        // before the next model is spawned into the same containers.
        ObjectPool.RecycleAll();
        // The index moves to the next entry, so map 10 leads to listMap[11], and listMap must have
        // an entry there.
        map += 1;
        mapSelect = listMap[map];
        SetBG();
        SpawnMap();

        yield return new WaitForSeconds(CameraControl.Ins.timeEnter);
        GameManager.Ins.uiGamePlay.ResetItems();
        GameManager.Ins.uiGamePlay.ResetHeart(3);
        CameraControl.Ins.TransitionEnter();
    }
}
