/*
 * Keeps the start positions of the player and the platform generator. On restart it hides the
 * player for five seconds, moves both back, then shows the player again. Start must run before
 * RestartGame so the saved positions are set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour
{
    public Transform platformGen;

    private Vector3 platStart;

    public CharacterController player;

    private Vector3 playerStart;

    public virtual void Start()
    {
        platStart = platformGen.position;
        playerStart = player.transform.position;
    }

    public virtual void RestartGame()
    {
        StartCoroutine(RestartGameCall());
    }

    public virtual IEnumerator RestartGameCall()
    {
        player.gameObject.SetActive(false);
        yield return new WaitForSeconds(5f);
        player.transform.position = playerStart;
        platformGen.position = platStart;
        player.gameObject.SetActive(true);
    }
}
