/*
 * Runs the coin table scene. It rebuilds saved coins, special coins and collections on load, and
 * meters how many coins the player may drop. It also rolls for special coins and collection items,
 * and applies coin gains either to the player's balance or to the attacked country's HP. Every
 * spawned object is named after its prefab and parented under one of three containers; Save walks
 * those containers and tags each child by container, and Awake later matches the names back to
 * prefabs. Drop availability lives in progress slots that useOneCoin empties and Update refills.
 * Coin gains feed a raid countdown that drops the raid coin and hands off to RaidEvent and then
 * RaidEvenFinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

public class GameController : MonoBehaviour
{

    /// <summary>
    /// Number of drop slots; resetCurrentUseAbleCoin builds one progress entry per slot, and Update
    /// only refills while fewer than this many are counted as full.
    /// </summary>
    public int numOfDropCoins = 5;
    /// <summary>
    /// Seconds of real time for one empty slot to refill; Update adds 1/this per second, so with 5
    /// a slot goes from 0 to 1 in 5 seconds.
    /// </summary>
    public float timeOfGenerateACoin = 5;
    public GameObject parentCoinObject;
    public GameObject parentSpecialCoinObject;
    public GameObject parentCollectionObject;
    public GameObject nomalCoin;
    public GameObjectPool pool;
    /// <summary>
    /// Special coin prefabs with their drop weights; specialCoinSystem walks this list from the
    /// last entry to the first, so list order decides which band of the random draw each coin
    /// covers.
    /// </summary>
    public List<SpecialCoins> specialCoins = new List<SpecialCoins>();
    /// <summary>
    /// Largest gap in seconds between two coin gains for them to count as a streak in
    /// specialCoinSystemJudgement.
    /// </summary>
    public float continousWinCoinSeconds = 2f;
    /// <summary>
    /// Time of the previous coin gain; null until the first one, so the first gain only starts the
    /// clock.
    /// </summary>
    private float? lastRecordedCoinDropTime;
    private List<LevelCollections> levelCollections;
    /// <summary>
    /// Collections unlocked at the player's level, refilled by LevelUp; both the restore in Awake
    /// and DropACollection read from it.
    /// </summary>
    public List<Collection> currentLevelCanDropCollections = new List<Collection>();

    [System.SerializableAttribute]
    public class SpecialCoins
    {
        public GameObject specialCoin;
        /// <summary>
        /// Either an integer weight or the name of a public parameterless method on the player
        /// document that returns one; specialCoinSystem resolves it on every roll.
        /// </summary>
        public string percentage;
        public string name;

        public SpecialCoins()
        {
        }
        /// <summary>
        /// A special coin is identified by its prefab's name, the same name Awake compares saved
        /// special coins against.
        /// </summary>
        public string getIdentify()
        {
            return specialCoin.name;
        }
    }

    /// <summary>
    /// Spawn box for dropped special coins, collections and airborne coins: X and Z are drawn
    /// between each Start/End pair, and height between the High pair; with both height values at
    /// 13, every drop starts at that height.
    /// </summary>
    public float specialCoinAreaXStart = -7f;
    public float specialCoinAreaXEnd = -1f;
    public float specialCoinAreaZStart = 4f;
    public float specialCoinAreaZEnd = 9f;
    public float specialCoinAreaHighStart = 13f;
    public float specialCoinAreaHighEnd = 13f;
    /// <summary>
    /// True while the horn bonus runs; useOneCoin then leaves the player's balance untouched.
    /// </summary>
    public bool freeCoins = false;
    public float hornFreeCoinTime = 15f;
    /// <summary>
    /// Set once the pause message has been broadcast, so OnApplicationPause sends it only when this
    /// is false; a finished global attack also sets it.
    /// </summary>
    public bool isPasule = true;
    private bool shouldShowAD;



    /// <summary>
    /// Count of full progress slots; Update recomputes it from the slots, while useOneCoin and
    /// addOneCurrtentUseAbleCoin change it directly.
    /// </summary>
    private int currentUseAbleDropCoins;

    private CoinDB db;
    public static GameController instance;
    public bool adShows = false;
    /// <summary>
    /// One entry per drop slot, from 0 (just used) to 1 (ready).
    /// </summary>
    public List<float> progress;
    /// <summary>
    /// Real time of the last refill check, so refills follow wall-clock time and ignore
    /// Time.timeScale.
    /// </summary>
    private float lastRealTIme;

    public float freeCoinTime = 15;
    public GameObject airboneObject;

    /// <summary>
    /// Length of the current streak of quick coin gains; it also widens the random range in
    /// specialCoinSystem.
    /// </summary>
    private int continueCount;

    private bool isInRaidEvent;
    public GameObject raidCoin;
    public int raidSpecialCoinTime = 5;

    /// <summary>
    /// 初始化加载 目的是加入 game的物件
    /// </summary>
    void Awake()
    {
        // Pools 50 normal coins up front; saved normal coins and createANomalCoinAt draw from this
        // pool instead of instantiating.
        pool = new GameObjectPool(nomalCoin, 50);
        gameObject.name = "GameController";
        // Other scripts reach this controller through the static instance, which OnDestroy clears.
        instance = this;

        // Three containers created at the world origin; Save classifies each child by which of
        // them holds it, so every spawn must pick the right parent.
        parentCoinObject = new GameObject("Coins");
        parentSpecialCoinObject = new GameObject("SpecialCoins");
        parentCollectionObject = new GameObject("Collections");
        resetCurrentUseAbleCoin();

        db = CoinDB.Instance;

        List<Model> loadModels = db.LoadCoinsTransform();
        //加入 general coin


        levelCollections = DocumentObject.instance.levelCollections;
        // Must run before the restore loop, because a saved collection is only recreated if its
        // name is in currentLevelCanDropCollections.
        LevelUp();

        Messenger.AddListener("LevelUp", LevelUp);

        for (int i = 0; i < loadModels.Count; i++)
        {
            // Objects saved below y = -5 are not recreated, so they are gone after the next Save.
            if (loadModels[i].position.y < -5)
            {
                //有时候会崩溃 修改 无论什么原因 只要超出范围就不显示.
                continue;
            }
            if (loadModels[i].GetType() == ModelTypeEnum.NomalCoinType)
            {
                GameObject c = pool.Spawn(loadModels[i].GetPosition(), loadModels[i].GetRotation());
                c.name = loadModels[i].name;
                c.transform.parent = parentCoinObject.transform;
            }
            else if (loadModels[i].GetType() == ModelTypeEnum.SpecialCoinType)
            {
                GameObject specialCoin = null;
                // The raid coin is not part of specialCoins, so its name is checked first.
                if (loadModels[i].name.Equals(raidCoin.name))
                {
                    specialCoin = raidCoin;
                }
                else
                {
                    foreach (SpecialCoins s in specialCoins)
                    {
                        if (loadModels[i].name.Equals(s.specialCoin.name))
                        {
                            specialCoin = s.specialCoin;
                            break;
                        }
                    }
                }
                GameObject c = (GameObject)Instantiate(specialCoin, loadModels[i].GetPosition(), loadModels[i].GetRotation());
                c.name = loadModels[i].name;
                c.transform.parent = parentSpecialCoinObject.transform;
            }
            else if (loadModels[i].GetType() == ModelTypeEnum.CollectionType)
            {
                // A saved collection whose name is not unlocked at the current level is not
                // recreated.
                foreach (Collection collObject in currentLevelCanDropCollections)
                {
                    if (loadModels[i].name.Equals(collObject.name))
                    {
                        GameObject c = (GameObject)Instantiate(collObject.collection, loadModels[i].GetPosition(), loadModels[i].GetRotation());
                        c.name = loadModels[i].name;
                        c.transform.parent = parentCollectionObject.transform;
                        break;
                    }
                }
            }



        }

        Messenger.AddListener("Airborne", airborne);

    }

    /// <summary>
    /// 每次进入游戏 把广告设置合适的位置
    /// </summary>
    void Start()
    {
        //隐藏广告(全球进攻)
        if (DocumentObject.instance.document.isInGlobalAttackMode)
        {
            // In a global attack the banner is hidden.
            if (AdMobManager.instance != null) AdMobManager.instance.hide();
        }
        else if (DocumentObject.instance.document.ad && AdMobManager.instance != null)
        {
            // Outside a global attack, ads are shown only while the document's ad flag is still
            // set.
            AdMobManager.instance.show();
        }

        // Seeds the refill clock so the first refill in Update measures from scene start.
        lastRealTIme = Time.realtimeSinceStartup;

    }

    void OnDestroy()
    {

        // Each removal is wrapped so that a failing removal does not stop the rest of the cleanup.
        try
        {
            Messenger.RemoveListener("Airborne", airborne);
        }
        catch
        {
        }
        try
        {
            Messenger.RemoveListener("LevelUp", LevelUp);
        }
        catch
        {
        }

        // Restores normal time, because a finished global attack sets the time scale to 0 in
        // addUserCoins.
        Time.timeScale = 1;
        instance = null;
        //进入其他界面 重新显示广告
        if (DocumentObject.instance != null && DocumentObject.instance.document.ad && AdMobManager.instance != null)
        {
            AdMobManager.instance.show();
        }
    }



    void Update()
    {
        // Refill runs on every third frame. The clock below is reset on those frames even when all
        // slots are full, so idle time at full never banks extra progress.
        if (Time.frameCount % 3 == 0)
        {
            if (currentUseAbleDropCoins < numOfDropCoins)
            {
                // Example: with timeOfGenerateACoin 5 and 0.05 s since the last check, 0.2 * 0.05
                // = 0.01 is added to every slot.
                float percentPerTime = 1f / timeOfGenerateACoin;
                float currentPass = Time.realtimeSinceStartup - lastRealTIme;
                float currentClickProgress = percentPerTime * (currentPass);
                // The count is rebuilt from scratch; all unfilled slots charge at the same time,
                // and each is clamped to 1.
                currentUseAbleDropCoins = 0;
                for (int i = 0; i < progress.Count; i++)
                {
                    progress[i] += currentClickProgress;
                    if (progress[i] >= 1)
                    {
                        progress[i] = 1;
                        currentUseAbleDropCoins++;
                    }
                }

            }
            lastRealTIme = Time.realtimeSinceStartup;
        }
    }


    /// <summary>
    /// Captures only the name, world position and world rotation; Save sets the type from the
    /// container.
    /// </summary>
    Model converTramsformToModel(Transform t)
    {
        Model m = new Model();
        m.name = t.name;
        m.SetPosition(t.position);
        m.SetRotation(t.rotation);
        return m;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // The pause message goes out only if the game was not already marked paused; saving
            // happens on every pause either way.
            if (isPasule == false)
            {
                Messenger.Broadcast("Pasule");
                isPasule = true;
            }
            Save();
        }
    }

    /// <summary>
    /// 保存物件
    /// </summary>
    public void Save()
    {
        // The containers are saved in a fixed order: normal coins, then special coins, then
        // collections.
        int childCount = parentCoinObject.transform.childCount;
        List<Model> models = new List<Model>();
        for (int i = 0; i < childCount; i++)
        {
            Transform t = parentCoinObject.transform.GetChild(i);
            Model m = converTramsformToModel(t);
            m.SetType(ModelTypeEnum.NomalCoinType);
            models.Add(m);
        }

        childCount = parentSpecialCoinObject.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform t = parentSpecialCoinObject.transform.GetChild(i);
            Model m = converTramsformToModel(t);
            m.SetType(ModelTypeEnum.SpecialCoinType);
            models.Add(m);
        }

        childCount = parentCollectionObject.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform t = parentCollectionObject.transform.GetChild(i);
            Model m = converTramsformToModel(t);
            m.SetType(ModelTypeEnum.CollectionType);
            models.Add(m);
        }

        db.SaveModels(models);
        // The player document is saved together with the table, so balances and placed objects are
        // written in the same pass.
        DocumentObject.instance.document.Save();
    }



    void specialCoinSystem()
    {
        // Draws an integer from [min, max), and both bounds grow with the streak. With
        // continueCount 3, min = round(4/10) = 0 and max = 100 + 4 = 104, so randomNum runs from 0
        // to 103.
        int randomNum = UnityEngine.Random.Range(0 + Mathf.RoundToInt((continueCount + 1) / 10.0f), 100 + Mathf.RoundToInt(continueCount + 1));
        SpecialCoins resultCoin = null;
        int currentPercentage = 0;
        // Walks from the last coin back, giving each one the band [currentPercentage,
        // currentPercentage + weight). With weights 5 for the last coin and 10 for the one before,
        // draws 0–4 pick the last coin and 5–14 the one before; a draw past all bands drops
        // nothing.
        for (int i = specialCoins.Count - 1; i >= 0; i--)
        {
            //解析数值
            // 有两种类型
            // 1. int
            // 2. direct method
            string p = specialCoins[i].percentage;
            int percent = 0;
            try
            {
                // A non-numeric value falls into the catch block and is treated as a method name.
                percent = int.Parse(p);
            }
            catch
            {//方法引用
                // Looks up a public method by the trimmed name on the document and casts its
                // return value to int.
                MethodInfo mi = DocumentObject.instance.document.GetType().GetMethod(p.Trim());
                percent = (int)mi.Invoke(DocumentObject.instance.document, null);
            }

            int endAt = percent + currentPercentage;

            // Bands are half-open, so a draw equal to endAt belongs to the next coin in the walk.
            if (randomNum >= currentPercentage && randomNum < endAt)
            {
                resultCoin = specialCoins[i];
                break;
            }
            currentPercentage = endAt;
        }

        if (resultCoin != null)
        {
            DropTheSpecialCoin(resultCoin.specialCoin);
        }

    }

    /// <summary>
    /// Places the copy with localPosition under the special coin container; that container sits at
    /// the origin, so this equals a world position in the spawn box.
    /// </summary>
    void DropTheSpecialCoin(GameObject specialCoin)
    {
        if (specialCoin != null)
        {
            //x轴
            float startXPosition = UnityEngine.Random.Range(specialCoinAreaXStart, specialCoinAreaXEnd);
            //z轴
            float startZPosition = UnityEngine.Random.Range(specialCoinAreaZStart, specialCoinAreaZEnd);
            //起始点
            float startYPosition = UnityEngine.Random.Range(specialCoinAreaHighStart, specialCoinAreaHighEnd);

            Vector3 position = new Vector3(startXPosition, startYPosition, startZPosition);
            //生成了
            GameObject c = (GameObject)Instantiate(specialCoin);
            // Keeps the prefab name without the "(Clone)" suffix Unity adds, so Awake can find the
            // prefab again after a reload.
            c.name = specialCoin.name;
            c.transform.parent = parentSpecialCoinObject.transform;
            c.transform.localPosition = position;
        }
    }

    void airborne()
    {
        // Delays the drop by 0.8 seconds through a name-based Invoke of DoAirbone.
        Invoke("DoAirbone", 0.8f);
    }



    void DoAirbone()
    {
        AudioController.instance.PlaySoundEffect("airborneEffect");
        int num = DocumentObject.instance.document.AirborneCoinNum;
        for (int i = 0; i < num; i++)
        {
            //x轴
            float startXPosition = UnityEngine.Random.Range(specialCoinAreaXStart, specialCoinAreaXEnd);
            //z轴
            float startZPosition = UnityEngine.Random.Range(specialCoinAreaZStart, specialCoinAreaZEnd);
            //起始点
            float startYPosition = UnityEngine.Random.Range(specialCoinAreaHighStart, specialCoinAreaHighEnd);
            // Airborne coins start 3 units above the special coin height band.
            startYPosition += 3;
            Vector3 position = new Vector3(startXPosition, startYPosition, startZPosition);
            //生成了
            GameObject c = (GameObject)Instantiate(airboneObject, position, new Quaternion(0, 0, 0, 0));
            // Named and parented as normal coins, so Save stores them as normal coins and Awake
            // restores them from the pool.
            c.name = nomalCoin.name;
            c.transform.parent = parentCoinObject.transform;

        }
    }

    /// <summary>
    /// Spawns from the pool and applies the normal coin name but sets no parent; Save only records
    /// coins that sit under the Coins container.
    /// </summary>
    public GameObject createANomalCoinAt(Vector3 position, Quaternion rotation)
    {
        GameObject c = pool.Spawn(position, rotation);
        c.name = nomalCoin.name;
        return c;
    }

    /// <summary>
    /// 请重制可用的硬币数
    /// </summary>
    public void resetCurrentUseAbleCoin()
    {
        // Every slot starts full, so the player can drop numOfDropCoins coins in a row.
        currentUseAbleDropCoins = numOfDropCoins;
        progress = new List<float>();
        for (int i = 0; i < numOfDropCoins; i++)
        {
            progress.Add(1);
        }

    }

    public int getCurrtentUseAbleCoin()
    {
        return currentUseAbleDropCoins;
    }

    /// <summary>
    /// Raises the count without touching any slot; whenever any slot is unfilled, the next refill
    /// in Update recomputes the count from the slots.
    /// </summary>
    public void addOneCurrtentUseAbleCoin()
    {
        currentUseAbleDropCoins++;
    }
    /// <summary>
    /// Spends one drop. Random.Range(0, 10) returns 0..9, so the animation message plays one time
    /// in ten. In a global attack the coin is counted as spent on the country. The first full slot
    /// is emptied so that Update starts recharging it.
    /// </summary>
    public void useOneCoin()
    {
        //掉出动画
        if (UnityEngine.Random.Range(0, 10) == 1) Messenger.Broadcast<string>("PlayAnimation", "Animate03");

        //有地球进攻
        if (DocumentObject.instance.document.isInGlobalAttackMode)
        {
            DocumentObject.instance.document.country.spentCoins++;
        }

        currentUseAbleDropCoins--;
        for (int i = 0; i < progress.Count; i++)
        {
            if (progress[i] >= 1)
            {
                progress[i] = 0;
                break;
            }
        }

        // During the horn bonus the player's balance is not charged, though a slot is still used.
        if (freeCoins == false)
        {
            DocumentObject.instance.document.userCoins--;
            Messenger.Broadcast("userCoinChanged");
        }


    }

    /// <summary>
    /// Routes gained coins: in normal play to the balance and the tutorial countdown, in a global
    /// attack to the country's HP. In both modes they count toward the next raid while no raid coin
    /// is pending.
    /// </summary>
    public void addUserCoins(int num)
    {
        if (DocumentObject.instance.document.isInGlobalAttackMode == false)
        {
            DocumentObject.instance.document.userCoins += num;
            
            try
            {
                Messenger.Broadcast("userCoinChanged");
            }
            catch
            {
            }
           
            if (DocumentObject.instance.document.tutorials)
            {
                // The tutorial counter falls with each gain; once it is at or below 30, every
                // further gain rebroadcasts the judgement message.
                DocumentObject.instance.document.tutorialsPushedCoins -= num;
                if (DocumentObject.instance.document.tutorialsPushedCoins <= 30)
                {
                    try
                    {
                        Messenger.Broadcast("TutorialsJudgeMent");
                    }
                    catch
                    {
                    }
                }
            }
        }
        else
        {
            try
            {
                //自动掉hp
                DocumentObject.instance.document.country.hpLeft -= num;

                // Awards one experience point per 20 points of damage, but at most one per call,
                // so a gain that crosses several steps is caught up by later gains. Example:
                // hpTotal 100 and hpLeft 55 give 45 / 20, which exceeds attackingExpCount 1, so
                // one point is awarded.
                if ( (DocumentObject.instance.document.country.hpTotal - DocumentObject.instance.document.country.hpLeft)/20 > DocumentObject.instance.document.country.attackingExpCount)
                {
                    DocumentObject.instance.document.country.attackingExpCount++;
                    DocumentObject.instance.AwardExps(1); 
                }

                Messenger.Broadcast("ResetHP");
                // At zero HP the game freezes with time scale 0, marks itself paused and shows the
                // result panel; OnDestroy restores the time scale.
                if (DocumentObject.instance.document.country.hpLeft <= 0)
                {
                    DocumentObject.instance.document.country.hpLeft = 0;
                    Time.timeScale = 0;
                    isPasule = true;
                    PopupPanelsController.instance.ShowGlobalAttackResultPanel();
                }
            }
            catch (Exception e)
            {
                print(e);
            }

        }

        // The raid countdown runs only while no raid coin is waiting; DropRaidCoin sets that flag
        // and RaidEvent clears it.
        if (DocumentObject.instance.document.isRaidCoinNeedToDrop == false)
        {
            DocumentObject.instance.document.raidEventNeededCoins -= num;
            if (DocumentObject.instance.document.raidEventNeededCoins <= 0)
            {
                // Held at zero; until DropRaidCoin actually drops the coin, every further gain
                // calls it again.
                DocumentObject.instance.document.raidEventNeededCoins = 0;
                DropRaidCoin();
            }

        }

    }

    /// <summary>
    /// sense 的核心
    /// 连续获得硬币达到一定次数后 开始筛查特殊硬币
    /// </summary>
    public void specialCoinSystemJudgement()
    {
        // A gain within continousWinCoinSeconds of the previous one extends the streak, and from
        // the third such gain on each one rolls for a special coin. A slower gain resets the
        // streak to zero.
        if (lastRecordedCoinDropTime != null)
        {
            if ((Time.time - lastRecordedCoinDropTime) < continousWinCoinSeconds)
            {
                continueCount++;
                if (continueCount > 2)
                {
                    specialCoinSystem();
                }
            }
            else
            {
                continueCount = 0;
            }
        }
        // Recorded on every call, so the gap is always measured from the immediately previous
        // gain.
        lastRecordedCoinDropTime = Time.time;

    }


    /// <summary>
    /// 加一个免费时长
    /// </summary>
    public void freeCoinsTimeStart()
    {
        Messenger.Broadcast("FreeCoinProgress");
        try
        {
            // Stopping by name first means a second horn restarts the full duration instead of
            // running two timers.
            StopCoroutine("freeCoinProgress");
        }
        catch
        { }
        StartCoroutine("freeCoinProgress");
    }

    /// <summary>
    /// Counts in half-second steps until hornFreeCoinTime; with 15 that is 30 steps. WaitForSeconds
    /// follows scaled time, so a time scale of 0 holds the bonus.
    /// </summary>
    IEnumerator freeCoinProgress()
    {
        freeCoinTime = 0;
        freeCoins = true;

        while (freeCoinTime < hornFreeCoinTime)
        {
            freeCoinTime += 0.5f;
            yield return new WaitForSeconds(0.5f);
        }
        freeCoins = false;
    }

    public static GameController Instance()
    {
        return instance;
    }




    /// <summary>
    /// Picks an index as the sum of two uniform draws, which favours middle entries. With 5 items,
    /// Range(0, 3) + Range(0, 3) gives 0..4, and index 2 is three times as likely as 0 or 4. An
    /// empty list drops nothing.
    /// </summary>
    public void DropACollection()
    {
        //获取集集成就
        //掉落集成就物件
        if (currentLevelCanDropCollections.Count == 0)
        {
            return;
        }
        // The sum of two draws; their highest values add up to the last index.
        int randomNum = UnityEngine.Random.Range(0, ((currentLevelCanDropCollections.Count + 2) / 2)) + UnityEngine.Random.Range(0, (currentLevelCanDropCollections.Count + 1) / 2);

        float startXPosition = UnityEngine.Random.Range(specialCoinAreaXStart, specialCoinAreaXEnd);
        //z axis
        float startZPosition = UnityEngine.Random.Range(specialCoinAreaZStart, specialCoinAreaZEnd);
        //起始点
        float startYPosition = UnityEngine.Random.Range(specialCoinAreaHighStart, specialCoinAreaHighEnd);

        Vector3 position = new Vector3(startXPosition, startYPosition, startZPosition);

        //生成了
        GameObject c = (GameObject)Instantiate(currentLevelCanDropCollections[randomNum].collection);
        c.name = currentLevelCanDropCollections[randomNum].name;
        c.transform.parent = parentCollectionObject.transform;

        // Set after parenting, as a world position in the spawn box.
        c.transform.position = position;
    }


    /// <summary>
    /// Rebuilds the unlocked list by walking the first userLevel entries of levelCollections and
    /// adding those whose level is at most userLevel; it runs from Awake and on every "LevelUp"
    /// message.
    /// </summary>
    public void LevelUp()
    {
        currentLevelCanDropCollections.Clear();
        for (int i = 0; i < DocumentObject.instance.document.userLevel; i++)
        {
            if (levelCollections[i].level <= DocumentObject.instance.document.userLevel)
            {
                currentLevelCanDropCollections.AddRange(levelCollections[i].collections);
            }
        }
    }

    public void GatheredACollection(string collectionName)
    {
        // Passes the collection name and true to Utils.SetModelValue together with the document's
        // userCollections record.
        Utils.SetModelValue(collectionName, true, DocumentObject.instance.document.userCollections);
        AudioController.instance.PlaySoundEffect("get_collections");
    }


    /// <summary>
    /// Starts a raid: the pending flag is cleared, and a special coin roll repeats every
    /// raidSpecialCoinTime seconds starting at once. RaidEvenFinished is scheduled after the
    /// document's RaidTime.
    /// </summary>
    public void RaidEvent()
    {
        AudioController.instance.PlayMusic(AudioController.MusicEnum.raidbg);
        DocumentObject.instance.document.isRaidCoinNeedToDrop = false;
        isInRaidEvent = true;
        Messenger.Broadcast("Raid");
        Messenger.Broadcast<string>("PlayAnimation", "Animate01");
        InvokeRepeating("RaidSpecialCoinEvent", 0, raidSpecialCoinTime);
        Invoke("RaidEvenFinished", DocumentObject.instance.document.RaidTime);
    }

    public void RaidSpecialCoinEvent()
    {
        specialCoinSystem();
    }

    public void RaidEvenFinished()
    {
        Messenger.Broadcast("StopRaidAnimation");
        isInRaidEvent = false;
        CancelInvoke("RaidSpecialCoinEvent");
        // The next raid threshold is a twentieth of the balance, clamped to 200..2000; for example
        // 10,000 coins gives 500, and 1,000 gives 50, which is raised to 200.
        int num = DocumentObject.instance.document.userCoins / 20;
        if (num < 200)
        {
            num = 200;
        }
        else if (num > 2000)
        {
            num = 2000;
        }
        DocumentObject.instance.document.raidEventNeededCoins = num;


        // Calls Start directly on the scene's SenseMusicObject once the raid ends.
        SenseMusicObject s = FindObjectOfType(typeof(SenseMusicObject)) as SenseMusicObject;
        s.Start();
    }

    public void DropRaidCoin()
    {
        // During a raid the drop is skipped, so the countdown stays at zero and addUserCoins
        // retries later.
        if (isInRaidEvent == false)
        {
            DocumentObject.instance.document.isRaidCoinNeedToDrop = true;
            DropTheSpecialCoin(raidCoin);

        }

    }



    bool shouldResetTable = false;

    void FixedUpdate()
    {
        shouldResetTable = false;
    }

    public void DestroyChild(Transform t)
    {
        // Destroy is deferred to the end of the frame, so the child count stays fixed while
        // looping.
        for (int i = 0; i < t.GetChildCount(); i++)
        {
            Destroy(t.GetChild(i).gameObject);
        }
    }


}
