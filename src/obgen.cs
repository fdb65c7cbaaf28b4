/*
 * Spawns obstacle copies whenever it lags behind generatePoint, stepping forward by a random gap
 * plus the collider width. The int overload of Random.Range yields 10 to 54. A gap is drawn every
 * frame but used only on a frame that spawns.
 */
using System;
using UnityEngine;

[Serializable]
public class obgen : MonoBehaviour
{
    public virtual void Start()
    {
        platformWidth = Plat.GetComponent<BoxCollider2D>().size.x;
    }

    public virtual void Update()
    {
        distancebet = UnityEngine.Random.Range(10, 55);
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
