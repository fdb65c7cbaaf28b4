/*
 * Each call to Pause flips between frozen and normal time by setting Time.timeScale to 0 or 1.
 */
using System;
using UnityEngine;

[Serializable]
public class UIManager : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Pause()
    {
        paused = !paused;
        if (paused) Time.timeScale = 0;
        else Time.timeScale = 1;
    }

    public bool paused;
}
