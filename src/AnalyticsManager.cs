/*
 * Persistent singleton holding analytics settings. Start copies the inspector defaults into the
 * public properties, then builds the end-session timer from the session delay, which defaults to
 * 600 seconds.
 */
using UnityEngine;

public class AnalyticsManager : UnitySingletonPersistent<AnalyticsManager>
{
	public bool selfAnalytics { set; get; }
	public float sessionDelay { set; get; }

	#region internal variables
	private TimedTask2 startGameTimer = new TimedTask2(true, 7.0f);
	private TimedTask2 endSessionTimer;
	
	public bool defaultSelfAnalytics = false;
	private float defaultSessionDelay = 600f;
	#endregion

	#region MonoBehaviour functions
	void Start ()
	{
		selfAnalytics = defaultSelfAnalytics;
		sessionDelay = defaultSessionDelay;
		// The float is passed by value, so changing sessionDelay after Start does not alter this
		// timer.
		endSessionTimer = new TimedTask2(true, sessionDelay);
	}
	#endregion
}
