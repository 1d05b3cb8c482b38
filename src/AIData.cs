/*
 * Holds one AI behaviour profile as public tuning values (view, avoidance and fear radii, give-up
 * and recharge times, body-size ratios for attacking or taking revenge, a point and radius to stay
 * around) and can put all of them back to fixed defaults.
 */
using UnityEngine;

public class AIData
{
	public bool highSpeed = false;
	public int id = -1;
	public string state = string.Empty;
	public float aiTick = 0.3f;
	public float competeView = 100f;
	public float avoidanceRadius = 150f;
	public float powerupView = 300f;
	public float escapeEnclose = 135f;
	public float revengeBodyRatio = 3.5f;
	public float revengeGiveUp = 10f;
	public float revengeRecharge = 15f;
	public float approachDistance = 120f;
	public float attackBodyRatio = 1.3f;
	public float powerupGiveUp = 5f;
	public float fearRadius = 100f;
	public float fearRadiusDelta = 2f;
	public float fearEnclose = 360f;
	public float attackGiveUp = 15f;
	public float attackRecharge = 20f;
	public float attackSafeDistance = 20f;
	public bool attackOnlyPlayer = true;
	public Vector3 aroundPoint = new Vector3 (-10000f, -10000f, -10000f);
	public float aroundRadius = 350f;

	public AIData ()
	{
		Reset ();
	}

	/// <summary>
	/// Writes exactly the values the field initializers use, so a used instance can be made to
	/// match a fresh one; the constructor runs it too, so both paths give the same starting state.
	/// </summary>
	public void Reset ()
	{
		id = -1;
		state = string.Empty;
		aiTick = 0.3f;
		highSpeed = false;
		competeView = 100f;
		avoidanceRadius = 150f;
		powerupView = 300f;
		escapeEnclose = 135f;
		revengeBodyRatio = 3.5f;
		revengeGiveUp = 10f;
		revengeRecharge = 15f;
		approachDistance = 120f;
		attackBodyRatio = 1.3f;
		powerupGiveUp = 5f;
		fearRadius = 100f;
		fearRadiusDelta = 2f;
		fearEnclose = 360f;
		attackGiveUp = 15f;
		attackRecharge = 20f;
		attackSafeDistance = 20f;
		attackOnlyPlayer = true;
		aroundPoint = new Vector3 (-10000f, -10000f, -10000f);
		aroundRadius = 350f;
	}
}
