/*
 * Turns its own object off when it hits an object tagged "jump", and back on for any other
 * collision or in Update.
 */
using System;
using UnityEngine;

[Serializable]
public class jumppass : MonoBehaviour
{
    public virtual void Update()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "jump") gameObject.SetActive(false); else
            gameObject.SetActive(true);
    }
}
