/*
 * Declares two public parameterless methods whose bodies are empty, so calling either changes
 * nothing.
 */
using UnityEngine;
public class AnimationEvent : MonoBehaviour
{
    public void ActiveTeamModeButton()
    {
    }
    public void ActiveMiniGameButton()
    {
    }
    
}
