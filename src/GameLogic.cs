/*
 * Applies the in-game effects of a snake head touching a candy or a power-up, and spawns the
 * pooled visual effects that these pickups and snake deaths use. Each power-up handler first
 * checks the matching flag on the snake's powerUpAbility. Most handlers then add energy and credit
 * points and counters on the PlayerManager singleton, either for the player or, in team mode, for
 * an AI snake on the player's team. Each handler then runs the item's own effect, resets the item
 * and pushes it back to ObjectManager's pool. Every power-up handler that consumes its item then
 * looks up the item's data by ID and passes it to GameManager.PushPowerUpData when its relive flag
 * is set. Init fills two 20-entry per-level tables.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class GameLogic
{
    /// <summary>
    /// Per-level time values indexed 0 to 19. Init sets entries 0 and 1 to 180 and entries 2
    /// through 19 to 600. Any index of 20 or more throws IndexOutOfRangeException.
    /// </summary>
    public static float[] levelTime = new float[20];
    /// <summary>
    /// Per-level rate values, one for each level index from 0 to 19. Until Init runs, both arrays
    /// hold zeros, because C# zero-initialises new float arrays.
    /// </summary>
    public static float[] levelChallengeRate = new float[20];

    /// <summary>
    /// Must run before either table is read. It overwrites all 20 entries of each array, so calling
    /// it again restores the same values.
    /// </summary>
    public static void Init()
    {
        // Only the first two level indices get 180. Every later index in this table gets 600.
        levelTime[0] = 180f;
        levelTime[1] = 180f;
        levelTime[2] = 600f;
        levelTime[3] = 600f;
        levelTime[4] = 600f;
        levelTime[5] = 600f;
        levelTime[6] = 600f;
        levelTime[7] = 600f;
        levelTime[8] = 600f;
        levelTime[9] = 600f;
        levelTime[10] = 600f;
        levelTime[11] = 600f;
        levelTime[12] = 600f;
        levelTime[13] = 600f;
        levelTime[14] = 600f;
        levelTime[15] = 600f;
        levelTime[16] = 600f;
        levelTime[17] = 600f;
        levelTime[18] = 600f;
        levelTime[19] = 600f;

        // Every level index shares the same 0.01 rate. Editing one entry changes only that level.
        levelChallengeRate[0] = 0.01f;
        levelChallengeRate[1] = 0.01f;
        levelChallengeRate[2] = 0.01f;
        levelChallengeRate[3] = 0.01f;
        levelChallengeRate[4] = 0.01f;
        levelChallengeRate[5] = 0.01f;
        levelChallengeRate[6] = 0.01f;
        levelChallengeRate[7] = 0.01f;
        levelChallengeRate[8] = 0.01f;
        levelChallengeRate[9] = 0.01f;
        levelChallengeRate[10] = 0.01f;
        levelChallengeRate[11] = 0.01f;
        levelChallengeRate[12] = 0.01f;
        levelChallengeRate[13] = 0.01f;
        levelChallengeRate[14] = 0.01f;
        levelChallengeRate[15] = 0.01f;
        levelChallengeRate[16] = 0.01f;
        levelChallengeRate[17] = 0.01f;
        levelChallengeRate[18] = 0.01f;
        levelChallengeRate[19] = 0.01f;

    }

    //  存放与蛇碰撞游戏效果逻辑

    #region 蛇头吃糖果逻辑实现

    public static void SnakeHitCandy(Candy candy, SnakeHead _snakehead)
    {
        // A candy flagged as emitted is ignored here: this call gives no energy, points, effects
        // or pooling, and leaves the candy in place.
        if (candy.isEmitted) return;
        //  是否能增长并未超过最大长度
        if (_snakehead.canGrow && _snakehead.bodyList.Count < _snakehead.maxLength)
        {
            // Energy is only added to currentEnergy here. Growth is capped by refusing energy once
            // bodyList.Count reaches maxLength, so a full-length snake eats the candy for points
            // alone.
            _snakehead.currentEnergy += candy.Energy;
        }
        //  吃道具得分
        if (_snakehead.isPlayer)
        {
            // The score lives on PlayerManager, so the player's own pickups and a teammate's
            // pickups both add to the same currentCandyPoints total.
            PlayerManager.Instance.currentCandyPoints += candy.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
           && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
           && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            // An AI snake's candy counts toward the player's score only in team mode, and only
            // when the AI shares the player's teamID and that ID is not -1. Snakes whose teamID is
            // -1 therefore never count as the player's teammates.
            PlayerManager.Instance.currentCandyPoints += candy.points;
        }
        //  粒子效果
        if (_snakehead.isPlayer)
        {
            // The pooled eat effect is placed on the head. SetParticleSystemType receives the raw
            // candy energy, and SetDuration is given 0.5f before Play starts the effect.
            ExtendGameObject obj = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTEATSMALLCANDY);
            EffectEatCany effectEatCany = (EffectEatCany)obj.mainBehaviour;
            effectEatCany.transform.position = _snakehead.transform.position;
            effectEatCany.SetParticleSystemType(candy.Energy);
            effectEatCany.SetDuration(0.5f);
            effectEatCany.Play();
        }
        //  粒子文字效果
        if (_snakehead.isPlayer)
        {
            // Converts energy to a displayed score at 5 points per 0.1 energy. Energy 0.1 gives
            // RoundToInt(1) * 5 = 5, energy 0.2 gives 10, and 0.37 gives RoundToInt(3.7) = 4, so
            // 20. Rounding absorbs float error such as 0.2f / 0.1f not being exactly 2.
            int candyPointNumber = Mathf.RoundToInt(candy.Energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }
        //  音效
        if (_snakehead.isPlayer)
        {
            // The sound is chosen by energy: up to 0.1 plays the small sound, up to 0.2 the medium
            // sound, and anything above 0.2 reaches one of the two remaining branches, which both
            // play the large sound.
            if (candy.Energy <= 0.1f)
            {
                SoundManager.Instance.PlayEatSmallCandy();
            }
            else if (candy.Energy <= 0.2f)
            {
                SoundManager.Instance.PlayEatMediumCandy();
            }
            else if (candy.Energy <= 0.4f)
            {
                SoundManager.Instance.PlayEatLargeCandy();
            }
            else
            {
                SoundManager.Instance.PlayEatLargeCandy();
            }
        }
        //  放回对象池并记录数据
        candy.ResetCandy();
        // The candy is reset before it goes back to the pool, so the instance returns to the pool
        // in its reset state. The player's candy count is raised only after the candy has been
        // released.
        ObjectManager.Instance.PushObjectToPool(candy.gameObject);
        if (_snakehead.isPlayer)
        {
            // currentCandy counts only candies the player eats personally. A teammate's pickups
            // raise the score above but not this count.
            PlayerManager.Instance.currentCandy++;
        }
    }

    #endregion

    #region 道具逻辑实现

    /// <summary>
    /// 吃宝箱道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpChest(PowerUps _powerUps,SnakeHead _snakehead)
    {
        // A snake whose powerUpAbility disallows chests passes straight over the chest, which is
        // left untouched.
        if (!_snakehead.powerUpAbility.canChest) return;

        // Only the player can open chests. For an AI snake with canChest set, nothing happens, so
        // the chest stays in the world and is not recycled.
        if (_snakehead.isPlayer)
        {
            //  判断是否有钥匙
            if (PlayerManager.Instance.currentKeys > 0)
            {
                // The chest counter is incremented before SpreadChestCoin, so the first chest
                // opened passes 1, the second passes 2, and so on.
                PlayerManager.Instance.currentChests++;
                SoundManager.Instance.PlayOpenChest();
                GameManager.Instance.SpreadChestCoin(_powerUps.transform.position, PlayerManager.Instance.currentChests);
                // One key is spent per chest. With zero keys, the else branch below returns before
                // the chest is consumed.
                PlayerManager.Instance.currentKeys--;
                //  飞钥匙图标
                if (UIManager.Instance.flyKeyEffectStack.Count > 0)
                {
                    // Keys still flying toward the toolbar sit on flyKeyEffectStack, which
                    // SnakeHitPowerUpKey pushes onto. The most recently collected key is removed
                    // first, and its effect is reset and pooled.
                    FlyKeyEffect effect = UIManager.Instance.flyKeyEffectStack.Pop();
                    effect.Reset();
                    ObjectManager.Instance.PushObjectToPool(effect.gameObject);
                }
                else
                {
                    // With no key in flight, a settled key icon is taken from keyIconImageStack
                    // instead. That stack must hold an icon for every key that is not on the fly
                    // stack, because Stack.Pop throws InvalidOperationException when empty.
                    Image key = UIManager.Instance.keyIconImageStack.Pop();
                    ObjectManager.Instance.PushObjectToPool(key.gameObject);
                }
            }
            else
            {
                // Without a key the chest is not consumed. The sound plays and the early return
                // skips the reset, pooling and relive steps, so the chest remains to be opened
                // once a key is collected.
                SoundManager.Instance.PlayNoKey();
                return;
            }

            _powerUps.isHitting = false;
            _powerUps.ResetPowerUp();
            ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

            // The ID is read after ResetPowerUp and pooling, so GetID must still return the item's
            // ID at that point. If the lookup returns null, nothing is pushed. If the data is
            // marked relive, it is handed to GameManager.PushPowerUpData.
            PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
            if (data != null && data.relive)
            {
                GameManager.Instance.PushPowerUpData(data);
            }
        }
    }

    /// <summary>
    /// 吃钥匙道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpKey(PowerUps _powerUps, SnakeHead _snakehead)
    {
        // Any snake allowed to take keys consumes the key item. Only the player's pickup adds to
        // currentKeys and spawns the flying icon.
        if (!_snakehead.powerUpAbility.canKey) return;

        if (_snakehead.isPlayer)
        {
            // currentKeys is incremented first because its new value becomes the flying icon's id
            // and slot index below.
            PlayerManager.Instance.currentKeys++;
            FlyKeyEffect flyKey = (FlyKeyEffect)ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTFLYKEY).mainBehaviour;
            flyKey.transform.position = _snakehead.transform.position;
            flyKey.id = PlayerManager.Instance.currentKeys;
            // The target is computed in screen pixels from the clock progress icon, then converted
            // with Camera.main.ScreenToWorldPoint. It sits 75 left of and 65 below the icon, plus
            // 30 for each earlier key. The first key (id 1) lands at x - 75 and the third (id 3)
            // at x - 75 + 60 = x - 15, so keys line up left to right.
            flyKey.destination = Camera.main.ScreenToWorldPoint(new Vector3(UIManager.Instance.toolBarIconClock_Progress.transform.position.x - 75f 
                + (flyKey.id - 1)*30f, 
                UIManager.Instance.toolBarIconClock_Progress.transform.position.y - 65f, 
                UIManager.Instance.toolBarIconClock_Progress.transform.position.z));
            flyKey.isFly = true;
            // Pushing the effect here is what lets the chest handler pop and pool the newest key
            // effect when a key is spent.
            UIManager.Instance.flyKeyEffectStack.Push(flyKey);
           
            SoundManager.Instance.PlayPowerUpKey();
        }

        // The key item is recycled whether or not the eater was the player, so an AI snake with
        // canKey removes a key from the level without giving the player anything.
        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃加速道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpSpeedUp(PowerUps _powerUps,SnakeHead _snakehead)
    {
        // hasPowerUpsSpeedUp is set on every allowed snake, AI or player, while the currentSpeedUp
        // tally is kept only for the player. This item gives no energy and no points.
        if (!_snakehead.powerUpAbility.canSpeedUp) return;

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentSpeedUp++;
        }

        _snakehead.hasPowerUpsSpeedUp = true;

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃生长蛇道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpGrowUp(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canGrowUp) return;

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentGrowUp++;
        }

        // Growth here is a fixed 60 times ConfigManager's candyEnergy rather than the item's own
        // energy, and only canGrow is checked, so the maxLength cap used elsewhere does not apply.
        // For example, a candyEnergy of 0.1 adds 6, the same as sixty 0.1 candies.
        if (_snakehead.canGrow)
        {
            _snakehead.currentEnergy += ConfigManager.Instance.candyEnergy * 60;
        }

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        SoundManager.Instance.PlayPowerUpLength(_powerUps.transform.position);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃磁力道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpMouthUp(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canMouthUp) return;

        // Every handler from here on repeats this energy-then-points block. Energy is added only
        // while the snake can grow and is under maxLength. Points go to the player, or in team
        // mode to the player's total for an AI sharing the player's non -1 teamID.
        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentMouthUp++;
        }

        // magnetNumber is incremented rather than set, so each magnet eaten adds one and repeated
        // pickups stack.
        _snakehead.magnetNumber++;
        // The small animation is played only when the snake has a mouthUpEffect reference set.
        if (_snakehead.mouthUpEffect != null)
        {
            _snakehead.mouthUpEffect.PlayAnimationSmall();
        }
        //  粒子文字效果
        if (_snakehead.isPlayer)
        {
            // Uses the same rate of 5 points per 0.1 energy as candy, fed with the item's energy.
            // An item with energy 0 yields 0, which still shows the 5-point sprite because
            // CreateCandyPointsNumber treats anything up to 5 as its lowest bucket.
            int candyPointNumber = Mathf.RoundToInt(_powerUps.energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }

        // The magnet timer object is activated for every snake that eats the magnet, AI included.
        _snakehead.mouthUpEffectTimer.SetActive(true);
        
        // The burst is created at the item's position before the item is reset and pooled.
        CreateEatPowerUpParticleSys(_powerUps.transform.position);
        
        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        SoundManager.Instance.PlayPowerUpMagnet(_powerUps.transform.position);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃金币道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpCoin(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canCoin) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            // The player's coin total rises by exactly 1 per coin item. AI snakes get only energy
            // and, for teammates, team points.
            PlayerManager.Instance.currentCoins++;
        }

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃统一钻石道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpDiamond(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canDiamond) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            // Each diamond is worth one diamond plus 10 coins to the player. Diamonds eaten by AI
            // snakes add nothing to these totals.
            PlayerManager.Instance.currentDiamonds++;
            PlayerManager.Instance.currentCoins += 10;
        }

        if (_snakehead.isPlayer)
        {
            int candyPointNumber = Mathf.RoundToInt(_powerUps.energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }

        CreateEatPowerUpParticleSys(_powerUps.transform.position);

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        SoundManager.Instance.PlayPowerUpLollipop(_powerUps.transform.position);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃彩色钻石道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpColorDiamond(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canColorDiamond) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            // A colour diamond adds one to the colour diamond count and 20 coins to the player,
            // twice a plain diamond's coin bonus.
            PlayerManager.Instance.currentColorDiamonds++;
            PlayerManager.Instance.currentCoins += 20;
        }

        // SpreadChestCoin runs for any snake that eats this item. Its second argument here is the
        // item's ID, whereas the chest handler passes the running chest count.
        GameManager.Instance.SpreadChestCoin(_powerUps.transform.position, _powerUps.GetID());

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃换肤道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpChangeSkin(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canChangeSkin) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentChangeSkin++;
        }
        // _newTeamID starts at -1 and is filled through the ref parameter, while the call returns
        // the skin ID. If the call leaves it at -1, the snake moves to team -1, which the
        // team-score checks never match.
        int _newTeamID = -1;
        string skinid = SkinManager.Instance.GetAnotherTeamSkinID(_snakehead.teamID, ref _newTeamID);
        // The team change applies to AI snakes too. An AI can therefore switch teams mid-match and
        // start or stop adding to the player's score through the team-mode checks.
        _snakehead.ChangeTeam(_newTeamID);
        _snakehead.skinID = skinid;
        _snakehead.changeSkinTimer.SetActive(true);

        //  粒子文字效果
        if (_snakehead.isPlayer)
        {
            int candyPointNumber = Mathf.RoundToInt(_powerUps.energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }

        CreateEatPowerUpParticleSys(_powerUps.transform.position);

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        SoundManager.Instance.PlayPowerUpEgg(_powerUps.transform.position);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃延长限时道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpAddTime(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canAddTime) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentAddTime++;

            // The flying clock effect is created only for the player. Other snakes still receive
            // energy and team points, and the item is recycled for them too.
            ExtendGameObject obj = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTFLYTIMER);
            FlyTimerEffect flyTimer = (FlyTimerEffect)obj.mainBehaviour;
            // The scale is forced to 1 because the effect comes from the pool. Its destination is
            // 75 screen pixels left of the clock icon at the same height, converted to world space
            // with Camera.main.
            flyTimer.transform.localScale = new Vector3(1f,1f,1f);
            flyTimer.transform.position = _snakehead.transform.position;
            flyTimer.destination = Camera.main.ScreenToWorldPoint(new Vector3(UIManager.Instance.toolBarIconClock_Progress.transform.position.x-75f,
                UIManager.Instance.toolBarIconClock_Progress.transform.position.y,
                UIManager.Instance.toolBarIconClock_Progress.transform.position.z));
            flyTimer.isFly = true;

            SoundManager.Instance.PlayPowerUpClock();
        }

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃糖果商店道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpSpreadCandy(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canSpreadCandy) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentSpreadCandy++;
        }

        //  吃道具能产出额外能量糖果并获得更多积分
        _snakehead.spreadCandyTimer.SetActive(true);
        // emitCandyNumber restarts at 0 on each pickup. Eating a second spread item therefore
        // resets that count rather than adding to it.
        _snakehead.emitCandyNumber = 0;
        // The indicator is fetched from the pool only while the snake has none. Later pickups
        // reuse it and only reposition and rescale it.
        if (_snakehead.emitIndicatorEffect == null)
        {
            _snakehead.emitIndicatorEffect = (EmitIndicatorEffect)ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTEMITINDICATOR).mainBehaviour;
        }
        //  设置新的位置
        float _scale = 0.5f + (_snakehead.bodyList.Count - 9) * 0.0122f;
        // _scale changes by 0.0122 per body segment around a base of 9: 9 segments give 0.5, 50
        // give 0.5 + 41 * 0.0122 = 1.0002, and fewer than 9 give less than 0.5. The offset is half
        // the head sprite's pixel width times the head's x scale, plus 41 times _scale, plus 25. A
        // 100-pixel sprite at scale 1 with 9 segments gives 50 + 20.5 + 25 = 95.5.
        float indicatorOffsetY = _snakehead.sr.sprite.rect.width / 2f * _snakehead.transform.localScale.x + _scale * 41f + 25f;
        //  第一个节点
        _snakehead.emitIndicatorEffect.transform.position = Camera.main.WorldToScreenPoint(new Vector3(_snakehead.transform.position.x, _snakehead.transform.position.y + indicatorOffsetY, _snakehead.transform.position.z));
        //  特效需要缩放
        _snakehead.emitIndicatorEffect.transform.localScale = new Vector3(_scale, _scale, 1f);
        // The position was already set in screen space through Camera.main.WorldToScreenPoint.
        // SetParent keeps world position by default, so moving the indicator under the UI canvas
        // does not shift it.
        _snakehead.emitIndicatorEffect.transform.SetParent(UIManager.Instance.UICanvas.transform);

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        SoundManager.Instance.PlayPowerUpCandyShop(_powerUps.transform.position);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃大糖果道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpLargeCandy(PowerUps _powerUps, SnakeHead _snakehead)
    {
        // Large and medium candy items differ only in their gate flag. Both add the item's energy,
        // show the point popup, create the particle burst and play the lollipop sound.
        if (!_snakehead.powerUpAbility.canLargeCandy) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            int candyPointNumber = Mathf.RoundToInt(_powerUps.energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }

        CreateEatPowerUpParticleSys(_powerUps.transform.position);

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        SoundManager.Instance.PlayPowerUpLollipop(_powerUps.transform.position);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃中糖果道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpMediumCandy(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canMediumCandy) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            int candyPointNumber = Mathf.RoundToInt(_powerUps.energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }

        CreateEatPowerUpParticleSys(_powerUps.transform.position);

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        SoundManager.Instance.PlayPowerUpLollipop(_powerUps.transform.position);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃大力跳道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpFireFly(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canFireFly) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            int candyPointNumber = Mathf.RoundToInt(_powerUps.energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }

        CreateEatPowerUpParticleSys(_powerUps.transform.position);
        // EatOneFireFly is passed the item itself, so it runs while the item is still live, before
        // ResetPowerUp and pooling.
        _snakehead.EatOneFireFly(_powerUps);
        SoundManager.Instance.PlayPowerUpLollipop(_powerUps.transform.position);
        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃小力跳道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpLittleFireFly(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canLittleFireFly) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            int candyPointNumber = Mathf.RoundToInt(_powerUps.energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }

        // The little firefly skips CreateEatPowerUpParticleSys. Eating it plays only the sound and
        // calls EatOneLittleFireFly, which takes no item argument.
        SoundManager.Instance.PlayPowerUpLollipop(_powerUps.transform.position);

        _snakehead.EatOneLittleFireFly();

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃调光道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpChangeLightRate(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canChangeLightRate) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            int candyPointNumber = Mathf.RoundToInt(_powerUps.energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }

        CreateEatPowerUpParticleSys(_powerUps.transform.position);

        SoundManager.Instance.PlayPowerUpLollipop(_powerUps.transform.position);
        // AdjustLightRate acts on the eating snake and is called before the item is reset.
        _snakehead.AdjustLightRate();

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃孵化新蛇道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpNewSnake(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canNewSnake) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            int candyPointNumber = Mathf.RoundToInt(_powerUps.energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }

        CreateEatPowerUpParticleSys(_powerUps.transform.position);

        SoundManager.Instance.PlayPowerUpLollipop(_powerUps.transform.position);
        // HatchNewSnake receives the eating snake. The length sound then follows the lollipop
        // sound, so this item plays both sounds.
        GameManager.Instance.HatchNewSnake(_snakehead);

        SoundManager.Instance.PlayPowerUpLength(_powerUps.transform.position);

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃全领导减速道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpSpeedDown(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canSpeedDown) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            int candyPointNumber = Mathf.RoundToInt(_powerUps.energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }

        CreateEatPowerUpParticleSys(_powerUps.transform.position);
        SoundManager.Instance.PlayPowerUpLollipop(_powerUps.transform.position);
        // AllSnakeSpeedDown is a game-wide GameManager call with no argument. The eater only
        // matters here for energy, points and the popup.
        GameManager.Instance.AllSnakeSpeedDown();

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    /// <summary>
    /// 吃 强磁力道具
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_powerUps"></param>
    public static void SnakeHitPowerUpStrongMagnet(PowerUps _powerUps, SnakeHead _snakehead)
    {
        if (!_snakehead.powerUpAbility.canStrongMagnet) return;

        if (_snakehead.canGrow)
        {
            if (_snakehead.bodyList.Count < _snakehead.maxLength)
            {
                _snakehead.currentEnergy += _powerUps.energy;
            }
        }

        if (_snakehead.isPlayer)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }
        else if (LevelManager.Instance.sceneData.IsTeamMode
            && _snakehead.teamID == PlayerManager.Instance.playerSnake.teamID
            && PlayerManager.Instance.playerSnake.teamID != -1)
        {
            PlayerManager.Instance.currentCandyPoints += _powerUps.points;
        }

        if (_snakehead.isPlayer)
        {
            int candyPointNumber = Mathf.RoundToInt(_powerUps.energy / 0.1f) * 5;
            GameLogic.CreateCandyPointsNumber(_snakehead, candyPointNumber);
        }

        CreateEatPowerUpParticleSys(_powerUps.transform.position);
        SoundManager.Instance.PlayPowerUpLollipop(_powerUps.transform.position);
        // EatOneStrongMagnet is applied to the eater. Unlike the plain magnet handler, this one
        // does not touch magnetNumber or the mouthUp timer.
        _snakehead.EatOneStrongMagnet();

        _powerUps.ResetPowerUp();
        ObjectManager.Instance.PushObjectToPool(_powerUps.gameObject);

        PowerUpData data = LevelManager.Instance.GetPowerUpByID(_powerUps.GetID());
        if (data != null && data.relive)
        {
            GameManager.Instance.PushPowerUpData(data);
        }
    }

    #endregion

    #region 死亡蛇产出道具

    /// <summary>
    /// 每条死蛇产出一个死蛇道具
    /// </summary>
    /// <param name="_snakehead"></param>
    public static void CreateSnakeDeadItem(SnakeHead _snakehead)
    {
        // Each supported deadItem type maps to its own fixed template ID between 99001 and 99007.
        // The level's power-up data must contain those templates for a dead snake to drop
        // anything.
        PowerUpData data;

        if (_snakehead.deadItem == OBJECTTYPE.POWERUPSMEDIUMCANDY)
        {
            data = LevelManager.Instance.GetPowerUpByID(99001);
        }
        else if (_snakehead.deadItem == OBJECTTYPE.POWERUPSLARGECANDY)
        {
            data = LevelManager.Instance.GetPowerUpByID(99002);
        }
        else if (_snakehead.deadItem == OBJECTTYPE.POWERUPSFIREFLY)
        {
            data = LevelManager.Instance.GetPowerUpByID(99003);
        }
        else if (_snakehead.deadItem == OBJECTTYPE.POWERUPSLITTLEFIREFLY)
        {
            data = LevelManager.Instance.GetPowerUpByID(99004);
        }
        else if (_snakehead.deadItem == OBJECTTYPE.POWERUPSDIAMOND)
        {
            data = LevelManager.Instance.GetPowerUpByID(99005);
        }
        else if (_snakehead.deadItem == OBJECTTYPE.POWERUPSSPEEDDOWN)
        {
            data = LevelManager.Instance.GetPowerUpByID(99006);
        }
        else if (_snakehead.deadItem == OBJECTTYPE.POWERUPSSTRONGMAGNET)
        {
            data = LevelManager.Instance.GetPowerUpByID(99007);
        }
        else
        {
            data = null;
        }

        // A null result covers both an unsupported deadItem type and a template missing from the
        // level. In either case nothing spawns and an error is logged.
        if (data != null)
        {
            // The death position is written into the returned data before CreatePowerUp, so the
            // item appears where the head was.
            data.position = _snakehead.transform.position;
            GameManager.Instance.CreatePowerUp(data);
        }
        else
        {
            Debug.LogError(_snakehead.deadItem.ToString() + " | 设计错误，关卡中没有添加死亡蛇产出道具的模版。");
        }
    }

    #endregion

    #region 创建粒子效果

    public static void CreateEatPowerUpParticleSys(Vector3 _position, int _type = 1)
    {
        // Takes the shared eat burst from the pool, places it and plays it, then hands it back in
        // the same call with the 3f argument, which the death effect also uses.
        ExtendGameObject obj = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTEATPOWERUPS);
        ParticleSystem ps = obj.particleSys;
        ps.transform.position = _position;
        ps.Play();
        ps.gameObject.SetActive(true);
        ObjectManager.Instance.PushObjectToPool(ps.gameObject, 3f);
    }

    /// <summary>
    /// 死亡蛇粒子效果
    /// </summary>
    /// <param name="_position">粒子中心点的坐标</param>
    /// <param name="_type">1是小蛇</param>
    public static void CreateSnakeDeadParticleSys(Vector3 _position, int _type = 1)
    {
        ExtendGameObject obj = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTSNAKEDEAD);
        ParticleSystem ps = obj.particleSys;
        ps.transform.position = _position;
        // Size and dot lifetime scale linearly with _type: 1 gives 300 and 0.8, 2 gives 600 and
        // 1.6, 3 gives 900 and 2.4. Any other value keeps the type-1 defaults set here.
        float _size = 300;
        float _lifeTime = 0.8f;
        if (_type == 1)
        {
            _size = 300;
            _lifeTime = 0.8f;
        }
        else if (_type == 2)
        {
            _size = 600;
            _lifeTime = 1.6f;
        }
        else if (_type == 3)
        {
            _size = 900;
            _lifeTime = 2.4f;
        }
        // MainModule is a struct, but in Unity its setters write straight into the particle
        // system, so assigning through the local copy changes the effect.
        ParticleSystem.MainModule _main = ps.main;
        _main.startSize = _size;

        // The pooled effect must have a child named ParticleSysColorfulDot. Transform.Find returns
        // null otherwise, and the GetComponent call then throws.
        ParticleSystem subps = ps.transform.Find("ParticleSysColorfulDot").GetComponent<ParticleSystem>();
        ParticleSystem.MainModule _subMain = subps.main;
        // Each dot gets a random start lifetime between 0 and _lifeTime, so dots from a type-3
        // death last up to 2.4.
        _subMain.startLifetime = new ParticleSystem.MinMaxCurve(0f, _lifeTime);

        // Both settings are applied before Play so the burst starts with the chosen size and
        // lifetime.
        ps.Play();
        ps.gameObject.SetActive(true);
        ObjectManager.Instance.PushObjectToPool(ps.gameObject, 3f);
    }

    /// <summary>
    /// 飘起的蛇头分数
    /// </summary>
    /// <param name="_snakehead"></param>
    /// <param name="_number"></param>
    public static void CreateCandyPointsNumber(SnakeHead _snakehead, int _number)
    {
        // Takes a floating score sprite from the pool at the head's position. The sprite shows the
        // bucket's ceiling rather than the exact number, and higher buckets stay longer, from 1 to
        // 2.8 in steps of 0.3.
        ExtendGameObject _point = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTSMALLCANDYPOINT);
        _point.transform.position = _snakehead.transform.position;
        SpriteRenderer pointSprite = _point.spriteRenderer;
        CandyPointsNumber pointNumber = (CandyPointsNumber)_point.mainBehaviour;
        
        // Buckets are checked in rising order. A value of 5 or less, including 0 and negatives,
        // shows the 5 sprite. A value of 15 falls into the 20 bucket and 35 into the 40 bucket.
        // Anything over 50 is capped at the 50 sprite with a 2.8 duration.
        if (_number <= 5)
        {
            pointSprite.sprite = ObjectManager.Instance.CandyPoints5;
            pointNumber.SetDuration(1f);
        }
        else if (_number <= 10)
        {
            pointSprite.sprite = ObjectManager.Instance.CandyPoints10;
            pointNumber.SetDuration(1.3f);
        }
        else if (_number <= 20)
        {
            pointSprite.sprite = ObjectManager.Instance.CandyPoints20;
            pointNumber.SetDuration(1.6f);
        }
        else if (_number <= 25)
        {
            pointSprite.sprite = ObjectManager.Instance.CandyPoints25;
            pointNumber.SetDuration(1.9f);
        }
        else if (_number <= 30)
        {
            pointSprite.sprite = ObjectManager.Instance.CandyPoints30;
            pointNumber.SetDuration(2.2f);
        }
        else if (_number <= 40)
        {
            pointSprite.sprite = ObjectManager.Instance.CandyPoints40;
            pointNumber.SetDuration(2.5f);
        }
        else if (_number <= 50)
        {
            pointSprite.sprite = ObjectManager.Instance.CandyPoints50;
            pointNumber.SetDuration(2.8f);
        }
        else
        {
            pointSprite.sprite = ObjectManager.Instance.CandyPoints50;
            pointNumber.SetDuration(2.8f);
        }
    }

    #endregion
}
