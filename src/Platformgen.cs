/*
 * Spawns copies of a platform prefab ahead of play. Whenever this generator lags behind
 * generatePoint on x, it steps forward by the gap plus the prefab's collider width and
 * instantiates a copy there.
 */
using System;
using UnityEngine;

[Serializable]
public class Platformgen : MonoBehaviour
{
    public virtual void Start()
    {
        platformWidth = Plat.GetComponent<BoxCollider2D>().size.x;
    }

    public virtual void Update()
    {
        if (transform.position.x < generatePoint.position.x)
        {
            transform.position = new Vector3(transform.position.x + distancebet + platformWidth, transform.position.y,
                transform.position.z);
            Instantiate(Plat, transform.position, transform.rotation);
        }
    }

    public GameObject Plat;

    public Transform generatePoint;

    public float distancebet;

    private float platformWidth;
}
