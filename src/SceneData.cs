/*
 * Plain data holders for scene setup, candy spawning, level goals and power-ups. Each constructor
 * calls Reset, so a new object and a reset one hold the same defaults, and an object can be reused
 * by calling Reset instead of being rebuilt. SuccessData keeps its goal table keyed by string,
 * with -1 in every entry after Reset.
 */
using UnityEngine;

public class SceneData
{
    public int BackgroundID;
    public int XBlockNum;
    public int YBlockNum;
    public bool IsTeamMode;
    public bool DeadCandy=true;
    public AVATARENUM Avatar;
    public bool NewFeature;

    public SceneData()
    {
        Reset();
    }
    public void Reset()
    {
        BackgroundID = 0;
        XBlockNum = 0;
        YBlockNum = 0;
        IsTeamMode = false;
        DeadCandy = true;
        Avatar = AVATARENUM.Snake;
        NewFeature = false;
    }
}
public class CandyData
{
    public float smallFrequency=-1f;
    public int smallNumber=5;
    public float smallDuration=10f;
    public float mediumFrequency=-1f;
    public int mediumNumber=1;
    public float mediumDuration=8f;
    public float largeFrequency=-1f;
    public int largeNumber=1;
    public float largeDuration=6f;
    
    public CandyData()
    {
        Reset();
    }
    /// <summary>
    /// Reset repeats the field initializer values, so change both together to keep a new object and
    /// a reset one in agreement.
    /// </summary>
    public void Reset()
    {
        smallFrequency=-1f;
        smallNumber=5;
        smallDuration=10f;
        mediumFrequency=-1f;
        mediumNumber=1;
        mediumDuration=8f;
        largeFrequency=-1f;
        largeNumber=1;
        largeDuration=6f;
    }
}

public class SuccessData
{
    public float Time = -1f;
    public float PlayerLength = -1f;
    public int CandyPoints;
    public System.Collections.Generic.Dictionary<string, int> Dict;

    public SuccessData()
    {
        // Dict keys are added only here, not in Reset, since a second Add of the same key would
        // throw; Reset sets their goal values back to -1.
        Dict = new System.Collections.Generic.Dictionary<string, int>();
        Dict.Add("levelPlayerTopNumber", -1);
        Dict.Add("levelKilled", -1);
        Dict.Add("levelKilledBoss", -1);
        Dict.Add("levelPowerUpChest", -1);
        Dict.Add("levelPowerUpKey", -1);
        Dict.Add("levelPowerUpSpeedUp", -1);
        Dict.Add("levelPowerUpGrowUp", -1);
        Dict.Add("levelPowerUpMouthUp", -1);
        Dict.Add("levelPowerUpCoin", -1);
        Dict.Add("levelPowerUpDiamond", -1);
        Dict.Add("levelPowerUpColorDiamond", -1);
        Reset();
    }
    /// <summary>
    /// Time, PlayerLength and every Dict entry go back to -1, while CandyPoints goes to 0.
    /// </summary>
    public void Reset()
    {
        Time = -1f;
        PlayerLength = -1f;
        CandyPoints = 0;
        // The keys are copied into a list first, because assigning through the indexer while
        // enumerating Dict.Keys invalidates that enumerator and throws.
        foreach (string key in new System.Collections.Generic.List<string>(Dict.Keys))
        {
            Dict[key] = -1;
        }
    }
}

public class PowerUpData
{
    public int id = -1;
    public OBJECTTYPE type;
    public Vector3 position = Vector3.zero;
    public bool relive = false;
    public float reliveDelay = 0;
    public float reliveDelayDelta = 0;
    public float duration = 10;

    public bool canScale = false;
    public bool canChange = false;
    public float changeTime = 5;

    public int points = 0;
    public float energy = 0;

    public PowerUpData()
    {
        Reset();
    }
    /// <summary>
    /// These defaults mirror the field initializers, for example duration 10 and changeTime 5.
    /// </summary>
    public void Reset()
    {
        id = -1;
        type = OBJECTTYPE.NONE;
        position = Vector3.zero;
        relive = false;
        reliveDelay = 0;
        reliveDelayDelta = 0;
        duration = 10;
        canScale = false;
        canChange = false;
        changeTime = 5;
        points = 0;
        energy = 0;
    }
    /// <summary>
    /// Copies every field from _pud into this object so it matches without sharing a reference.
    /// Position is a Vector3 struct, so it is copied by value. A null _pud throws at the first
    /// read.
    /// </summary>
    public void EqualTo(PowerUpData _pud)
    {
        id = _pud.id;
        type = _pud.type;
        position = _pud.position;
        relive = _pud.relive;
        reliveDelay = _pud.reliveDelay;
        reliveDelayDelta = _pud.reliveDelayDelta;
        duration = _pud.duration;
        
        canScale = _pud.canScale;
        canChange = _pud.canChange;
        changeTime=_pud.changeTime;
        
        points = _pud.points;
        energy = _pud.energy;
    }
}
