using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices.ComTypes;

#if UNITY_EDITOR
using UnityEditor;
[InitializeOnLoad]
#endif

public class EnemyBlockController : MonoBehaviour
{
    private Animator animator;
    private Rigidbody2D rigibody;
    public Transform target;
    private Vector3 direction;
    private bool isFollowing = false;
    private bool isSleeping = false;
    private bool followDone = false;

    private void Start()
    {
        rigibody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (target.tag == "Done" && !followDone)
        {
            isFollowing = true;
        }

        if (isFollowing)
        {
            direction = target.transform.position - transform.position;
            rigibody.velocity = direction;
        }
        else
        {
            rigibody.velocity = Vector3.zero;
        }

        animator.SetFloat("MoveX", direction.x);
        animator.SetFloat("MoveY", direction.y);
        animator.SetBool("IsFollowing", isFollowing);
        animator.SetBool("IsSleeping", isSleeping);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Done")
        {
            followDone = true;
            isFollowing = false;
            isSleeping = true;
        }
    }
}
