/*
 * Records where the player, enemy, sky, brick, obstacle and platform generator stand at Start, and
 * on restart moves each one back there after a five-second pause. The coroutine runs on this
 * component, so it keeps going while the player and enemy objects are switched off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameManage : MonoBehaviour
{
    public Transform platformGen;

    public Transform sky;

    public Transform brick;

    public Transform obstacle;

    private Vector3 platStart;

    private Vector3 skyStart;

    private Vector3 brickStart;

    private Vector3 obStart;

    public Transform enemy;

    private Vector3 enemyStart;

    public Transform player;

    private Vector3 playerStart;

    public NpcRunner Script;

    public Score Scores;

    public virtual void Start()
    {
        platStart = platformGen.position;
        playerStart = player.position;
        skyStart = sky.position;
        brickStart = brick.position;
        enemyStart = enemy.position;
        obStart = obstacle.position;
    }

    public virtual void Update()
    {
    }

    public virtual void RestartGame()
    {
        StartCoroutine(RestartGameCall());
    }

    public virtual IEnumerator RestartGameCall()
    {
        // Switching both runners off stops their Update and physics for the whole wait.
        player.gameObject.SetActive(false);
        enemy.gameObject.SetActive(false);
        Scores.dead();
        yield return new WaitForSeconds(5f);
        player.position = playerStart;
        platformGen.position = platStart;
        sky.position = skyStart;
        brick.position = brickStart;
        enemy.position = enemyStart;
        obstacle.position = obStart;
        // Positions are restored before the runners are switched back on, so they never run a
        // frame from where they died. ResetCall then returns the NPC speed ramp to its starting
        // values.
        Script.ResetCall();
        Scores.dead();
        player.gameObject.SetActive(true);
        enemy.gameObject.SetActive(true);
    }
}
