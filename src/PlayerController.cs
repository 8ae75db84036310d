/*
 * Moves and animates the hero from keyboard axes plus an on-screen joystick. Start restores a
 * saved position and reads the joystick mode. Update turns the combined input into velocity, and
 * an attack freezes movement for attackTime seconds. The animator receives direction, movement and
 * last-direction values every frame.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	#region "Attributes"

	public float moveSpeed;

	private bool isMoving;

	public Vector2 lastPosition;

	private Vector2 moveInput;

	private Animator animator;

	private Rigidbody2D rigidbody;

	private static PlayerController instance;

	private bool attacking;

	public float attackTime;

	private float attackTimeCounter;

	protected VariableJoystick joystick;

	protected JoystickButton joystickButton;

	protected bool attack;

	public string startPoint;

	public AudioClip sound;
	#endregion

	#region "Functions"

	/// <summary>
	/// Only one hero lives at a time: the first is kept and marked to survive scene loads, and a
	/// later one is destroyed while the first still lives.
	/// </summary>
	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void Start()
	{
		var savedPosition = PlayerProgress.GetPlayerPosition();
		// A saved position exactly at the origin is treated as no save, so the scene's own
		// placement stays.
		if (savedPosition != Vector3.zero)
		{
			gameObject.transform.position = savedPosition;
		}

		this.animator = GetComponent<Animator>();

		this.rigidbody = GetComponent<Rigidbody2D>();

		this.joystick = FindObjectOfType<VariableJoystick>();
		// The joystick mode comes from the stored preference, and is 0 when none has been saved.
		this.joystick.SetMode((JoystickType)PlayerProgress.GetInt("PrefJoystickType"));
		this.joystickButton = FindObjectOfType<JoystickButton>();

		// Default last direction before any input; it is overwritten by the first nonzero move.
		this.lastPosition = new Vector2(0f, -1f);
	}

	private void Update()
	{
		var horizontallyJoystick = 0f;
		var verticallyJoystick = 0f;
		var pressed = false;

		if (this.joystick != null)
		{
			horizontallyJoystick = this.joystick.Horizontal;
			verticallyJoystick = this.joystick.Vertical;
			pressed = this.joystickButton.Pressed;
		}

		// Keyboard and joystick are summed before normalizing, so pushing right on both still
		// moves at moveSpeed. The raw sum, up to 2 on each axis, is what the animator receives.
		var horizontally = Input.GetAxisRaw("Horizontal") + horizontallyJoystick;
		var vertically = Input.GetAxisRaw("Vertical") + verticallyJoystick;

		this.isMoving = false;

		if (!this.attacking)
		{

			this.moveInput = new Vector2(horizontally, vertically).normalized;

			if (this.moveInput != Vector2.zero)
			{
				this.rigidbody.velocity = new Vector2(this.moveInput.x * this.moveSpeed,
					this.moveInput.y * this.moveSpeed);

				this.isMoving = true;

				this.lastPosition.x = this.moveInput.x;
				this.lastPosition.y = this.moveInput.y;
			}
			else
			{
				this.rigidbody.velocity = Vector2.zero;
			}


			// These two checks make attack equal to pressed, so holding the button starts a new
			// attack each time the previous one ends.
			if (this.attack == false && pressed == true)
			{
				this.attack = true;
			}

			if (this.attack == true && pressed == false)
			{
				this.attack = false;
			}


			if (Input.GetKeyDown(KeyCode.Space) || this.attack == true)
			{
				// Play sound
				SoundManager.instance.RandomizeSfx(this.sound);

				this.attackTimeCounter = this.attackTime;

				this.attacking = true;

				this.rigidbody.velocity = Vector2.zero;

				this.animator.SetBool("Attack", true);
			}
		}

		// The counter is set and first decremented in the same frame; for example, an attackTime
		// of 0.3 at 0.02 s per frame keeps attacking true for about 15 frames.
		if (this.attackTimeCounter > 0)
		{
			this.attackTimeCounter -= Time.deltaTime;
		}
		else
		{
			this.attacking = false;
			this.animator.SetBool("Attack", false);
		}

		this.animator.SetFloat("MoveY", vertically);
		this.animator.SetFloat("MoveX", horizontally);
		this.animator.SetBool("IsMoving", this.isMoving);
		this.animator.SetFloat("LastPositionX", this.lastPosition.x);
		this.animator.SetFloat("LastPositionY", this.lastPosition.y);
	}
    #endregion
}
