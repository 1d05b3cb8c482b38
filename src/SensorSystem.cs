/*
 * Static sensing queries that steer the AI snakes. Each method scans a circle around a snake head
 * with a layer-masked overlap query and filters the hits by snake ID, team, body-length ratio or
 * power-up type. It then reports the chosen target, position or steering vector through a ref
 * parameter, plus a bool telling whether anything was found. Geometry helpers (mass center,
 * covering radius, summed angles around a mass center) feed the attack, escape and enclosure
 * tests. The overlap queries share the static colliders and egos hit buffers and the two snakeID
 * maps, so a result must be read before the next query starts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every member is static and no instance state is used, so the methods are called through the type
/// rather than on a component.
/// </summary>
public class SensorSystem : MonoBehaviour {

    /// <summary>
    /// Shared hit buffer for the Physics2D overlap queries in CheckAvoidance, LookForFood and
    /// LookForLargeFood. Unity's non-allocating overlap writes at most as many hits as the array
    /// holds, so hits past 512 in one circle are not reported.
    /// </summary>
    private static Collider2D[] colliders = new Collider2D[512];
    /// <summary>
    /// Holds the head plus body positions. GetSnakePoints writes bodyList.Count + 1 entries, so
    /// CalcSnakeMinRadius makes it larger for a snake with more than 99 body segments.
    /// </summary>
    private static Vector2[] snakePoints = new Vector2[100];
    /// <summary>
    /// Shared hit buffer filled by MyPhysics.OverlapCircleNonAlloc. Each caller reads only the
    /// first count entries it gets back and casts their mainBehaviour to the type its layer mask
    /// selects, SnakeBody or PowerUps.
    /// </summary>
    private static ExtendGameObject[] egos = new ExtendGameObject[512];
    /// <summary>
    /// Scratch map from snakeID to head, cleared and refilled by CheckAttack, CheckKillBig and
    /// CheckAssistAttack. A snake with many segments in range is counted once.
    /// </summary>
    private static Dictionary<int,SnakeHead> uniqueHeads = new Dictionary<int, SnakeHead>();
    /// <summary>
    /// Separate map for CheckEscape, because CheckAssistAttack calls CheckEscape while enumerating
    /// uniqueHeads. Clearing that same map mid-enumeration would make the foreach throw.
    /// </summary>
    private static Dictionary<int,SnakeHead> uniqueHeads2 = new Dictionary<int, SnakeHead>();

    /// <summary>
    /// True when the collider is one of _snakeHead's own colliders or belongs to any snake in the
    /// exclude list. A null list checks only the own snake.
    /// </summary>
    static bool InExclude(Collider2D _collider, SnakeHead _snakeHead, SnakeHead[] _excludeSnakeHeads)
    {
        if (ColliderInSnake(_collider,_snakeHead))
        {
            return true;
        }

        if (_excludeSnakeHeads == null)
        {
            return false;
        }

        for (int i = 0; i < _excludeSnakeHeads.Length; i++)
        {
            if (ColliderInSnake(_collider, _excludeSnakeHeads[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Membership test against the keys of the snake's colliderDict; the stored values are not
    /// read.
    /// </summary>
    static bool ColliderInSnake(Collider2D _collider, SnakeHead _snakeHead)
    {
        if (_snakeHead.colliderDict.ContainsKey(_collider))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Radius of a circle around _massCenter that covers the whole snake: the distance to the
    /// farthest head or body point, plus half the head sprite's width times the head's x scale.
    /// Example: a farthest point at (30,40) from a center at (0,0) gives 50. A sprite 20 wide at
    /// scale 2 adds 2*10, so the result is 70.
    /// </summary>
    static public float CalcSnakeMinRadius(SnakeHead _snakeHead, Vector2 _massCenter)
    {
        //蛇包圍半徑
        if (snakePoints.Length < _snakeHead.bodyList.Count + 1)
        {
            snakePoints = new Vector2[_snakeHead.bodyList.Count + 1];
        }
        // The shared buffer now holds the head followed by the body points. The count is
        // bodyList.Count + 1, so it is at least 1 and a farthest point is always found.
        int snakePointCount = GetSnakePoints(_snakeHead, snakePoints);
        float maxRadius = -1;
        int pIndex = -1;
        for (int i = 0; i < snakePointCount; i++)
        {
            // Squared distances are compared so no square root is taken per point; only the
            // winner's real distance is computed below.
            float sqrDist = (snakePoints[i] - _massCenter).sqrMagnitude;
            if (sqrDist > maxRadius)
            {
                maxRadius = sqrDist;
                pIndex = i;
            }
        }

        float maxDist = 0;
        if (pIndex != -1)
        {
            maxDist = (snakePoints[pIndex] - _massCenter).magnitude;
        }

        float headRadius = _snakeHead.sr.sprite.bounds.size.x / 2;
        return maxDist + _snakeHead.transform.localScale.x * headRadius;
    }

    /// <summary>
    /// Writes the head position into _points[0] and body segment i into _points[i+1], returning
    /// bodyList.Count + 1. The array must already hold that many entries, which CalcSnakeMinRadius
    /// ensures before calling.
    /// </summary>
    static public int GetSnakePoints(SnakeHead _snakeHead, Vector2[] _points)
    {
        _points[0] = _snakeHead.transform.position.ToVector2();
        int bodyCount = _snakeHead.bodyList.Count;
        for (int i = 0; i < bodyCount; i++)
        {
            _points[i + 1] = _snakeHead.bodyList[i].transform.position.ToVector2();
        }
        return bodyCount + 1;
    }

    /// <summary>
    /// Unweighted average of the head and every body segment position. Example: a head at (0,0) and
    /// segments at (2,0) and (4,0) sum to (6,0); divided by 3 that gives (2,0). With no segments
    /// the head position is returned.
    /// </summary>
    static public Vector2 CalcMassCenter(SnakeHead _snakeHead)
    {
        Vector2 massCenter = _snakeHead.transform.position;
        for (int i = 0; i < _snakeHead.bodyList.Count; i++)
        {
            Vector2 bodyPosition = _snakeHead.bodyList[i].transform.position;
            massCenter += bodyPosition;
        }

        massCenter = (massCenter / (_snakeHead.bodyList.Count + 1));
        return massCenter;
    }

    /// <summary>
    /// Tests whether the attacker's body wraps around the other snake's mass center by more than
    /// _degree. Starting from the direction to the attacker's head, it samples every fourth body
    /// segment (indices 3, 7, 11, ...) and adds the unsigned angle between each sampled direction
    /// and the previous one. Vector2.Angle is always 0 to 180 and ignores turning sense, so
    /// back-and-forth bends also add up. Returns true as soon as the sum strictly exceeds _degree.
    /// </summary>
    static public bool IsEncloseDegree(SnakeHead _attackSnakeHead, SnakeHead _beAttackedSnakeHead, float _degree)
    {
        if (_attackSnakeHead == null || _beAttackedSnakeHead == null)
        {
            return false;
        }
        if(_attackSnakeHead.snakeState == STATETYPE.StateDead || _beAttackedSnakeHead.snakeState == STATETYPE.StateDead)
        {
            return false;
        }
        //判斷包圍其餘蛇夾角和
        //1、先找出other蛇的質心
        Vector2 beAttackedMassCenter = SensorSystem.CalcMassCenter(_beAttackedSnakeHead);
        //2、找出attack蛇頭到質心的方向
        Vector2 vector = _attackSnakeHead.transform.position.ToVector2() - beAttackedMassCenter;
        float sumAngle = 0;
        int cnt = 0;
        //3、計算身體和頭形成的夾角的總和
        for (int i = 0; i < _attackSnakeHead.bodyList.Count; i++)
        {
            // cnt counts segments since the last sample. With 10 segments only indices 3 and 7 are
            // sampled, so at most two angles are summed.
            cnt++;
            if (cnt == 4)
            {
                cnt = 0;
                Vector2 bp = _attackSnakeHead.bodyList[i].transform.position.ToVector2();
                Vector2 vector1 = bp - beAttackedMassCenter;
                float angle = Vector2.Angle(vector, vector1);
                sumAngle += angle;
                // Each angle is taken from the previous sample rather than from the head, so the
                // sum follows the body around the center step by step.
                vector = vector1;
                if (sumAngle > _degree)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Variant of IsEncloseDegree that looks only at the part of the attacker near the target. It
    /// finds the attacker's segments inside a circle around the target's mass center and takes the
    /// lowest and highest bodyList index among them. It then sums angles over every consecutive
    /// segment in that index range, including segments between them that lie outside the circle. It
    /// starts from a body segment, not the head, and succeeds when the sum reaches _degree (&gt;=).
    /// </summary>
    static public bool IsEncloseDegree2(SnakeHead _attackSnakeHead, SnakeHead _beAttackedSnakeHead, float _degree)
    {
        if (_attackSnakeHead == null || _beAttackedSnakeHead == null)
        {
            return false;
        }
        if (_attackSnakeHead.snakeState == STATETYPE.StateDead || _beAttackedSnakeHead.snakeState == STATETYPE.StateDead)
        {
            return false;
        }
        //判斷包圍其餘蛇夾角和
        //1、先找出other蛇的質心
        Vector2 beAttackedMassCenter = SensorSystem.CalcMassCenter(_beAttackedSnakeHead);
        //2、找到所有包圍在這個圓體積內蛇的SnakeBody
        float radius = _beAttackedSnakeHead.bodyList.Count * 8;
        int layerIndex = 1 << LayerMask.NameToLayer("SnakeBodyLayer");
        int egosLength = MyPhysics.OverlapCircleNonAlloc(beAttackedMassCenter, radius, egos, layerIndex);
        int minIndex = 10000;
        int maxIndex = -10000;
        for (int i = 0; i < egosLength; i++)
        {
            ExtendGameObject ego = egos[i];
            SnakeBody sb = (SnakeBody)ego.mainBehaviour;
            if (sb.snakeID != _attackSnakeHead.snakeID)
            {
                continue;
            }
            //這個SnakeBody位於蛇身體的下標
            int index = _attackSnakeHead.bodyList.IndexOf(sb);
            // A segment carrying the attacker's snakeID but absent from its bodyList is ignored.
            if (index == -1)
            {
                continue;
            }
            if (minIndex > index)
            {
                minIndex = index;
            }
            if (maxIndex < index)
            {
                maxIndex = index;
            }
        }

        // minIndex still at 10000 means no attacker segment was found in range, so there is
        // nothing to measure. The other bounds keep the index range inside bodyList.
        if (minIndex < 0 || maxIndex >= _attackSnakeHead.bodyList.Count || minIndex == 10000 || maxIndex == -10000)
        {
            return false;
        }

        //從第一個小於圓體積的點開始判斷夾角
        Vector2 vector = _attackSnakeHead.bodyList[minIndex].transform.position.ToVector2() - beAttackedMassCenter;
        float sumAngle = 0;
        int cnt = 0;
        //3、計算身體和頭形成的夾角的總和
        for (int i = minIndex + 1; i <= maxIndex; i++)
        {
            cnt++;
            // cnt goes back to 0 on every pass, so every segment from minIndex + 1 to maxIndex is
            // sampled. Example: directions at 0, 50 and 140 degrees around the center sum to 50 +
            // 90 = 140, which meets a 135 threshold.
            if (cnt == 1)
            {
                cnt = 0;
                Vector2 vector1 = _attackSnakeHead.bodyList[i].transform.position.ToVector2() - beAttackedMassCenter;
                float angle = Vector2.Angle(vector, vector1);
                sumAngle += angle;
                vector = vector1;
                if (sumAngle >= _degree)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a steering vector pointing away from nearby obstacles. Each qualifying snake body
    /// segment, wall collider or snake head collider within checkRadius adds a vector of length
    /// 100, pointing from that obstacle toward the head, into _vector3. Example: a single segment
    /// directly to the right adds (-100, 0, 0). _vector3 is added to, not reset. Returns whether at
    /// least one obstacle was counted.
    /// </summary>
    static public bool CheckAvoidance(SnakeHead _snakeHead, SnakeHead[] _excludeSnakeHeads,
        ref Vector3 _vector3, float _checkRadius = 150,SnakeHead _revengeSnakeHead = null)
    {
        //取得所有合作者
        List<SnakeHead> assistHeadList = null;
        // Outside team mode assistHeadList stays null, so neither pass below skips anything for
        // team membership.
        if (LevelManager.Instance.sceneData.IsTeamMode)
        {
            assistHeadList = GameManager.Instance.GetTeamSnakeHeads(_snakeHead);
        }

        float checkRadius = _checkRadius;
        int obstacleCount = 0;



        float curveMax = 100;
        //蛇身到蛇頭碰撞
        int layerBody = 1 << LayerMask.NameToLayer("SnakeBodyLayer");
        int bodyCount = MyPhysics.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), checkRadius, egos, layerBody);
        for (int i = 0; i < bodyCount; i++)
        {
            ExtendGameObject ego = egos[i];
            int snakeID = ((SnakeBody)ego.mainBehaviour).snakeID;
            int teamID = ((SnakeBody)ego.mainBehaviour).teamID;

            //排除自己身體碰撞
            if (snakeID == _snakeHead.snakeID)
            {
                continue;
            }

            //排除掉排除列表
            if (_excludeSnakeHeads != null)
            {
                bool inSnakeHeadList = false;
                // In this pass excluded snakes are matched by snakeID. The collider pass below
                // matches them by collider ownership through InExclude.
                for (int a = 0, length = _excludeSnakeHeads.Length; a < length; ++a)
                {
                    if (snakeID == _excludeSnakeHeads[a].snakeID)
                    {
                        inSnakeHeadList = true;
                        break;
                    }
                }
                if (inSnakeHeadList)
                {
                    continue;
                }
            }

            //排除合作蛇的身體碰撞
            if (assistHeadList != null)
            {
                // Matches by teamID, so any segment carrying the team ID of one of the listed
                // heads is skipped.
                bool inAssistHeadList = false;
                for (int a = 0, length = assistHeadList.Count; a < length; ++a)
                {
                    if (teamID == assistHeadList[a].teamID)
                    {
                        inAssistHeadList = true;
                        break;
                    }
                }
                if (inAssistHeadList)
                {
                    continue;
                }
            }

            //目標是往障礙物相反方向的
            Vector3 vector = (_snakeHead.transform.position - ego.transform.position).normalized * curveMax;
            _vector3 += vector;
            obstacleCount++;
        }

        //蛇身/蛇頭到Wall碰撞
        int wallLayer = LayerMask.NameToLayer("WallLayer");
        int outSnakeLayer = LayerMask.NameToLayer("SnakeHeadLayer");
        // Shift binds tighter than |, so this is a mask with both the wall bit and the head bit
        // set.
        int layerIndex = 1 << wallLayer | 1 << outSnakeLayer;
        // Heads are reached here through their colliders. InExclude drops this snake's own
        // colliders along with those of the excluded snakes.
        int boundsCount = Physics2D.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), checkRadius, colliders, layerIndex);
        for (int i = 0; i < boundsCount; i++)
        {
            Collider2D co = colliders[i];

            if (InExclude(co, _snakeHead, _excludeSnakeHeads))
            {
                continue;
            }

            //排除被反擊的蛇頭碰撞
            if (_revengeSnakeHead != null && co == _revengeSnakeHead.GetComponent<CircleCollider2D>())
            {
                continue;
            }

            //排除合作蛇的碰撞
            if (assistHeadList != null)
            {
                bool outInAssist = false;
                foreach (SnakeHead snakeHead in assistHeadList)
                {
                    if (ColliderInSnake(co, snakeHead))
                    {
                        outInAssist = true;
                        break;
                    }
                }
                if (outInAssist)
                {
                    continue;
                }
            }


            //目標是往障礙物相反方向的
            Vector3 vector = (_snakeHead.transform.position - co.transform.position).normalized * curveMax;
            _vector3 += vector;
            obstacleCount++;

        }

        if (obstacleCount == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Aims at a candy, trying circles of radius 100, 200 and 300 and stopping at the first one
    /// that contains any. Each candy scores its squared distance plus 1000 times the squared angle
    /// in degrees from headDirection, so direction dominates. Example: a candy 50 away straight
    /// ahead scores 2500, while one 10 away at 10 degrees scores 100 + 100000. _vector3 is
    /// overwritten with the winner's position.
    /// </summary>
    static public bool LookForFood(SnakeHead _snakeHead, ref Vector3 _vector3)
    {
        for (int i = 0; i < 3; i++)
        {
            float lookForFoodCircle = 100 * (i + 1);
            int layerIndex = 1 << LayerMask.NameToLayer("CandyLayer");
            int foodsCount = Physics2D.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), lookForFoodCircle, colliders, layerIndex);
            if (foodsCount < 1)
            {
                continue;
            }

            // A candy centered inside the 300 circle scores at most 90000 + 1000*180*180, about
            // 3.25e7, which stays below this start value.
            float minDist = 100000000;
            int minIndex = 0;
            for (int a = 0; a < foodsCount; a++)
            {
                Collider2D co = colliders[a];
                //计算目标与蛇头朝向的角度
                float angle = Vector3.Angle(co.transform.position - _snakeHead.transform.position, _snakeHead.headDirection);
                float dist = (co.transform.position - _snakeHead.transform.position).sqrMagnitude + 1000 * angle * angle;
                if (dist < minDist)
                {
                    minDist = dist;
                    minIndex = a;
                }
            }

            _vector3 = colliders[minIndex].transform.position;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Nearest large candy by squared distance, searching radii _view, 2*_view up to 5*_view (100
    /// to 500 with the default) and stopping at the first ring with a hit. A ring is rejected only
    /// when every hit there is 10000 or more away, since squared distances must beat 1e8.
    /// </summary>
    static public bool LookForLargeFood(SnakeHead _snakeHead, ref Vector3 _vector3, float _view = 100 )
    {
        float lookForFoodCircle = _view;

        for (int i = 0; i < 5; i++)
        {
            float ringRadius = (i + 1) * lookForFoodCircle;
            int layerIndex = 1 << LayerMask.NameToLayer("LargeCandyLayer");
            int foodsCount = Physics2D.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), ringRadius, colliders, layerIndex);
            if (foodsCount < 1)
            {
                continue;
            }

            float minDist = 100000000;
            int minIndex = -1;
            for (int a = 0; a < foodsCount; a++)
            {
                Collider2D co = colliders[a];
                float dist = (co.transform.position - _snakeHead.transform.position).sqrMagnitude;
                if (dist < minDist)
                {
                    minDist = dist;
                    minIndex = a;
                }
            }

            if (minIndex != -1)
            {
                _vector3 = colliders[minIndex].transform.position;
                return true;
            }
        }
        return false;
    }


    //蛇偵測道具
    static public bool LookForPowerUps(SnakeHead _snakeHead, ref PowerUps _targetPowerUp, float _snakeView = 300)
    {
        float lookForPowerUpsCircle = _snakeView;
        int layerIndex = 1 << LayerMask.NameToLayer("PowerUpsLayer");
        int powerUpsCount = MyPhysics.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), lookForPowerUpsCircle, egos, layerIndex);
        if (powerUpsCount < 1)
        {
            return false;
        }

        float minEggDist = 100000000;
        PowerUps srcPowerUps = null;
        float minDist = 100000000;
        PowerUps comPowerUps = null;
        for (int a = 0; a < powerUpsCount; a++)
        {
            ExtendGameObject ego = egos[a];
            PowerUps powerUps = (PowerUps)ego.mainBehaviour;
            if (powerUps.objectType == OBJECTTYPE.POWERUPSKEY ||
                powerUps.objectType == OBJECTTYPE.POWERUPSCHEST)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSCHANGESKIN && !_snakeHead.powerUpAbility.canChangeSkin)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSGROWUP && !_snakeHead.powerUpAbility.canGrowUp)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSSPEEDUP && !_snakeHead.powerUpAbility.canSpeedUp)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSMOUTHUP && !_snakeHead.powerUpAbility.canMouthUp)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSCOIN && !_snakeHead.powerUpAbility.canCoin)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSKEY && !_snakeHead.powerUpAbility.canKey)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSCHEST && !_snakeHead.powerUpAbility.canChest)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSDIAMOND && !_snakeHead.powerUpAbility.canDiamond)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSCOLORDIAMOND && !_snakeHead.powerUpAbility.canColorDiamond)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSADDTIME && !_snakeHead.powerUpAbility.canAddTime)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSSPREADCANDY && !_snakeHead.powerUpAbility.canSpreadCandy)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSLARGECANDY && !_snakeHead.powerUpAbility.canLargeCandy)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSMEDIUMCANDY && !_snakeHead.powerUpAbility.canMediumCandy)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSFIREFLY && !_snakeHead.powerUpAbility.canFireFly)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSLITTLEFIREFLY && !_snakeHead.powerUpAbility.canLittleFireFly)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSCHANGELIGHTRATE && !_snakeHead.powerUpAbility.canChangeLightRate)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSNEWSNAKE && !_snakeHead.powerUpAbility.canNewSnake)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSSPEEDDOWN && !_snakeHead.powerUpAbility.canSpeedDown)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSSTRONGMAGNET && !_snakeHead.powerUpAbility.canStrongMagnet)
            {
                continue;
            }

        


            if (powerUps.objectType == OBJECTTYPE.POWERUPSCHANGESKIN && _snakeHead.bEggFirst)
            {
                // Squared distances rank items in the same order as real distances.
                float dist = (ego.transform.position - _snakeHead.transform.position).sqrMagnitude;
                if (dist < minEggDist)
                {
                    minEggDist = dist;
                    srcPowerUps = powerUps;
                }
            }
            else
            {
                float dist = (ego.transform.position - _snakeHead.transform.position).sqrMagnitude;
                if (dist < minDist)
                {
                    minDist = dist;
                    comPowerUps = powerUps;
                }
            }


        }

        if (_snakeHead.bEggFirst && srcPowerUps != null)
        {
            _targetPowerUp = srcPowerUps;
            return true;
        }

        if (comPowerUps != null)
        {
            _targetPowerUp = comPowerUps;
            return true;
        }


        return false;
    }

    /// <summary>
    /// Claims every medium candy, large candy and diamond within _snakeView for this snake by
    /// marking it attracted and setting its attract speed and attractSnakeHead. Items already
    /// attracted, items with an active bornDelayTimer, and types the snake cannot take are skipped.
    /// A claimed item is therefore not taken over by a later call while isAttractted stays set.
    /// Returns true whenever any power-up was in range, even if none was claimed.
    /// </summary>
    static public bool AttrackCandyPowerUps(SnakeHead _snakeHead, float _snakeView = 300)
    {
        float attrackPowerUpsCircle = _snakeView;
        int layerIndex = 1 << LayerMask.NameToLayer("PowerUpsLayer");
        int powerUpsCount = MyPhysics.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), attrackPowerUpsCircle, egos, layerIndex);
        if (powerUpsCount < 1)
        {
            return false;
        }

        for (int a = 0; a < powerUpsCount; a++)
        {
            ExtendGameObject ego = egos[a];
            PowerUps powerUps = (PowerUps)ego.mainBehaviour;
            if (powerUps.isAttractted)
            {
                continue;
            }

            if (powerUps.bornDelayTimer.GetActive())
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSLARGECANDY && !_snakeHead.powerUpAbility.canLargeCandy)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSMEDIUMCANDY && !_snakeHead.powerUpAbility.canMediumCandy)
            {
                continue;
            }

            if (powerUps.objectType == OBJECTTYPE.POWERUPSDIAMOND && !_snakeHead.powerUpAbility.canDiamond)
            {
                continue;
            }


            if (powerUps.objectType == OBJECTTYPE.POWERUPSMEDIUMCANDY || powerUps.objectType == OBJECTTYPE.POWERUPSLARGECANDY || powerUps.objectType == OBJECTTYPE.POWERUPSDIAMOND)
            {
                powerUps.isAttractted = true;
                // Speed is six times the view with a floor of 400: a view of 300 gives 1800, and a
                // view of 50 gives 400.
                powerUps.SetAttractSpeed(Mathf.Max(_snakeView * 6f, 400));
                powerUps.attractSnakeHead = _snakeHead;
            }
        }
        return true;
    }

    /// <summary>
    /// Chooses a prey snake in circles of 100 up to 500. Other snakes are collected once each by
    /// snakeID, filtered, and the one whose mass center is closest to this head wins; the first
    /// circle with any winner ends the search. When the attack state's onlyPlayer flag is set, the
    /// target must be a player snake. It must also not be in StateBeAttacked and not be a teammate
    /// in team mode.
    /// </summary>
    static public bool CheckAttack(FSMSystem _fsmSys, SnakeHead _snakeHead, ref SnakeHead _attackedSnakeHead, float _bodyRatio = 1.3f)
    {
        FSMState state = _fsmSys.GetState(STATETYPE.StateAttack);
        // Explicit cast: the attack state returned by the FSM must be an FSMStateAttack or this
        // throws.
        bool onlyPlayer = ((FSMStateAttack)state).GetOnlyPlayer();

        float checkSnakeIncrase = 100;
        for (int i = 0; i < 5; i++)
        {
            float checkSnakeView = (i + 1) * checkSnakeIncrase;

            int layerSnake = 1 << LayerMask.NameToLayer("SnakeBodyLayer");
            int bodyCount = MyPhysics.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), checkSnakeView, egos, layerSnake);

            //一條蛇可能有多個身體模塊被包含
            uniqueHeads.Clear();
            for (int k = 0; k < bodyCount; k++)
            {
                ExtendGameObject ego = egos[k];
                SnakeBody sb = (SnakeBody)ego.mainBehaviour;
                if (sb.snakeID == _snakeHead.snakeID)
                {
                    continue;
                }

                if (uniqueHeads.ContainsKey(sb.snakeID))
                {
                    continue;
                }
                uniqueHeads.Add(sb.snakeID, sb.head);
            }

            float minDis = 1000000;
            int index = -1;
            foreach (KeyValuePair<int, SnakeHead> kv in uniqueHeads)
            {
                SnakeHead sh = kv.Value;

                if (onlyPlayer && !sh.isPlayer)
                {
                    continue;
                }

                // This snake's body count over the target's must lie between _bodyRatio and 10.
                // Example: 30 segments against 20 gives 1.5 and passes the default 1.3; 24 against
                // 20 gives 1.2 and is skipped, as is a target under a tenth of this snake's
                // length.
                float ratio = (float)_snakeHead.bodyList.Count / (float)sh.bodyList.Count;
                if (ratio < _bodyRatio || ratio > 10)
                {
                    continue;
                }

                if (sh.snakeState == STATETYPE.StateBeAttacked)
                {
                    continue;
                }

                if (LevelManager.Instance.sceneData.IsTeamMode && sh.teamID == _snakeHead.teamID)
                {
                    continue;
                }


                Vector2 massCenter = SensorSystem.CalcMassCenter(sh);
                // Compared squared against a start of 1000000, so a target whose mass center is
                // 1000 or more away is never picked, even if some of its segments are in range.
                float sd = (massCenter - _snakeHead.transform.position.ToVector2()).sqrMagnitude;
                if (sd < minDis)
                {
                    minDis = sd;
                    index = kv.Key;
                }
            }

            if (index != -1)
            {
                _attackedSnakeHead = uniqueHeads[index];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs only in team mode, and not when this snake's team is top. It searches once, at radius
    /// 500, since the loop runs only for i = 4. It looks for the non-team snake with the highest
    /// length ratio to this one, adding 1 when that snake's team is top. Example: a 60-segment
    /// snake against this 20-segment one gives 3.0, below the default 3.5, but 4.0 if its team is
    /// top, so it is chosen.
    /// </summary>
    static public bool CheckKillBig(SnakeHead _snakeHead, ref SnakeHead _bigSnakeHead, float _killBigBodyRatio = 3.5f)
    {
        if (!LevelManager.Instance.sceneData.IsTeamMode)
        {
            return false;
        }

        if (GameManager.Instance.TeamIsTopOne(_snakeHead))
        {
            return false;
        }


        float checkSnakeIncrase = 100;
        for (int i = 4; i < 5; i++)
        {
            float checkSnakeView = (i + 1) * checkSnakeIncrase;

            int layerSnake = 1 << LayerMask.NameToLayer("SnakeBodyLayer");
            int bodyCount = MyPhysics.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), checkSnakeView, egos, layerSnake);

            //一條蛇可能有多個身體模塊被包含
            uniqueHeads.Clear();
            for (int k = 0; k < bodyCount; k++)
            {
                ExtendGameObject ego = egos[k];
                SnakeBody sb = (SnakeBody)ego.mainBehaviour;
                if (sb.snakeID == _snakeHead.snakeID)
                {
                    continue;
                }

                if (uniqueHeads.ContainsKey(sb.snakeID))
                {
                    continue;
                }
                uniqueHeads.Add(sb.snakeID, sb.head);
            }

            float maxRatio = -1000000;
            int index = -1;
            foreach (KeyValuePair<int, SnakeHead> kv in uniqueHeads)
            {
                SnakeHead sh = kv.Value;

                if (LevelManager.Instance.sceneData.IsTeamMode && sh.teamID == _snakeHead.teamID)
                {
                    continue;
                }

                float bodyRatio = (float)sh.bodyList.Count / (float)_snakeHead.bodyList.Count;
                if (GameManager.Instance.TeamIsTopOne(sh))
                {
                    bodyRatio = bodyRatio + 1;
                }

                if (bodyRatio < _killBigBodyRatio)
                {
                    continue;
                }

                if (bodyRatio > maxRatio)
                {
                    maxRatio = bodyRatio;
                    index = kv.Key;
                }
            }

            if (index != -1)
            {
                _bigSnakeHead = uniqueHeads[index];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Judges whether _snakeHead is curled around the enemy by measuring the angle between its own
    /// head and its own last segment, seen from the enemy's mass center. It returns false only when
    /// that angle is under 150 degrees and the mass centers are farther apart than the enemy's
    /// covering radius. Example: angle 100 with centers 80 apart and radius 60 gives false; at 40
    /// apart it gives true. It reads the last body entry, so _snakeHead needs at least one segment.
    /// </summary>
    public static bool IsEnclosed(SnakeHead _snakeHead, SnakeHead _enemyHead)
    {
        Vector2 massCenter = SensorSystem.CalcMassCenter(_snakeHead);
        Vector2 enemyMassCenter = SensorSystem.CalcMassCenter(_enemyHead);

        float distance = (enemyMassCenter - massCenter).sqrMagnitude;
        Vector2 enemyHeadTail = _snakeHead.transform.position.ToVector2() - enemyMassCenter;
        Vector2 enemyTailTail = _snakeHead.bodyList[_snakeHead.bodyList.Count - 1].transform.position.ToVector2() - enemyMassCenter;
        float angle = Vector2.Angle(enemyHeadTail, enemyTailTail);

        float snakeRadius = SensorSystem.CalcSnakeMinRadius(_enemyHead, enemyMassCenter);
        if (angle < 150 && distance > snakeRadius * snakeRadius)
        {
            return false;
        }
        return true;
    }

    //觸碰型逃跑
    static public bool CheckEscape(SnakeHead _snakeHead, ref SnakeHead _escapeFromSnakeHead, int loopNumber = 3)
    {
        float checkSnakeIncrase = 100;
        for (int i = 0; i < loopNumber; i++)
        {
            float checkSnakeView = (i + 1) * checkSnakeIncrase;

            int layerSnake = 1 << LayerMask.NameToLayer("SnakeBodyLayer");
            int bodyCount = MyPhysics.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), checkSnakeView, egos, layerSnake);

            //一條蛇可能有多個身體模塊被包含
            uniqueHeads2.Clear();
            for (int k = 0; k < bodyCount; k++)
            {
                ExtendGameObject ego = egos[k];
                SnakeBody sb = (SnakeBody)ego.mainBehaviour;
                if (sb.snakeID == _snakeHead.snakeID)
                {
                    continue;
                }

                if (uniqueHeads2.ContainsKey(sb.snakeID))
                {
                    continue;
                }
                uniqueHeads2.Add(sb.snakeID, sb.head);
            }

            float minDis = 1000000;
            int index = -1;
            foreach (KeyValuePair<int, SnakeHead> kv in uniqueHeads2)
            {
                SnakeHead sh = kv.Value;

                if (LevelManager.Instance.sceneData.IsTeamMode && sh.teamID == _snakeHead.teamID)
                {
                    continue;
                }


                Vector2 massCenter = SensorSystem.CalcMassCenter(sh);
                float sd = (massCenter - _snakeHead.transform.position.ToVector2()).sqrMagnitude;
                if (sd < minDis)
                {
                    minDis = sd;
                    index = kv.Key;
                }
            }

            if (index != -1)
            {
                _escapeFromSnakeHead = uniqueHeads2[index];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the attacker's segments near the victim span at least _degree (135 by default)
    /// around the victim's mass center, using the range-based IsEncloseDegree2.
    /// </summary>
    static public bool IsNeedEscape(SnakeHead _beAttackedSnakeHead, SnakeHead _attackSnakeHead, float _degree = 135)
    {
        return IsEncloseDegree2(_attackSnakeHead, _beAttackedSnakeHead, _degree);
    }

    /// <summary>
    /// Needs the head-plus-every-fourth-segment angles summed by IsEncloseDegree to exceed 360 in
    /// total.
    /// </summary>
    static public bool IsFullEnclosed(SnakeHead _attackSnakeHead, SnakeHead _beAttackedSnakeHead)
    {
        return IsEncloseDegree(_attackSnakeHead, _beAttackedSnakeHead, 360f);
    }

    /// <summary>
    /// Steers around chests in two passes, and at most one of them adds to _vector3 per call. Any
    /// chest within 120 adds a push of length 100 away from it and sets the normal line and angle
    /// speeds. If none is that close, any chest within 220 adds a pull of length 100 toward it and
    /// sets the high speeds. Inside 120 the snake is pushed out; between 120 and 220 it is pulled
    /// in. Only chest items are counted.
    /// </summary>
    static public bool CheckGuardChest(SnakeHead _snakeHead, ref Vector3 _vector3)
    {
        float checkRadius = 100;
        float lookForPowerUpsCircle = 0;
        int layerIndex = 1 << LayerMask.NameToLayer("PowerUpsLayer");
        {
            lookForPowerUpsCircle = 120;

            int powerUpsCount = MyPhysics.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), lookForPowerUpsCircle, egos, layerIndex);

            int keyNum = 0;
            for (int a = 0; a < powerUpsCount; a++)
            {
                ExtendGameObject ego = egos[a];
                PowerUps powerUps = (PowerUps)ego.mainBehaviour;
                if (powerUps.objectType == OBJECTTYPE.POWERUPSCHEST)
                {
                    Vector3 vector = (_snakeHead.transform.position - ego.transform.position).normalized * checkRadius;
                    _vector3 += vector;
                    keyNum++;
                }
            }

            if (keyNum != 0)
            {
                _snakeHead.lineSpeed = ConfigManager.Instance.lineSpeed;
                _snakeHead.angleSpeed = ConfigManager.Instance.angleSpeed;
                return true;
            }

        }

        {

            lookForPowerUpsCircle = 220;
            int powerUpsCount = MyPhysics.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), lookForPowerUpsCircle, egos, layerIndex);

            int keyNum = 0;
            for (int a = 0; a < powerUpsCount; a++)
            {
                ExtendGameObject ego = egos[a];
                PowerUps powerUps = (PowerUps)ego.mainBehaviour;
                if (powerUps.objectType == OBJECTTYPE.POWERUPSCHEST)
                {
                    Vector3 vector = (ego.transform.position - _snakeHead.transform.position).normalized * checkRadius;
                    _vector3 += vector;
                    keyNum++;
                }
            }

            if (keyNum != 0)
            {
                _snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
                _snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Targets the player snake's head position under four conditions: the player snake exists and
    /// is not dead, it is not this snake, and it is not on this snake's team in team mode. It must
    /// also be closer than _radius; the default 640 compares the squared distance against 409600.
    /// </summary>
    static public bool CheckRevenge(SnakeHead _snakeHead, ref Vector3 _vector3, float _radius = 640f)
    {
        if (PlayerManager.Instance.playerSnake == null)
        {
            return false;
        }

        if (PlayerManager.Instance.playerSnake.snakeState == STATETYPE.StateDead)
        {
            return false;
        }

        if (_snakeHead == PlayerManager.Instance.playerSnake)
        {
            return false;
        }

        if (LevelManager.Instance.sceneData.IsTeamMode && _snakeHead.teamID == PlayerManager.Instance.playerSnake.teamID)
        {
            return false;
        }

        float revengeRadius = _radius;
        float dist = (PlayerManager.Instance.playerSnake.transform.position - _snakeHead.transform.position).sqrMagnitude;
        if (dist < Mathf.Pow(revengeRadius, 2))
        {
            _vector3 = PlayerManager.Instance.playerSnake.transform.position;
            return true;
        }
        return false;
    }

    /// <summary>
    /// In team mode, steers toward a larger teammate. Among segments within 500 that share this
    /// team's teamID and whose head is more than 1.2 times this snake's length, it returns the
    /// nearest one lying farther than _distance. If any such segment is within _distance it returns
    /// false at once, so being near a bigger teammate means no target. A teamID of -1 is rejected.
    /// </summary>
    static public bool CheckApproach(SnakeHead _snakeHead, ref Vector3 _vector3, float _distance = 120)
    {
        if (!LevelManager.Instance.sceneData.IsTeamMode)
        {
            return false;
        }

        if (_snakeHead.teamID == -1)
        {
            return false;
        }

        float approachView = 500f;
        int layerIndex = 1 << LayerMask.NameToLayer("SnakeBodyLayer");
        int bodyCount = MyPhysics.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), approachView, egos, layerIndex);
        float min = 10000000f;
        Vector3 retV = Vector3.zero;
        for (int i = 0; i < bodyCount; i++)
        {
            ExtendGameObject ego = egos[i];
            SnakeBody sb = (SnakeBody)ego.mainBehaviour;
            if (_snakeHead.teamID != sb.teamID)
            {
                continue;
            }

            float ratio = (float)sb.head.bodyList.Count / (float)_snakeHead.bodyList.Count;
            // Example: a 30-segment teammate against this 20-segment snake gives 1.5 and
            // qualifies; 24 against 20 gives 1.2 and does not.
            if (ratio <= 1.2f)
            {
                continue;
            }

            float dist = (ego.transform.position - _snakeHead.transform.position).sqrMagnitude;
            // The default _distance of 120 compares the squared distance against 14400.
            if (dist > Mathf.Pow(_distance, 2))
            {
                if (dist < min)
                {                    
                    min = dist;
                    retV = ego.transform.position;
                }
            }
            else
            {
                return false;
            }
        }

        if (min != 10000000f)
        {
            _vector3 = retV;
            return true;
        }

        return false;
    }

    //被攻擊的蛇 消滅掉 attack者的合作者
    static public bool CheckAssistAttack(SnakeHead _snakeHead, ref SnakeHead _assistSnakeHead,ref SnakeHead _beAttackSnakeHead)
    {
        if (!LevelManager.Instance.sceneData.IsTeamMode)
        {
            return false;
        }

        if (_snakeHead.teamID == -1)
        {
            return false;
        }

        float checkSnakeView = 600f;
        int layerSnake = 1 << LayerMask.NameToLayer("SnakeBodyLayer");
        int bodyCount = MyPhysics.OverlapCircleNonAlloc(_snakeHead.transform.position.ToVector2(), checkSnakeView, egos, layerSnake);

        // This collection loop must finish before the loop below starts, because CheckEscape
        // refills egos.
        uniqueHeads.Clear();
        for (int k = 0; k < bodyCount; k++)
        {
            ExtendGameObject ego = egos[k];
            SnakeBody sb = (SnakeBody)ego.mainBehaviour;
            // Dead snakes are dropped here, and IsEncloseDegree also returns false for a dead
            // attacker, so neither side of a chosen pair is dead.
            if (sb.head.snakeState == STATETYPE.StateDead)
            {
                continue;
            }

            if (sb.snakeID == _snakeHead.snakeID)
            {
                continue;
            }

            if (uniqueHeads.ContainsKey(sb.snakeID))
            {
                continue;
            }
            uniqueHeads.Add(sb.snakeID, sb.head);
        }

        float maxRatio = -10000;
        foreach(KeyValuePair<int,SnakeHead> kv in uniqueHeads)
        {
            SnakeHead sh = kv.Value;
            if (sh.teamID == _snakeHead.teamID)
            {
                continue;
            }

            SnakeHead attackerHead = null;
            // CheckEscape excludes only sh's teammates, so attackerHead may be any nearby snake,
            // including _snakeHead itself; the team test below keeps only this team's.
            if (CheckEscape(sh,ref attackerHead))
            {
                if (IsEncloseDegree(attackerHead, sh, 90f))
                {


                    if (attackerHead.teamID == _snakeHead.teamID)
                    {
                        
                        float ratio = (float)attackerHead.bodyList.Count / (float)sh.bodyList.Count;
                        if (ratio > maxRatio)
                        {
                            maxRatio = ratio;
                            _assistSnakeHead = attackerHead;
                            _beAttackSnakeHead = sh;
                        }
                    }
                }
            }

        }

        // Success is read from _assistSnakeHead itself, so it must be null on entry for false to
        // mean no pair was found.
        if (_assistSnakeHead != null)
        {
            return true;
        }

        return false;
    }

}
