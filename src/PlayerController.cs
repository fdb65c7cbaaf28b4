/*
 * Sets the player's horizontal velocity from held keys and picks an animation trigger, leaving
 * vertical velocity to physics. Right keys win over left keys when both are held; with neither
 * held, the player stops on x. Holding the jump key only fires the jump trigger and clears Ground,
 * because no upward force is applied here. Ground turns true again on any frame the body stays in
 * contact with something.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerController : MonoBehaviour
{
    public PlayerController()
    {
        Ground = true;
        run = Animator.StringToHash("run");
        idle = Animator.StringToHash("idle");
        jumping = Animator.StringToHash("jump");
        speed = 10;
    }

    public virtual void OnCollisionStay2D()
    {
        Ground = true;
    }

    public virtual void Update()
    {
        if (Input.GetKey(MoveRightKey) || Input.GetKey(MoveRightAltKey))
        {
            Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
            velocity.x = speed;
            GetComponent<Rigidbody2D>().velocity = velocity;
            if (Input.GetKey(Jump1))
            {
                anim.SetTrigger(jumping);
                Ground = false;
            }
            else
            {
                // Run is triggered only while grounded, so a jump animation is not cut off
                // mid-air.
                if (Ground) anim.SetTrigger(run);
            }
        }
        else
        {
            if (Input.GetKey(MoveLeftKey) || Input.GetKey(MoveLeftAltKey))
            {
                Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
                velocity.x = -speed;
                GetComponent<Rigidbody2D>().velocity = velocity;
                if (Input.GetKey(Jump1))
                {
                    anim.SetTrigger(jumping);
                    Ground = false;
                }
                else
                {
                    if (Ground) anim.SetTrigger(run);
                }
            }
            else
            {
                Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
                velocity.x = 0;
                GetComponent<Rigidbody2D>().velocity = velocity;
                if (Input.GetKey(Jump1))
                {
                    anim.SetTrigger(jumping);
                    Ground = false;
                }
                else anim.SetTrigger(idle);
            }
        }
    }

    public KeyCode MoveRightKey;

    public KeyCode MoveLeftKey;

    public KeyCode MoveRightAltKey;

    public KeyCode MoveLeftAltKey;

    public KeyCode Jump1;

    public bool Ground;

    public Animator anim;

    public int run;

    public int idle;

    public int jumping;

    public float speed;
}
