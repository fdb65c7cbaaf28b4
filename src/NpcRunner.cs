/*
 * Drives a runner rightward at a speed that grows by a factor each time it passes a distance
 * threshold, capped at 25, and fires its run trigger every frame. Start saves the starting speed
 * and threshold so that ResetCall, called by the restart coroutine, can return both.
 */
using System;
using UnityEngine;

[Serializable]
public class NpcRunner : MonoBehaviour
{
    public NpcRunner()
    {
        Ground = true;
        run = Animator.StringToHash("run1");
        speed = 10;
        speedMulti = 1.1f;
    }

    public virtual void Start()
    {
        speedStor = speed;
        distSpeedCountStor = distSpeedCount;
    }

    public virtual void OnCollisionStay2D()
    {
        Ground = true;
    }

    public virtual void Update()
    {
        // With speed 10 and a multiplier of 1.1, ten threshold crossings give about 25.9. The next
        // crossing clamps it to exactly 25, where neither branch runs again.
        if (speed < 25 && transform.position.x > distSpeedCount)
        {
            distSpeedCount += distSpeed;
            speed *= speedMulti;
        }
        else if (speed > 25)
            if (transform.position.x > distSpeedCount) speed = 25;
        Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
        velocity.x = speed;
        GetComponent<Rigidbody2D>().velocity = velocity;
        anim.SetTrigger(run);
        if (Input.GetKey(Jump1)) Ground = false;
    }

    public virtual void ResetCall()
    {
        speed = speedStor;
        distSpeedCount = distSpeedCountStor;
    }

    public KeyCode Jump1;

    public bool Ground;

    public Animator anim;

    public int run;

    public float speed;

    public float speedMulti;

    public float distSpeed;

    private float distSpeedCount;

    private float speedStor;

    private float distSpeedCountStor;
}
