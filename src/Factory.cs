/*
 * Caches the game state machine from StateManager when the component starts.
 */
using UnityEngine;

public class Factory : MonoBehaviour
{
    private FSMGameStateSystem gameFSMSys;

    // Use this for initialization
    void Start()
    {
        gameFSMSys = StateManager.Instance.GetGameStateSystem();
    }

}
