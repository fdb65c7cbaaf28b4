/*
 * Adds pointsPerSec per second to the score while Increasing is set. Keeps the best score across
 * sessions in PlayerPrefs under "HighScore", and writes both scores, rounded, to UI text each
 * frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Score : MonoBehaviour
{
    public virtual void Start()
    {
        if (PlayerPrefs.HasKey("HighScore")) hiCount = PlayerPrefs.GetFloat("HighScore");
    }

    public virtual void Update()
    {
        if (Increasing)
        {
            scoreCount += pointsPerSec * Time.deltaTime;
            // Saving the larger value keeps a shorter run from lowering the stored best.
            PlayerPrefs.SetFloat("HighScore", Math.Max(hiCount, scoreCount));
        }

        if (scoreCount > hiCount) hiCount = scoreCount;
        ScoreText.text = "Score: " + Mathf.Round(scoreCount);
        hiScore.text = "HisgScore: " + Mathf.Round(hiCount);
    }

    public virtual void dead()
    {
        Increasing = false;
        scoreCount = 0;
    }

    public Text ScoreText;

    public Text hiScore;

    public float scoreCount;

    public float hiCount;

    public float pointsPerSec;

    public bool Increasing;
}
