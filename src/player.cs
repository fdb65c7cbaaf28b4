/*
 * Moves the player right at a speed that grows by speedMulti each time it passes a distance
 * threshold, clamping to 25.5 once past 25. Hitting a "kill" object resets the speed ramp and
 * starts GameManage's restart. Touching "ground" resumes scoring and touching "obstacle" stops it.
 */
using System;
using UnityEngine;

[Serializable]
public class player : MonoBehaviour
{
    public player()
    {
        Ground = true;
        speed = 10;
        speedMulti = 1.1f;
    }

    public virtual void Start()
    {
        speedStor = speed;
        distSpeedCountStor = distSpeedCount;
    }

    public virtual void Update()
    {
        if (speed < 25 && transform.position.x > distSpeedCount)
        {
            distSpeedCount += distSpeed;
            // From 10 at 1.1, ten crossings reach about 25.9, and the next crossing clamps the
            // speed to 25.5. Because the threshold stops advancing, 25.5 is reassigned every frame
            // after that.
            speed *= speedMulti;
        }
        else if (speed > 25)
            if (transform.position.x > distSpeedCount) speed = 25.5f;
        Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
        velocity.x = speed;
        GetComponent<Rigidbody2D>().velocity = velocity;
    }

    public virtual void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "kill")
        {
            speed = speedStor;
            distSpeedCount = distSpeedCountStor;
            Script.RestartGame();
        }
        else
        {
            if (other.gameObject.tag == "ground")
            {
                Scores.Increasing = true;
                Ground = true;
            }
            else
            {
                if (other.gameObject.tag == "obstacle") Scores.Increasing = false;
            }
        }
    }

    public KeyCode Jump1;

    public bool Ground;

    public float speed;

    public float speedMulti;

    public float distSpeed;

    private float distSpeedCount;

    private float speedStor;

    private float distSpeedCountStor;

    public GameManage Script;

    public Score Scores;
}
