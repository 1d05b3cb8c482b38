/*
 * Stores the state machine passed to its constructor in fsmSys.
 */
using UnityEngine;

public class DecisionSystem : MonoBehaviour
{
    FSMSystem fsmSys;

    public DecisionSystem(FSMSystem _fsmSys)
    {
        fsmSys = _fsmSys;
    }
}
