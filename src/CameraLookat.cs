/*
 * Keeps the camera centred on the player in x and y every frame, keeping its own z. While a shake
 * is set and a level is being played and not paused, it moves the main camera to random offsets
 * around that followed position. When the shake time runs out, the camera goes back to the
 * followed position.
 */
using UnityEngine;

public class CameraLookat : MonoBehaviour {

    public Transform player;
    public float dampTime = 0.15f;
    Vector3 velocity = Vector3.zero;

    bool enableShake;
    public float shakeDuration;
    /// <summary>
    /// Radius of the random offset: each shaking frame moves the camera up to 4 units in x and y,
    /// since the z of the sphere sample is zeroed.
    /// </summary>
    float shakeAmount = 4.0f;
    public float decreaseFactor = 1f;
    Vector3 originalPos = Vector3.zero;

    /// <summary>
    /// Following in LateUpdate keeps the player's own Update moves in this frame; z is kept so the
    /// camera stays in front. The shake comes after following, around the followed position.
    /// </summary>
    private void LateUpdate()
    {
        if (player != null)
        {
            transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
            // Recorded after following, so the shake is centred on this frame's follow position
            // and the camera comes back there when the shake ends.
            originalPos = transform.localPosition;
        }
        ProcessCameraShake();
    }

    public void ProcessCameraShake()
    {
        // Outside the play state, or while paused, the shake time does not count down, so a shake
        // picks up where it left off once play resumes.
        if (StateManager.Instance.GetGameStateSystem().CurrentStateType != GAMESTATETYPE.GameStatePlayLevel)
        { 
            return;
        }

        if (LevelManager.Instance.isPaused)
        { 
            return;
        }

        if (enableShake)
        {
            if (shakeDuration > 0)
            {
                Vector3 dz = UnityEngine.Random.insideUnitSphere * shakeAmount;
                dz.z = 0;
                Camera.main.transform.localPosition = originalPos + dz;
                // With decreaseFactor 1, a shake of 0.5 seconds lasts about 0.5 seconds of frame
                // time; a factor of 2 halves that.
                shakeDuration -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                // Clamped to zero and the camera put back on originalPos, so the last random
                // offset is not left in place.
                shakeDuration = 0.0f;
                Camera.main.transform.localPosition = originalPos;
                enableShake = false;
            }
        }
    }

    public void SetCameraShake(float _second)
    {
        originalPos = this.transform.localPosition;
        // Calling again during a shake restarts the countdown with the new length instead of
        // adding to it.
        shakeDuration = _second;
        enableShake = true;
    }

}
