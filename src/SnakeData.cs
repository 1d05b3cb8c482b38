/*
 * Holds plain data describing a snake to spawn or revive: identity, team, position, skin, growth,
 * relive and boss flags, AI profiles and two ability sets. Each class has a Reset that restores
 * fixed defaults, and the two ability classes also have EqualTo to copy every field from another
 * instance. SnakeData.Reset clears and resets its nested objects in place instead of replacing
 * them, so anything holding a reference to its list or abilities keeps seeing the same instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnakeData
{
	public int id;
	public bool isPlayer;
	public Vector3 position;
	public string skinID;
	public bool relive;
	public float reliveDelay;
	public float reliveDelayDelta;
	public float energy;
	public int segments;
	public bool canGrow;
	public float growRate;
	public int maxLength;
	public bool canHide;
	public bool SmallBoss;
	public bool MiddleBoss;
	public bool LargeBoss;
	public bool canRevenge;
	public SnakeHead revengeSnakeHead;
	public int reliveLength;
	public int teamID;
	public PowerUpAbility powerUpAbility;
	public HatchCandyAbility hatchCandyAbility;
	public OBJECTTYPE deadItem = OBJECTTYPE.NONE;
	public List<AIData> aiDataList;

	public SnakeData ()
	{
		// The nested objects must exist before Reset runs, because Reset calls Clear and Reset on
		// them and would otherwise hit null references.
		aiDataList = new List<AIData> ();
		powerUpAbility = new PowerUpAbility ();
		hatchCandyAbility = new HatchCandyAbility ();
		Reset ();
	}

    public void Reset() {
        // The list is emptied rather than recreated, and its AIData entries are dropped without
        // being reset.
        aiDataList.Clear();
        powerUpAbility.Reset();
        hatchCandyAbility.Reset();
        id = -1;
        isPlayer = false;
        position = new Vector3(-10000f, -10000f, -10000f);
        skinID = "1";
        relive = false;
        reliveDelay = 0.1f;
        reliveDelayDelta = 0f;
        energy = 0f;
        // Defaults applied to every new or reset snake: 9 segments, growth off at rate 0.1, at
        // most 50 long, no revenge target and no team.
        segments = 9;
        canGrow = false;
        growRate = 0.1f;
        maxLength = 50;
        canHide = false;
        SmallBoss = false;
        MiddleBoss = false;
        LargeBoss = false;
        canRevenge = false;
        revengeSnakeHead = null;
        reliveLength = -1;
        teamID = -1;
        deadItem = OBJECTTYPE.NONE;
    }
}

public class PowerUpAbility
{
	public bool highSpeedAllowed = true;
	public float highSpeedDelay = 1f;
	public float highSpeedDuration = 5f;

	public int magnetAttractArea = 100;
	public float magnetAttractDelay = 1f;
	public float magnetAttractDuration = 5f;

	public bool headJustScaled = true;
	public float headScaleDelay = 1f;
	public float headScaleDuration = 5f;
	public float headScaleSize = 1.6f;

	public float invincibleDelay = 1f;
	public float invincibleDuration = 5f;

	// Which power-ups the snake may pick up; a level line names only the ones it forbids.
	public bool canChangeSkin = true;
	public bool canGrowUp = true;
	public bool canSpeedUp = true;
	public bool canMouthUp = true;
	public bool canCoin = true;
	public bool canKey = true;
	public bool canChest = true;
	public bool canDiamond = true;
	public bool canColorDiamond = true;
	public bool canAddTime = true;
	public bool canSpreadCandy = true;
	public bool canLargeCandy = true;
	public bool canMediumCandy = true;
	public bool canFireFly = true;
	public bool canLittleFireFly = true;
	public bool canChangeLightRate = true;
	public bool canNewSnake = true;
	public bool canSpeedDown = true;
	public bool canStrongMagnet = true;

    /// <summary>
    /// Reset runs after the field initializers, so a new instance actually starts with
    /// highSpeedAllowed false even though its initializer reads true.
    /// </summary>
    public PowerUpAbility() {
        Reset();
    }

	public void Reset ()
	{
		highSpeedAllowed = false;
		highSpeedDelay = 1f;
		highSpeedDuration = 5f;

		magnetAttractArea = 100;
		magnetAttractDelay = 1f;
		magnetAttractDuration = 5f;

		headJustScaled = true;
		headScaleDelay = 1f;
		headScaleDuration = 5f;
		headScaleSize = 1.6f;

		invincibleDelay = 1f;
		invincibleDuration = 5f;

		// Every pickup permission is turned back on, so only the forbidden ones need to be set
		// false afterwards.
		canChangeSkin = true;
		canGrowUp = true;
		canSpeedUp = true;
		canMouthUp = true;
		canCoin = true;
		canKey = true;
		canChest = true;
		canDiamond = true;
		canColorDiamond = true;
		canAddTime = true;
		canSpreadCandy = true;
		canLargeCandy = true;
		canMediumCandy = true;
		canFireFly = true;
		canLittleFireFly = true;
		canChangeLightRate = true;
		canNewSnake = true;
		canSpeedDown = true;
		canStrongMagnet = true;
	}

	/// <summary>
	/// Copies each field one by one, so the two instances stay independent afterward; _pua must not
	/// be null.
	/// </summary>
	public void EqualTo (PowerUpAbility _pua)
	{
		this.highSpeedAllowed = _pua.highSpeedAllowed;
		this.highSpeedDelay = _pua.highSpeedDelay;
		this.highSpeedDuration = _pua.highSpeedDuration;

		this.magnetAttractArea = _pua.magnetAttractArea;
		this.magnetAttractDelay = _pua.magnetAttractDelay;
		this.magnetAttractDuration = _pua.magnetAttractDuration;

		this.headJustScaled = _pua.headJustScaled;
		this.headScaleDelay = _pua.headScaleDelay;
		this.headScaleDuration = _pua.headScaleDuration;
		this.headScaleSize = _pua.headScaleSize;

		this.invincibleDelay = _pua.invincibleDelay;
		this.invincibleDuration = _pua.invincibleDuration;

		this.canChangeSkin = _pua.canChangeSkin;
		this.canGrowUp = _pua.canGrowUp;
		this.canSpeedUp = _pua.canSpeedUp;
		this.canMouthUp = _pua.canMouthUp;
		this.canCoin = _pua.canCoin;
		this.canKey = _pua.canKey;
		this.canChest = _pua.canChest;
		this.canDiamond = _pua.canDiamond;
		this.canColorDiamond = _pua.canColorDiamond;
		this.canAddTime = _pua.canAddTime;
		this.canSpreadCandy = _pua.canSpreadCandy;
		this.canLargeCandy = _pua.canLargeCandy;
		this.canMediumCandy = _pua.canMediumCandy;
		this.canFireFly = _pua.canFireFly;
		this.canLittleFireFly = _pua.canLittleFireFly;
		this.canChangeLightRate = _pua.canChangeLightRate;
		this.canNewSnake = _pua.canNewSnake;
		this.canSpeedDown = _pua.canSpeedDown;
		this.canStrongMagnet = _pua.canStrongMagnet;
	}
}

public class HatchCandyAbility
{
    public bool isHatchCandy = false;
    public float hatchCandyDelay = 1.0f;
    public float hatchCandyDuration = 8.0f;
    public int hatchCandyType = 2;

    public HatchCandyAbility() {
        Reset();
    }

    /// <summary>
    /// Same defaults as the field initializers: hatching off, delay 1 s, duration 8 s, type 2.
    /// </summary>
    public void Reset() {
        isHatchCandy = false;
        hatchCandyDelay = 1.0f;
        hatchCandyDuration = 8.0f;
        hatchCandyType = 2;
    }

    /// <summary>
    /// Copies all four fields from _hca, which must not be null; the instances stay separate
    /// objects.
    /// </summary>
    public void EqualTo(HatchCandyAbility _hca) {
        this.isHatchCandy = _hca.isHatchCandy;
        this.hatchCandyDelay = _hca.hatchCandyDelay;
        this.hatchCandyDuration = _hca.hatchCandyDuration;
        this.hatchCandyType = _hca.hatchCandyType;
    }
}
