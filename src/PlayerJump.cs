/*
 * Performs one jump per request: Jumping sets a flag, and the next Update applies upward velocity
 * only if the player is grounded. The jump also pauses the score until a landing on "ground"
 * resumes it. Landing on an object tagged "obstacle" restores Ground and the run animation but
 * leaves the score stopped.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerJump : MonoBehaviour
{
    public PlayerJump()
    {
        Ground = true;
        jHeight = 5;
        JumpHash = Animator.StringToHash("jump");
        run = Animator.StringToHash("run");
        idle = Animator.StringToHash("idle");
    }

    public virtual void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "ground")
        {
            Scores.Increasing = true;
            Ground = true;
            anim.SetTrigger(run);
        }
        if (other.gameObject.tag == "obstacle")
        {
            Ground = true;
            anim.SetTrigger(run);
        }
    }

    public virtual void Update()
    {
        if (wjump && Ground)
        {
            Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
            velocity.y = jHeight;
            GetComponent<Rigidbody2D>().velocity = velocity;
            Scores.Increasing = false;
            Ground = false;
            wjump = false;
        }
        else
        {
            // A request made in the air is dropped here rather than queued, so it never fires on
            // landing.
            if (Ground == false)
            {
                anim.SetTrigger(JumpHash);
                wjump = false;
            }
        }
    }

    public virtual void Jumping()
    {
        wjump = true;
    }

    public KeyCode Jump;

    public Score Scores;

    public bool Ground;

    public float jHeight;

    public bool wjump;

    public Animator anim;

    public int JumpHash;

    public int run;

    public int idle;
}
