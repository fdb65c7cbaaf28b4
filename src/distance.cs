/*
 * Shows the x gap from the enemy to the player, counting 6 units as one displayed metre: a 30-unit
 * lead displays 5m.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class distance : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Distance = (player.position.x - enemy.position.x) / 6;
        distances.text = Mathf.Round(Distance) + "m";
    }
    public Transform player;

    public Transform enemy;

    public float Distance;

    public Text distances;
}
