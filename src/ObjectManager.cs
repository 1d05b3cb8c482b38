/*
 * Keeps a reusable set of game objects so that things spawned often, such as snake segments,
 * candies, power-ups, map markers and effects, are instantiated once and then recycled by
 * switching state instead of being destroyed. Init loads the prefabs from Resources.
 * GetObjectFromPool asks FindFromPool for an entry of the requested OBJECTTYPE whose groupName is
 * Pooled, and when there is none, FactoryCreateGameObject instantiates a new one and appends it to
 * a list. Body segments live in bodyObjectList and every other type lives in pooledExtendObjects;
 * entries are never removed, so the pool only grows, and groupName Pooled versus Scened is the
 * only mark of whether an entry is free. The PushObjectToPool overloads and ResetObjectPool hand
 * entries back by setting Pooled, clearing the visible flag and deactivating them, and the delayed
 * push compares fetchCount so it leaves alone an object that was fetched again while it waited.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//Object Pol Pocket 透過物件池減少遊戲運行期間的Gc，優化效能
public class ObjectManager : UnitySingletonPersistent<ObjectManager>
{
    //貼圖
    public Sprite FireFlyWhite;
    /// <summary>
    /// No method of this class writes any of the sprite fields in this group, FireFlyWhite
    /// included, so each one holds only what is assigned to it from outside, such as in the
    /// inspector.
    /// </summary>
    public Sprite FireFlyRed;
    public Sprite FireFlyGreen;
    public Sprite FireFlyBlue;
    public Sprite HeadBubble_s;
    public Sprite HeadBubble_m;
    public Sprite PowerUpsNewSnakeSmall;
    public Sprite PowerUpsNewSnakeLarge;
    public Sprite CandyPoints5;
    public Sprite CandyPoints10;
    public Sprite CandyPoints20;
    public Sprite CandyPoints25;
    public Sprite CandyPoints30;
    public Sprite CandyPoints40;
    public Sprite CandyPoints50;
    //預製物*****************************************************************************************************************************
    public GameObject prefabSnakeHead;
    public GameObject prefabSnakeBody;
    public GameObject prefabCandy1_s;
    public GameObject prefabCandy2_s;
    public GameObject prefabCandy3_s;
    public GameObject prefabCandy4_s;
    public GameObject prefabCandy5_s;
    public GameObject prefabCandy6_s;
    public GameObject prefabCandy7_s;
    public GameObject prefabCandy8_s;
    public GameObject prefabCandy9_s;
    public GameObject prefabCandy10_s;
    public GameObject prefabCandy11_s;
    public GameObject prefabCandy12_s;
    public GameObject prefabCandy1_m;
    public GameObject prefabCandy2_m;
    public GameObject prefabCandy3_m;
    public GameObject prefabCandy4_m;
    public GameObject prefabCandy5_m;
    public GameObject prefabCandy6_m;
    public GameObject prefabCandy7_m;
    public GameObject prefabCandy8_m;
    public GameObject prefabCandy9_m;
    public GameObject prefabCandy10_m;
    public GameObject prefabCandy11_m;
    public GameObject prefabCandy12_m;
    public GameObject prefabUIPlayerName;
    public GameObject prefabPowerUpsChangeSkin;
    public GameObject prefabPowerUpsSpeedUp;
    public GameObject prefabPowerUpsGrowUp;
    public GameObject prefabPowerUpsMouthUp;
    public GameObject prefabPowerUpsCoin;
    public GameObject prefabPowerUpsKey;
    public GameObject prefabPowerUpsChest;
    public GameObject prefabPowerUpsDiamond;
    public GameObject prefabPowerUpsColorDiamond;
    public GameObject prefabPowerUpsAddTime;
    public GameObject prefabPowerUpsSpreadCandy;
    public GameObject prefabPowerUpsLargeCandy;
    public GameObject prefabPowerUpsMediumCandy;
    public GameObject prefabPowerUpsFireFly;
    public GameObject prefabPowerUpsLittleFireFly;
    public GameObject prefabPowerUpsChangeLightRate;
    public GameObject prefabPowerUpsNewSnake;
    public GameObject prefabPowerUpsSpeedDown;
    public GameObject prefabPowerUpsStrongMagnet;
    public GameObject prefabBackgroundChecker1;
    public GameObject prefabBackgroundChecker2;
    public GameObject prefabBackgroundChecker3;
    public GameObject prefabBackgroundChecker4;
    public GameObject prefabBorder1Top;
    public GameObject prefabBorder1TopLeft;
    public GameObject prefabBorder1TopRight;
    public GameObject prefabBorder1Left;
    public GameObject prefabBorder1Right;
    public GameObject prefabBorder1Bottom;
    public GameObject prefabBorder1BottomLeft;
    public GameObject prefabBorder1BottomRight;
    public GameObject prefabBorder2Top;
    public GameObject prefabBorder2TopLeft;
    public GameObject prefabBorder2TopRight;
    public GameObject prefabBorder2Left;
    public GameObject prefabBorder2Right;
    public GameObject prefabBorder2Bottom;
    public GameObject prefabBorder2BottomLeft;
    public GameObject prefabBorder2BottomRight;
    public GameObject prefabBorder3Top;
    public GameObject prefabBorder3TopLeft;
    public GameObject prefabBorder3TopRight;
    public GameObject prefabBorder3Left;
    public GameObject prefabBorder3Right;
    public GameObject prefabBorder3Bottom;
    public GameObject prefabBorder3BottomLeft;
    public GameObject prefabBorder3BottomRight;
    public GameObject prefabBorder4Top;
    public GameObject prefabBorder4TopLeft;
    public GameObject prefabBorder4TopRight;
    public GameObject prefabBorder4Left;
    public GameObject prefabBorder4Right;
    public GameObject prefabBorder4Bottom;
    public GameObject prefabBorder4BottomLeft;
    public GameObject prefabBorder4BottomRight;
    public GameObject prefabLevelClearCircle;
    public GameObject prefabLevelClearStar;
    public GameObject prefabLevelClearAddCoin;
    public GameObject prefabMapWhitePoint;
    public GameObject prefabMapGreenPoint;
    public GameObject prefabMapRedPoint;
    public GameObject prefabMapRedCross;
    public GameObject prefabEffectMouthUp;
    public GameObject prefabEffectParticleExplosion;
    public GameObject prefabEffectBlackHole;
    public GameObject prefabEffectBossParticle;
    public GameObject prefabEffectCoinPop;
    public GameObject prefabEffectEmitIndicator;
    public GameObject prefabEffectFlyTimer;    
    public GameObject prefabEffectBlinking;
    public GameObject prefabEffectFlyKey;
    public GameObject prefabEffectKeyIcon;
    public GameObject prefabEffectBarToolTip;
    public GameObject prefabEffectMouseWhite;
    public GameObject prefabEffectMouseGrey;
    public GameObject prefabEffectParticle;
    public GameObject prefabEffectEatSmallCandy;
    public GameObject prefabEffectSmallCandyPoint;
    public GameObject prefabEffectEatPowerUp;
    public GameObject prefabEffectSnakeDead;

    //物件池存放參數，使用列表
    public List<ExtendGameObject> pooledExtendObjects = new List<ExtendGameObject>();//存放所有class ExtendGameObject的物件
    /// <summary>
    /// Holds only SNAKEBODY entries, so fetching a segment scans just the segments and not the
    /// whole mixed pool. ResetObjectPool walks this list in a separate pass because
    /// pooledExtendObjects does not contain these entries.
    /// </summary>
    public List<ExtendGameObject> bodyObjectList = new List<ExtendGameObject>();//專門存放蛇身ExtendGameObject物件的陣列
    /// <summary>
    /// Holds SnakeHead components, not ExtendGameObject wrappers. None of the pooling methods here
    /// touch it, and heads made by the factory are tracked in pooledExtendObjects like any other
    /// type.
    /// </summary>
    public List<SnakeHead> allSnakesList = new List<SnakeHead>();//存放所有蛇的物件陣列

    /// <summary>
    /// Fills the prefab fields from Resources. It must run before the first fetch that needs to
    /// instantiate, because FactoryCreateGameObject passes these fields to Instantiate and Unity
    /// throws when asked to instantiate null. Each assignment replaces any inspector value, even
    /// with null when a path finds nothing or the asset is not a GameObject, because of the as
    /// cast. Calling it again reloads the same references and leaves existing pooled objects
    /// untouched.
    /// </summary>
    public void Init()
    {
        //載入物件池所需的預製物
        prefabSnakeHead = Resources.Load("PreFabSnakeHead") as GameObject;
        // Resources.Load takes a path relative to a Resources folder, without the extension. The
        // prefix spelling differs between groups below (PreFab, Prefab, prefab), so each string
        // has to follow the name of its own asset.
        prefabSnakeBody = Resources.Load("PreFabSnakeBody") as GameObject;
        prefabCandy1_s = Resources.Load("PreFabCandy1_s") as GameObject;
        prefabCandy2_s = Resources.Load("PreFabCandy2_s") as GameObject;
        prefabCandy3_s = Resources.Load("PreFabCandy3_s") as GameObject;
        prefabCandy4_s = Resources.Load("PreFabCandy4_s") as GameObject;
        prefabCandy5_s = Resources.Load("PreFabCandy5_s") as GameObject;
        prefabCandy6_s = Resources.Load("PreFabCandy6_s") as GameObject;
        prefabCandy7_s = Resources.Load("PreFabCandy7_s") as GameObject;
        prefabCandy8_s = Resources.Load("PreFabCandy8_s") as GameObject;
        prefabCandy9_s = Resources.Load("PreFabCandy9_s") as GameObject;
        prefabCandy10_s = Resources.Load("PreFabCandy10_s") as GameObject;
        prefabCandy11_s = Resources.Load("PreFabCandy11_s") as GameObject;
        prefabCandy12_s = Resources.Load("PreFabCandy12_s") as GameObject;
        prefabCandy1_m = Resources.Load("PreFabCandy1_m") as GameObject;
        prefabCandy2_m = Resources.Load("PreFabCandy2_m") as GameObject;
        prefabCandy3_m = Resources.Load("PreFabCandy3_m") as GameObject;
        prefabCandy4_m = Resources.Load("PreFabCandy4_m") as GameObject;
        prefabCandy5_m = Resources.Load("PreFabCandy5_m") as GameObject;
        prefabCandy6_m = Resources.Load("PreFabCandy6_m") as GameObject;
        prefabCandy7_m = Resources.Load("PreFabCandy7_m") as GameObject;
        prefabCandy8_m = Resources.Load("PreFabCandy8_m") as GameObject;
        prefabCandy9_m = Resources.Load("PreFabCandy9_m") as GameObject;
        prefabCandy10_m = Resources.Load("PreFabCandy10_m") as GameObject;
        prefabCandy11_m = Resources.Load("PreFabCandy11_m") as GameObject;
        prefabCandy12_m = Resources.Load("PreFabCandy12_m") as GameObject;
        prefabUIPlayerName = Resources.Load("PreFabUIPlayerName") as GameObject;
        prefabPowerUpsChangeSkin = Resources.Load("PreFabPowerUpsChangeSkin") as GameObject;
        prefabPowerUpsSpeedUp = Resources.Load("PreFabPowerUpsSpeedUp") as GameObject;
        prefabPowerUpsGrowUp = Resources.Load("PreFabPowerUpsGrowUp") as GameObject;
        prefabPowerUpsMouthUp = Resources.Load("PreFabPowerUpsMouthUp") as GameObject;
        prefabPowerUpsCoin = Resources.Load("PreFabPowerUpsCoin") as GameObject;
        prefabPowerUpsKey = Resources.Load("PreFabPowerUpsKey") as GameObject;
        prefabPowerUpsChest = Resources.Load("PreFabPowerUpsChest") as GameObject;
        prefabPowerUpsDiamond = Resources.Load("PreFabPowerUpsDiamond") as GameObject;
        prefabPowerUpsColorDiamond = Resources.Load("PreFabPowerUpsColorDiamond") as GameObject;
        prefabPowerUpsAddTime = Resources.Load("PreFabPowerUpsAddTime") as GameObject;
        prefabPowerUpsSpreadCandy = Resources.Load("PreFabPowerUpsSpreadCandy") as GameObject;
        // From here the power-up paths use the Prefab spelling. A lookup that fails leaves the
        // field null, and the problem only shows later, when the factory tries to instantiate that
        // type.
        prefabPowerUpsLargeCandy = Resources.Load("PrefabPowerUpsLargeCandy") as GameObject;
        prefabPowerUpsMediumCandy = Resources.Load("PrefabPowerUpsMediumCandy") as GameObject;
        prefabPowerUpsFireFly = Resources.Load("PrefabPowerUpsFireFly") as GameObject;
        prefabPowerUpsLittleFireFly = Resources.Load("PrefabPowerUpsLittleFireFly") as GameObject;
        prefabPowerUpsChangeLightRate = Resources.Load("PrefabPowerUpsChangeLightRate") as GameObject;
        prefabPowerUpsNewSnake = Resources.Load("PrefabPowerUpsNewSnake") as GameObject;
        prefabPowerUpsSpeedDown = Resources.Load("PrefabPowerUpsSpeedDown") as GameObject;
        prefabPowerUpsStrongMagnet = Resources.Load("PrefabPowerUpsStrongMagnet") as GameObject;
        prefabBorder1Top = Resources.Load("PreFabBorder1Top") as GameObject;
        prefabBorder1TopLeft = Resources.Load("PreFabBorder1TopLeft") as GameObject;
        prefabBorder1TopRight = Resources.Load("PreFabBorder1TopRight") as GameObject;
        prefabBorder1Left = Resources.Load("PreFabBorder1Left") as GameObject;
        prefabBorder1Right = Resources.Load("PreFabBorder1Right") as GameObject;
        prefabBorder1Bottom = Resources.Load("PreFabBorder1Bottom") as GameObject;
        prefabBorder1BottomLeft = Resources.Load("PreFabBorder1BottomLeft") as GameObject;
        prefabBorder1BottomRight = Resources.Load("PreFabBorder1BottomRight") as GameObject;
        prefabBorder2Top = Resources.Load("PreFabBorder2Top") as GameObject;
        prefabBorder2TopLeft = Resources.Load("PreFabBorder2TopLeft") as GameObject;
        prefabBorder2TopRight = Resources.Load("PreFabBorder2TopRight") as GameObject;
        prefabBorder2Left = Resources.Load("PreFabBorder2Left") as GameObject;
        prefabBorder2Right = Resources.Load("PreFabBorder2Right") as GameObject;
        prefabBorder2Bottom = Resources.Load("PreFabBorder2Bottom") as GameObject;
        prefabBorder2BottomLeft = Resources.Load("PreFabBorder2BottomLeft") as GameObject;
        prefabBorder2BottomRight = Resources.Load("PreFabBorder2BottomRight") as GameObject;
        prefabBorder3Top = Resources.Load("PreFabBorder3Top") as GameObject;
        prefabBorder3TopLeft = Resources.Load("PreFabBorder3TopLeft") as GameObject;
        prefabBorder3TopRight = Resources.Load("PreFabBorder3TopRight") as GameObject;
        prefabBorder3Left = Resources.Load("PreFabBorder3Left") as GameObject;
        prefabBorder3Right = Resources.Load("PreFabBorder3Right") as GameObject;
        prefabBorder3Bottom = Resources.Load("PreFabBorder3Bottom") as GameObject;
        prefabBorder3BottomLeft = Resources.Load("PreFabBorder3BottomLeft") as GameObject;
        prefabBorder3BottomRight = Resources.Load("PreFabBorder3BottomRight") as GameObject;
        prefabBorder4Top = Resources.Load("PreFabBorder4Top") as GameObject;
        prefabBorder4TopLeft = Resources.Load("PreFabBorder4TopLeft") as GameObject;
        prefabBorder4TopRight = Resources.Load("PreFabBorder4TopRight") as GameObject;
        prefabBorder4Left = Resources.Load("PreFabBorder4Left") as GameObject;
        prefabBorder4Right = Resources.Load("PreFabBorder4Right") as GameObject;
        prefabBorder4Bottom = Resources.Load("PreFabBorder4Bottom") as GameObject;
        prefabBorder4BottomLeft = Resources.Load("PreFabBorder4BottomLeft") as GameObject;
        prefabBorder4BottomRight = Resources.Load("PreFabBorder4BottomRight") as GameObject;
        prefabBackgroundChecker1 = Resources.Load("PreFabBackgroundChecker1") as GameObject;
        prefabBackgroundChecker2 = Resources.Load("PreFabBackgroundChecker2") as GameObject;
        prefabBackgroundChecker3 = Resources.Load("PreFabBackgroundChecker3") as GameObject;
        prefabBackgroundChecker4 = Resources.Load("PreFabBackgroundChecker4") as GameObject;
        prefabLevelClearCircle = Resources.Load("PreFabLevelClearCircle") as GameObject;
        prefabLevelClearStar = Resources.Load("PreFabLevelClearStar") as GameObject;
        prefabLevelClearAddCoin = Resources.Load("PreFabLevelClearAddCoin") as GameObject;
        prefabMapWhitePoint = Resources.Load("PreFabMapWhitePoint") as GameObject;
        prefabMapGreenPoint = Resources.Load("PreFabMapGreenPoint") as GameObject;
        prefabMapRedPoint = Resources.Load("PreFabMapRedPoint") as GameObject;
        prefabMapRedCross = Resources.Load("PreFabMapRedCross") as GameObject;
        prefabEffectMouthUp = Resources.Load("PrefabEffectMouthUp") as GameObject;
        prefabEffectParticleExplosion = Resources.Load("PrefabEffectParticleExplosion") as GameObject;
        // The effect paths from here on start with a lower-case prefix, unlike the two lines
        // above.
        prefabEffectBlackHole = Resources.Load("prefabEffectBlackHole") as GameObject;
        prefabEffectBossParticle = Resources.Load("prefabEffectBossParticle") as GameObject;
        prefabEffectCoinPop = Resources.Load("prefabEffectCoinPop") as GameObject;
        prefabEffectEmitIndicator = Resources.Load("prefabEffectEmitIndicator") as GameObject;
        prefabEffectFlyTimer = Resources.Load("prefabEffectFlyTimer") as GameObject;
        prefabEffectBlinking = Resources.Load("prefabEffectBlinking") as GameObject;
        prefabEffectFlyKey = Resources.Load("prefabEffectFlyKey") as GameObject;
        prefabEffectKeyIcon = Resources.Load("prefabEffectKeyIcon") as GameObject;
        prefabEffectBarToolTip = Resources.Load("prefabEffectBarToolTip") as GameObject;
        prefabEffectMouseWhite = Resources.Load("prefabEffectMouseWhite") as GameObject;
        prefabEffectMouseGrey = Resources.Load("prefabEffectMouseGrey") as GameObject;
        prefabEffectParticle = Resources.Load("prefabEffectParticle") as GameObject;
        prefabEffectEatSmallCandy = Resources.Load("prefabEffectEatSmallCandy") as GameObject;
        prefabEffectSmallCandyPoint = Resources.Load("prefabEffectSmallCandyPoint") as GameObject;
        prefabEffectEatPowerUp = Resources.Load("prefabEffectEatPowerUp") as GameObject;
        prefabEffectSnakeDead = Resources.Load("prefabEffectSnakeDead") as GameObject;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// 取得物件池的物件類型
    /// </summary>
    public ExtendGameObject GetObjectFromPool(OBJECTTYPE _ot)
    {
        // Public entry for getting an object. It reuses the first free entry of the requested type
        // if one exists and instantiates otherwise, then prepares the object for the scene. Both
        // paths leave groupName at Scened before returning, so a second fetch cannot hand out the
        // same entry until it is pushed back.
        ExtendGameObject egoReturn = null;

        //從物件池尋找我們要的物件
        egoReturn = FindFromPool(_ot);

        //如果沒有找到所求要的物件=> 表示沒有被實體化，實體化物件
        if (egoReturn == null)
        {
            // Reached when no entry of this type is Pooled, which includes the very first request
            // for a type. The factory adds the new object to the matching list, so later searches
            // find it once it is pushed back. For example, three candy fetches with no push in
            // between create three instances; after one of them is pushed, a fourth fetch reuses
            // it.
            egoReturn = FactoryCreateGameObject(_ot);
        }
        // Counted so that a delayed push scheduled before this fetch leaves the object alone.
        egoReturn.fetchCount++;
        //顯示物件
        egoReturn.gameObject.SetActive(true);
        //設為可見
        SetVisible(egoReturn,true);

        // Entries whose spriteRenderer field is null skip the material step. The factory cases for
        // map points and for several effects do not assign that field.
        if(egoReturn.spriteRenderer != null)
        {
            // The material is chosen on every fetch, not once at creation, because a reused object
            // may have been created under a different background. With BackgroundID 2 the sprite
            // gets lightMaterial; any other ID, for example 1 or 3, gets defaultMaterial.
            // LevelManager.Instance.sceneData must be available whenever a sprite object is
            // fetched.
            if(LevelManager.Instance.sceneData.BackgroundID == 2)
            {
                egoReturn.spriteRenderer.material = ConfigManager.Instance.lightMaterial;
            }
            else
            {
                // Assigned even though a push already restores defaultMaterial, because
                // ResetObjectPool deactivates entries without touching their material.
                egoReturn.spriteRenderer.material = ConfigManager.Instance.defaultMaterial;
            }
        }

        //傳回物件
        return egoReturn;      
    }
    /// <summary>
    /// 放回物件池
    /// </summary>
    public void PushObjectToPool(GameObject _gameObject)
    {
        // Overload for callers that hold only the GameObject. The object must carry an
        // ExtendGameObject: otherwise GetComponent returns null and the next line throws. An
        // object is fetched again only if it is in one of the pool lists, so pushing an instance
        // that the factory did not make marks it Pooled, but it is never reused.
        ExtendGameObject ego = _gameObject.GetComponent<ExtendGameObject>();

        if(ego.spriteRenderer != null)
        {
            // Restores the default material so that a pooled sprite does not keep lightMaterial.
            // GetObjectFromPool chooses the material again on the next fetch.
            ego.spriteRenderer.material = ConfigManager.Instance.defaultMaterial;
        }

        // Clears the visible flag before deactivation. The ExtendGameObject overload performs the
        // same steps but deactivates first.
        SetVisible(ego,false);

        // Setting Pooled is what makes FindFromPool treat the entry as free; this step, not the
        // deactivation, puts the object back into circulation. Pushing an entry that is already
        // Pooled repeats the same writes and changes nothing.
        ego.groupName = GROUPNAME.Pooled;
        // Deactivation comes last, so the object is already marked Pooled and invisible when Unity
        // calls OnDisable on its scripts during this call.
        _gameObject.SetActive(false);    
    }
    /// <summary>
    /// 放回物件池
    /// </summary>
    public void PushObjectToPool(ExtendGameObject _ego)
    {
        // Same result as the GameObject overload, but it skips the GetComponent lookup because the
        // caller already holds the wrapper.
        if (_ego.spriteRenderer != null)
        {
            _ego.spriteRenderer.material = ConfigManager.Instance.defaultMaterial;
        }

        // Here deactivation comes first, so OnDisable handlers on the object run while groupName
        // is still Scened and the visible flag is unchanged. Handlers that read those values see
        // different state depending on which overload was used.
        _ego.gameObject.SetActive(false);
        
        SetVisible(_ego, false);

        // Neither immediate overload checks fetchCount, so pushing an object that another caller
        // has since fetched again still returns it to the pool.
        _ego.groupName = GROUPNAME.Pooled;
    }

    /// <summary>
    /// 延遲一段時間放回物件池
    /// </summary>
    private IEnumerator PushObjectToPoolDelay(GameObject _gameObject, float _delaySeconds)
    {
        // Runs as a coroutine on this manager, so deactivating the pushed object during the wait
        // does not stop it; stopping this manager's coroutines or disabling the manager would. The
        // GameObject must carry ExtendGameObject, because the lookup happens at once.
        ExtendGameObject ego = _gameObject.GetComponent<ExtendGameObject>();
        // Captured when the push is scheduled, not when the wait ends. Example: fetchCount is 5 at
        // scheduling. If the object is pushed elsewhere and fetched again during the wait,
        // GetObjectFromPool raises it to 6, the comparison below fails and this push is dropped.
        // If nothing fetches it again, the count stays 5 and the object is pushed.
        int fetchCount = ego.fetchCount;
        // WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds the push until time runs
        // again.
        yield return new WaitForSeconds(_delaySeconds);

        // An object already returned during the wait is pushed again, which sets the same Pooled
        // state. One that was handed out again in the meantime belongs to its new caller.
        if (ego.fetchCount == fetchCount)
        {
            // Goes through the GameObject overload, which repeats the GetComponent lookup on the
            // same object.
            PushObjectToPool(_gameObject);
        }
    }

    /// <summary>
    /// 延遲一段時間放回物件池
    /// </summary>
    public void PushObjectToPool(GameObject _gameObject, float _delaySeconds)
    {
        // Returns at once; the object stays active and Scened until the delay ends. Several
        // delayed pushes for one object can be pending together, and each compares fetchCount
        // against the value it captured itself.
        StartCoroutine(PushObjectToPoolDelay(_gameObject, _delaySeconds));
    }

    /// <summary>
    /// 從物件池尋找入參的物件，如果不存在則傳回 null
    /// class ExtendGameObject 是proto object的類別結構，傳回此類別，表示已經存在此物件
    /// 如果傳回 null = 表示沒有此pooled物件的存在。
    /// </summary>
    private ExtendGameObject FindFromPool(OBJECTTYPE _ot)
    {
        //把傳回搜尋的物件，預設 null
        ExtendGameObject egoReturn = null;

        //如果搜尋的是蛇身的物件
        if (_ot == OBJECTTYPE.SNAKEBODY)
        {
            //取得蛇身專門存放的bodyObjectList物件陣列長度
            int length = bodyObjectList.Count;

            //用for迴圈去查表
            for (int i = 0;i<length;i++)
            {
                //如果是隱藏狀態表示是可用物件，而且類型是為蛇身
                if(bodyObjectList[i].groupName == GROUPNAME.Pooled && bodyObjectList[i].objectType == _ot)
                {
                    //把物件狀態改為"使用中"
                    bodyObjectList[i].groupName = GROUPNAME.Scened;

                    //傳回此物件
                    egoReturn = bodyObjectList[i];
                    // Stops at the first match, so the free segment with the lowest index is
                    // reused first. The switch to Scened just above happens before the return,
                    // which keeps the same entry from being found twice. If no segment is free,
                    // the loop ends and null is returned.
                    break;
                }
            }
        }
        else
        {
            //如果搜尋的非蛇身那是別的物件

            //取得pooledExtendObjects物件池陣列的總長度
            int length = pooledExtendObjects.Count;
            //開始遍歷查詢
            for (int i = 0; i < length; i++)
            {
                //如果是隱藏狀態表示是可用物件，而且類型相符
                if (pooledExtendObjects[i].groupName == GROUPNAME.Pooled && pooledExtendObjects[i].objectType == _ot)
                {
                    //把物件狀態改為"使用中"
                    pooledExtendObjects[i].groupName = GROUPNAME.Scened;

                    //傳回此物件
                    egoReturn = pooledExtendObjects[i];
                    // Same first-match rule for the mixed list. Because many types are interleaved
                    // here, the scan may pass many entries of other types, so its cost grows with
                    // the total size of the pool, not with the number of entries of the requested
                    // type.
                    break;
                }
            }
        }
        //傳回搜尋的物件
        return egoReturn;       
    }
    /// <summary>
    /// 工廠創建遊戲物件，並回傳 type ExtendGameObject 遊戲物件改裝的超強class，我將它命名為 ExtendGameObject
    /// </summary>
    private ExtendGameObject FactoryCreateGameObject(OBJECTTYPE _ot)
    {
        //遊戲物件proto object畢生所有來源
        GameObject goProto = null;
        //proto object期待已久的外衣
        ExtendGameObject egoReturn = null;

        //從輸入參數得到我們想要實體化的遊戲物件為何
        switch (_ot)
        {
            // Each case instantiates a fresh copy of its prefab, takes the copy's ExtendGameObject
            // and caches the components callers will use, so they need no GetComponent later. The
            // prefab must carry ExtendGameObject, or GetComponent returns null and the next
            // assignment throws. A type with no case here leaves egoReturn null, and nothing is
            // added to either list.
            case OBJECTTYPE.SNAKEHEAD:
            {
                goProto = Instantiate(prefabSnakeHead);

                //並且存入物件池 cache起來
                egoReturn = goProto.GetComponent<ExtendGameObject>();
                // mainBehaviour receives a different component type per case (SnakeHead, Candy,
                // PowerUps, Image, TextMeshProUGUI and others), so callers must cast it to the
                // type that matches objectType.
                egoReturn.mainBehaviour = goProto.GetComponent<SnakeHead>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.SNAKEBODY:
            {
                //實體化物件
                goProto = Instantiate(prefabSnakeBody);

                //並且存入物件池 cache起來,專門存放蛇身的陣列bodyObjectList
                egoReturn = goProto.GetComponent<ExtendGameObject>();
                // Only the body case gives the behaviour a reference back to its wrapper (next
                // line), so SnakeBody can reach its own pool entry without a lookup. If the prefab
                // has no SnakeBody, the cast yields null and setting ego throws.
                egoReturn.mainBehaviour = goProto.GetComponent<SnakeBody>();

                //把 proto object期待已久的外衣設定在專屬蛇身主類別中
                ((SnakeBody)egoReturn.mainBehaviour).ego = egoReturn;

                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            // The twelve small candy cases differ only in the prefab they copy. All of them use
            // Candy as mainBehaviour and cache the SpriteRenderer for the material step in
            // GetObjectFromPool.
            case OBJECTTYPE.CANDY1_S:
            {
                //實體化物件
                goProto = Instantiate(prefabCandy1_s);

                //並且存入物件池 cache起來
                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY2_S:
            {
                //實體化物件
                goProto = Instantiate(prefabCandy2_s);

                //並且存入物件池 cache起來
                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY3_S:
            {
                //實體化物件
                goProto = Instantiate(prefabCandy3_s);

                //並且存入物件池 cache起來
                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY4_S:
            {
                goProto = Instantiate(prefabCandy4_s);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY5_S:
            {
                goProto = Instantiate(prefabCandy5_s);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY6_S:
            {
                goProto = Instantiate(prefabCandy6_s);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY7_S:
            {
                goProto = Instantiate(prefabCandy7_s);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY8_S:
            {
                goProto = Instantiate(prefabCandy8_s);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY9_S:
            {
                goProto = Instantiate(prefabCandy9_s);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY10_S:
            {
                goProto = Instantiate(prefabCandy10_s);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY11_S:
            {
                goProto = Instantiate(prefabCandy11_s);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY12_S:
            {
                goProto = Instantiate(prefabCandy12_s);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            // The medium candy cases mirror the small ones, and each number maps to the prefab
            // with the same number.
            case OBJECTTYPE.CANDY1_M:
            {
                //實體化物件
                goProto = Instantiate(prefabCandy1_m);

                //並且存入物件池 cache起來
                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY2_M:
            {
                goProto = Instantiate(prefabCandy2_m);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY3_M:
            {
                goProto = Instantiate(prefabCandy3_m);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY4_M:
            {
                goProto = Instantiate(prefabCandy4_m);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY5_M:
            {
                goProto = Instantiate(prefabCandy5_m);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY6_M:
            {
                goProto = Instantiate(prefabCandy6_m);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY7_M:
            {
                goProto = Instantiate(prefabCandy7_m);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY8_M:
            {
                goProto = Instantiate(prefabCandy8_m);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY9_M:
            {
                goProto = Instantiate(prefabCandy9_m);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY10_M:
            {
                goProto = Instantiate(prefabCandy10_m);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY11_M:
            {
                goProto = Instantiate(prefabCandy11_m);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.CANDY12_M:
            {
                goProto = Instantiate(prefabCandy12_m);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Candy>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            // Every power-up case caches its PowerUps component, so how one power-up differs from
            // another comes from its prefab alone.
            case OBJECTTYPE.POWERUPSCHEST:
            {
                goProto = Instantiate(prefabPowerUpsChest);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSCOIN:
            {
                goProto = Instantiate(prefabPowerUpsCoin);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSCOLORDIAMOND:
            {
                goProto = Instantiate(prefabPowerUpsColorDiamond);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSDIAMOND:
            {
                goProto = Instantiate(prefabPowerUpsDiamond);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSADDTIME:
            {
                goProto = Instantiate(prefabPowerUpsAddTime);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSSPREADCANDY:
            {
                goProto = Instantiate(prefabPowerUpsSpreadCandy);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSGROWUP:
            {
                goProto = Instantiate(prefabPowerUpsGrowUp);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSKEY:
            {
                goProto = Instantiate(prefabPowerUpsKey);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSMOUTHUP:
            {
                goProto = Instantiate(prefabPowerUpsMouthUp);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSSPEEDUP:
            {
                goProto = Instantiate(prefabPowerUpsSpeedUp);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSCHANGESKIN:
            {
                goProto = Instantiate(prefabPowerUpsChangeSkin);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSLARGECANDY:
            {
                goProto = Instantiate(prefabPowerUpsLargeCandy);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSMEDIUMCANDY:
            {
                goProto = Instantiate(prefabPowerUpsMediumCandy);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSFIREFLY:
            {
                goProto = Instantiate(prefabPowerUpsFireFly);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSLITTLEFIREFLY:
            {
                goProto = Instantiate(prefabPowerUpsLittleFireFly);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSCHANGELIGHTRATE:
            {
                goProto = Instantiate(prefabPowerUpsChangeLightRate);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSNEWSNAKE:
            {
                goProto = Instantiate(prefabPowerUpsNewSnake);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSSPEEDDOWN:
            {
                goProto = Instantiate(prefabPowerUpsSpeedDown);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.POWERUPSSTRONGMAGNET:
            {
                goProto = Instantiate(prefabPowerUpsStrongMagnet);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<PowerUps>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            // The background checker cases call GetComponent on egoReturn instead of goProto. Both
            // are on the same GameObject, so the result is the same component. These cases set no
            // mainBehaviour.
            case OBJECTTYPE.BACKGROUNDCHECKER1:
            {
                goProto = Instantiate(prefabBackgroundChecker1);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.spriteRenderer = egoReturn.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.BACKGROUNDCHECKER2:
            {
                goProto = Instantiate(prefabBackgroundChecker2);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.spriteRenderer = egoReturn.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.BACKGROUNDCHECKER3:
            {
                goProto = Instantiate(prefabBackgroundChecker3);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.spriteRenderer = egoReturn.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.BACKGROUNDCHECKER4:
            {
                goProto = Instantiate(prefabBackgroundChecker4);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.spriteRenderer = egoReturn.GetComponent<SpriteRenderer>();
                break;
            }
            // The map point cases set only the wrapper, so mainBehaviour and spriteRenderer keep
            // whatever the prefab's ExtendGameObject already holds.
            case OBJECTTYPE.MAPWHITEPOINT:
            {
                goProto = Instantiate(prefabMapWhitePoint);
                egoReturn = goProto.GetComponent<ExtendGameObject>();
                break;
            }
            case OBJECTTYPE.MAPGREENPOINT:
            {
                goProto = Instantiate(prefabMapGreenPoint);
                egoReturn = goProto.GetComponent<ExtendGameObject>();
                break;
            }
            case OBJECTTYPE.MAPREDPOINT:
            {
                goProto = Instantiate(prefabMapRedPoint);
                egoReturn = goProto.GetComponent<ExtendGameObject>();
                break;
            }
            case OBJECTTYPE.MAPREDCROSS:
            {
                goProto = Instantiate(prefabMapRedCross);
                egoReturn = goProto.GetComponent<ExtendGameObject>();
                break;
            }
            case OBJECTTYPE.EFFECTMOUTHUP:
            {
                goProto = Instantiate(prefabEffectMouthUp);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<MouthUpEffect>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            // This effect and most of those below cache only their behaviour. Among the effects,
            // only the mouth-up, blinking and small candy point cases also cache a SpriteRenderer.
            case OBJECTTYPE.EFFECTBOSSPARTICLE:
            {
                goProto = Instantiate(prefabEffectBossParticle);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<BossParticleEffect>();               
                break;
            }
            case OBJECTTYPE.EFFECTCOINPOP:
            {
                goProto = Instantiate(prefabEffectCoinPop);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<CoinPopEffect>();    
                break;
            }
            case OBJECTTYPE.EFFECTEMITINDICATOR:
            {
                goProto = Instantiate(prefabEffectEmitIndicator);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<EmitIndicatorEffect>();
                break;
            }
            case OBJECTTYPE.EFFECTFLYTIMER:
            {
                goProto = Instantiate(prefabEffectFlyTimer);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<FlyTimerEffect>();
                break;
            }
            case OBJECTTYPE.EFFECTBLINKING:
            {
                goProto = Instantiate(prefabEffectBlinking);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<BlinkingEffect>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.EFFECTFLYKEY:
            {
                goProto = Instantiate(prefabEffectFlyKey);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<FlyKeyEffect>();
                break;
            }
            case OBJECTTYPE.EFFECTKEYICON:
            {
                goProto = Instantiate(prefabEffectKeyIcon);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                // Here mainBehaviour holds a UI Image rather than a game script, so callers that
                // read this type must cast it to Image.
                egoReturn.mainBehaviour = goProto.GetComponent<Image>();
                break;
            }
            case OBJECTTYPE.EFFECTBARTOOLTIP:
            {
                goProto = Instantiate(prefabEffectBarToolTip);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                // Transform.Find with a plain name searches only direct children, so the prefab
                // needs a child called ToolTipText that holds a TextMeshProUGUI. Without that
                // child, Find returns null and the GetComponent call throws.
                egoReturn.mainBehaviour = goProto.transform.Find("ToolTipText").GetComponent<TextMeshProUGUI>();
                break;
            }
            case OBJECTTYPE.EFFECTMOUSEWHITE:
            {
                goProto = Instantiate(prefabEffectMouseWhite);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                // The white and grey mouse prefabs share the Mouse behaviour and differ only in
                // their prefab.
                egoReturn.mainBehaviour = goProto.GetComponent<Mouse>();
                break;
            }
            case OBJECTTYPE.EFFECTMOUSEGREY:
            {
                goProto = Instantiate(prefabEffectMouseGrey);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Mouse>();
                break;
            }
            case OBJECTTYPE.EFFECTPARTICLE:
            {
                goProto = Instantiate(prefabEffectParticle);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<Particle>();
                break;
            }
            case OBJECTTYPE.EFFECTEATSMALLCANDY:
            {
                goProto = Instantiate(prefabEffectEatSmallCandy);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<EffectEatCany>();
                break;
            }
            case OBJECTTYPE.EFFECTSMALLCANDYPOINT:
            {
                goProto = Instantiate(prefabEffectSmallCandyPoint);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.mainBehaviour = goProto.GetComponent<CandyPointsNumber>();
                egoReturn.spriteRenderer = goProto.GetComponent<SpriteRenderer>();
                break;
            }
            case OBJECTTYPE.EFFECTEATPOWERUPS:
            {
                goProto = Instantiate(prefabEffectEatPowerUp);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                // These two particle effects fill particleSys instead of mainBehaviour, so callers
                // drive them through the ParticleSystem directly.
                egoReturn.particleSys = goProto.GetComponent<ParticleSystem>();
                break;
            }
            case OBJECTTYPE.EFFECTSNAKEDEAD:
            {
                goProto = Instantiate(prefabEffectSnakeDead);

                egoReturn = goProto.GetComponent<ExtendGameObject>();
                egoReturn.particleSys = goProto.GetComponent<ParticleSystem>();
                break;
            }
        }

       
        //如果成功建立物件，依蛇身或非蛇身存入不同的陣列
        if (egoReturn != null)
        {
            //設置存放物件池的狀態=> "使用中"
            egoReturn.groupName = GROUPNAME.Scened;
            //設置物件池訪類別
            egoReturn.objectType = _ot;

            // The new entry was marked Scened just above, before it reaches a list, so it is
            // already reserved for the current caller. SNAKEBODY goes to bodyObjectList because
            // that is the only list FindFromPool searches for it, and every other type goes to
            // pooledExtendObjects. An entry filed in the wrong list would never be found after a
            // push, and the pool would keep instantiating.
            if(_ot == OBJECTTYPE.SNAKEBODY)
            {
               bodyObjectList.Add(egoReturn);
            }
            else
            {
                pooledExtendObjects.Add(egoReturn);
            }
        }

        //傳回class ExtendGameObject改造遊戲宿主為一體，讓該類別專注在轉知訊號管理上
        return egoReturn;
    }
    /// <summary>
    /// 設定EGO類別內部的可見狀態
    /// </summary>
    private void SetVisible(ExtendGameObject _ego,bool _isVisible)
    {
        //斷言不行為null
        if(_ego == null)
        {
            // A null wrapper is ignored instead of throwing. Unity's == also reports a destroyed
            // component as null, so a destroyed wrapper returns here too.
            return;
        }

        //隱藏或顯示
        if(_isVisible)
        {
            // This method only writes isVisble; its callers change the renderer material and the
            // active state separately.
            _ego.isVisble = true;       
        }
        else
        {
            _ego.isVisble = false;      
        }
    }
    /// <summary>
    /// 直接關閉遊戲物件池，不須 for(ExtendGameObject ego in pooledExtendObjects) foreach 和 List remove的程式執行
    /// </summary>
    public void ResetObjectPool()
    {
        // Returns every entry to the free state at once without removing any of them, so all
        // instantiated objects stay available for reuse. Unlike PushObjectToPool it leaves
        // materials as they are, which is why GetObjectFromPool always assigns one. fetchCount is
        // not changed, so a delayed push pending from before the reset still runs unless the
        // object is fetched first, and it only repeats the Pooled state.
        int length = pooledExtendObjects.Count;

        for(int i = 0;i<length;i++)
        {
            //設置物件池存放類型
            pooledExtendObjects[i].groupName = GROUPNAME.Pooled;

            //設為不可見
            SetVisible(pooledExtendObjects[i], false);

            //關閉物件
            pooledExtendObjects[i].gameObject.SetActive(false);
        }


        //把蛇身全部放回物件池
        length = bodyObjectList.Count;

        // Body segments need their own pass because they are kept only in bodyObjectList, so the
        // loop above never reaches them.
        for(int i = 0;i<length;i++)
        {
            //設置物件池存放類型
            bodyObjectList[i].groupName = GROUPNAME.Pooled;

            //設為不可見
            SetVisible(bodyObjectList[i], false);

            //關閉物件
            bodyObjectList[i].gameObject.SetActive(false);
        }
    }


}
