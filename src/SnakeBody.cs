using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Represents one body segment of a snake. When the snake dies, PrepareToDead detaches the segment
/// from its head, switches it to the additive material, moves its ExtendGameObject into the
/// Animating group and starts deadDelayTimer. Update then runs DeadAnimation each frame, fading the
/// segment out while growing it, and when the timer ends Dead restores alpha, scale and material
/// and pushes the object back to the pool.
/// </summary>
public class SnakeBody : MonoBehaviour
{
	public float colliderRadius = 0f;

	public float followDistance = 30f;

	public SnakeHead head = null;
	public bool isTail = false;
	public int snakeID = -1;
	public int teamID = -1;
	public Rigidbody2D rigidBody = null;
	public SpriteRenderer sr = null;
	public float bodyFadeStep = 0.01f;
	public ExtendGameObject ego = null;
	public string skinID = string.Empty;

	public float bombSpeed = 0f;
	public Vector3 bombDest = Vector3.zero;

	public LinkedListNode<Vector3> pathNode = null;

	private Color color = Color.white;

	public TimedTask2 deadDelayTimer = new TimedTask2 (false, 0.5f);
	float scaleRate = 0.03f;

	public SnakeBody ()
	{
	}

    public void Reset() {
        SetAlpha(1.0f);
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // Undoes the additive material set by PrepareToDead: background 2 gets the light material,
        // any other background the default one.
        if (LevelManager.Instance.sceneData.BackgroundID == 2) {
            sr.material = ConfigManager.Instance.lightMaterial;
        } else {
            sr.material = ConfigManager.Instance.defaultMaterial;
        }
    }

	// Use this for initialization
	void Start()
	{
		rigidBody = GetComponent<Rigidbody2D> ();
	}

	// Update is called once per frame
	void Update()
	{
		if (this.deadDelayTimer.GetActive ()) {
			this.DeadAnimation ();
		}
	}

	public void DeadAnimation ()
	{
		float ratio = this.deadDelayTimer.GetTime () / this.deadDelayTimer.GetDuration ();
		// Alpha falls from 1 to 0 across the timer, e.g. ratio 0.4 gives 0.6, while scale grows by
		// scaleRate each frame, about 1.9 after 30 frames from 1.
		float alpha = (1.0f - ratio) * 1.0f;
		this.SetAlpha (alpha); 

		this.transform.localScale = new Vector3 (this.transform.localScale.x + this.scaleRate
			, this.transform.localScale.y + this.scaleRate, 1f);

		deadDelayTimer.AddTime ();
		if (deadDelayTimer.IsTimeUp ()) {
			deadDelayTimer.Reset ();
			deadDelayTimer.SetActive (false);
			this.Dead ();
		}
	}

	public void SetAlpha (float _alpha)
	{
		if (_alpha < 0f || _alpha > 1f) {
			return;
		}

		if (this.sr == null) {
			this.sr = GetComponent<SpriteRenderer> ();
		}
		color.r = this.sr.color.r;
		color.g = this.sr.color.g;
		color.b = this.sr.color.b;
		color.a = _alpha;
		this.sr.color = color;
	}

	public void PrepareToDead ()
	{
		this.deadDelayTimer.SetActive (true);
		this.head = null;
		this.sr.material = ConfigManager.Instance.additiveMaterial;
        if (this.ego == null) {
			this.ego = GetComponent<ExtendGameObject> ();
		}
		this.ego.groupName = GROUPNAME.Animating;
	}

	public void Dead ()
	{
        Reset();

		ObjectManager.Instance.PushObjectToPool (gameObject);
	}
}
