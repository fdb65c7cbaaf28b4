/*
 * Destroys its object once its x position falls behind the scene object named "DestructorPoint",
 * which is found once at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class PlatformDestroyer : MonoBehaviour
{
    public virtual void Start()
    {
        platDestroy = GameObject.Find("DestructorPoint");
    }

    public virtual void Update()
    {
        if (transform.position.x < platDestroy.transform.position.x) Destroy(gameObject);
    }

    public GameObject platDestroy;
}
