using UnityEngine;
using DG.Tweening;

/// <summary>
/// The player ball; a bounce only counts when its colour matches the polygon side it touches.
/// </summary>
public class Ball : MonoBehaviour {

	private Rigidbody2D rigidbody2d;

	private SpriteRenderer spriteRender;

	public int bounceCount;
	public ParticleSystem ps;
	private Vector3 savedVelocity;
	private float savedAngularVelocity;

	private int colorIndex;



	private static Ball shareInstance;
	public static Ball ShareInstance{
		get {
			return shareInstance;
		}
	}

	// Use this for initialization
	void Awake () {
		shareInstance = this;
		rigidbody2d = GetComponent<Rigidbody2D> ();
		spriteRender = GetComponent<SpriteRenderer> ();
		// Starts kinematic so it hangs still until Restart switches physics on.
		rigidbody2d.isKinematic = true;
	}

	// Use this for initialization
	void Start () {
		// Subscribed in Start, not Awake, because LevelGameLogicBase.Instance is only assigned in
		// that object's Awake.
		LevelGameLogicBase.Instance.OnGamePause += Pause;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Exact Color equality, so ball and side colours must come from the same palette entries.
		if (spriteRender.color == Polygon.Instance.CurrentColor ()){
			// Velocity is cleared before the impulse so every bounce reaches the same height
			// whatever the fall speed.
			rigidbody2d.velocity = Vector2.zero;
			rigidbody2d.AddForce(new Vector2(0,15), ForceMode2D.Impulse);
			spriteRender.DOBlendableColor (RandomColor (), .2f);
			// Pre-increment: the first bounce reports 1.
			LevelGameLogicBase.Instance.OnGameBallBounce (++bounceCount);
		} else {
			Polygon.Instance.Disappear();
			ps.transform.position = transform.position;
			ps.Play();
			LevelGameLogicBase.Instance.Die ();
			gameObject.SetActive(false);
		}
	}

	Color RandomColor() {
		// During guide step 2 the next colour is forced to index 0.
		if (Polygon.Instance.GuidStep () == 2) {
			colorIndex = 0;
		} else {
			colorIndex = Polygon.Instance.RandomIndex ();
		}
		return Polygon.Instance.ColorByIndex (colorIndex);
	}

	public void Restart() {
		// z of -0.2 keeps the ball drawn in front of the polygon.
		transform.position = new Vector3 (0f, .83f, -0.2f);
		bounceCount = 0;
		rigidbody2d.velocity = Vector2.zero;
		rigidbody2d.isKinematic = false;
		colorIndex = Polygon.Instance.InitIndex();
		spriteRender.color = Polygon.Instance.ColorByIndex (colorIndex);
		spriteRender.enabled = true;
		gameObject.SetActive (true);
	}

	public void Pause() {
		// A second pause finds the body kinematic and stopped, and keeps the first one's velocities.
		if (!rigidbody2d.isKinematic) {
			savedVelocity = rigidbody2d.velocity;
			savedAngularVelocity = rigidbody2d.angularVelocity;
		}
		// A kinematic body still moves at its velocity, so both are cleared to freeze it; Resume
		// puts back the saved velocities.
		rigidbody2d.velocity = Vector2.zero;
		rigidbody2d.angularVelocity = 0;
		rigidbody2d.isKinematic = true;
		spriteRender.enabled = false;
	}

	public void Resume() {
		rigidbody2d.velocity = savedVelocity;
		rigidbody2d.angularVelocity = savedAngularVelocity;
		rigidbody2d.isKinematic = false;
		spriteRender.enabled = true;
	}

	public void Stop() {
		rigidbody2d.velocity = Vector2.zero;
		rigidbody2d.isKinematic = true;
	}
}
