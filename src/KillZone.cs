/*
 * Switches its own object off when it collides with an object tagged "kill"; Update sets it active
 * while it runs.
 */
using System;
using UnityEngine;

[Serializable]
public class KillZone : MonoBehaviour
{
    public virtual void Update()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "kill") gameObject.SetActive(false);
    }
}
