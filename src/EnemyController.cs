/*
 * Drives an enemy that alternates between standing still and moving for randomized spans, heading
 * toward the player when within 3 units at the start of a move and in a random direction
 * otherwise. A follow target tagged "InProgress" overrides this wandering and steers the body
 * straight at it until a trigger tagged "Done" is entered, after which following stops for good.
 * Setting takeDamage from outside cancels the current move and holds the enemy still for 3
 * seconds. Each frame ends by pushing direction, motion and optional mood values to the Animator.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public float speed;
    private bool isMoving;
    public float timeBetweenMove;
    private float timeBetweenMoveCounter;
    public float timeToMove;
    private float timeToMoveCounter;
    private Vector3 direction;
    private Vector2 lastPosition;
    private Animator animator;
    private Rigidbody2D rigibody;
    private PlayerController player;
    public Transform followObject;
    private float distancePlayer;
    private bool isHappyExists;
    private bool isHappy;
    public bool takeDamage;
    private bool followDone;
    private bool isFollowing;

    void Start()
    {
      rigibody = GetComponent<Rigidbody2D>();
      animator = GetComponent<Animator>();
      player = FindObjectOfType<PlayerController>();

      // Each phase length is drawn within 25% either side of its base; for example, a
      // timeBetweenMove of 2 gives a pause between 1.5 and 2.5 seconds.
      timeBetweenMoveCounter = Random.Range(timeBetweenMove * 0.75f, timeBetweenMove * 1.25f);
      timeToMoveCounter = Random.Range(timeToMove * 0.75f, timeToMove * 1.25f);
      isHappyExists = Utilities.HasParameter(animator, "IsHappy");
    }

    void Update()
    {
      // The flag is consumed once: it is reset here, and the pause is set to 3 seconds whatever
      // timeBetweenMove is.
      if(takeDamage)
      {
        isMoving = false;
        timeBetweenMoveCounter = 3;
        takeDamage = false;
      }

      if(followObject != null && followObject.tag == "InProgress" && !followDone)
      {
        isFollowing = true;
        // The raw offset is used as velocity without normalizing, so the enemy moves faster the
        // farther it is from the target and slows as it closes in.
        direction = followObject.transform.position - transform.position;
        rigibody.velocity = direction;
      }
      // Only the Done trigger clears isFollowing, so once following starts, the wander cycle stays
      // skipped even if the target later loses its tag.
      if(!isFollowing)
      {
        if(isMoving)
        {
          timeToMoveCounter -= Time.deltaTime;
          rigibody.velocity = direction;
          // Keeps the last moving direction so the animator can face that way while idle;
          // assigning to a Vector2 drops z.
          lastPosition = direction;

          if(timeToMoveCounter < 0f)
          {
            isMoving = false;
            // Mood is re-rolled on a coin flip at the end of each move.
            if(isHappyExists)
              isHappy = Random.Range(0, 2) == 0;
            timeBetweenMoveCounter = Random.Range(timeBetweenMove * 0.75f, timeBetweenMove * 1.25f);
          }
        }
        else
        {
          timeBetweenMoveCounter -= Time.deltaTime;

          rigibody.velocity = Vector3.zero;

            if(timeBetweenMoveCounter < 0f)
            {
              isMoving = true;
              timeToMoveCounter = Random.Range(timeToMove * 0.75f, timeToMove * 1.25f);

              // Distance is checked only when a move starts, so the chosen direction holds for the
              // whole move even if the player walks away.
              distancePlayer = Vector2.Distance(transform.position, player.transform.position);
              if(distancePlayer < 3)
              {
                // This offset is not scaled by speed, so a player 2 units away gives a speed of 2.
                direction = player.transform.position - transform.position;
              }
              else
              {
                // Each axis is drawn from -speed to speed, so with a speed of 1 a diagonal can
                // reach about 1.41.
                direction = new Vector3(Random.Range(-1f, 1f) * speed, Random.Range(-1f, 1f) * speed, 0f);
              }
            }
        }
      }

      animator.SetFloat("MoveX", direction.x);
      animator.SetFloat("MoveY", direction.y);
      animator.SetBool("IsMoving", isMoving);
      animator.SetFloat("LastPositionX", lastPosition.x);
      animator.SetFloat("LastPositionY", lastPosition.y);
      if(followObject != null)
      {
        animator.SetBool("IsFollowing", isFollowing);
      }
      if(isHappyExists)
      {
        animator.SetBool("IsHappy", isHappy);
      }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
      if(other.gameObject.tag == "Done")
      {
        followDone = true;
        isFollowing = false;
      }
    }
}
