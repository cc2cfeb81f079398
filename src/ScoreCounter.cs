/*
 * Keeps the best score, read from and saved to PlayerPrefs under Highscore, on an object kept
 * across scene loads so Tower.GameOver can report to it.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class ScoreCounter : MonoBehaviour
{
    static int highScore;
    public virtual void Start()
    {
        Object.DontDestroyOnLoad(transform.gameObject);
        highScore = PlayerPrefs.GetInt("Highscore",0);
    }
    public virtual void addScore(int score)
    {
        // Only a strictly higher score is stored and saved.
        if(score > highScore)
        {
            highScore = score;
            PlayerPrefs.SetInt("Highscore",highScore);
        }
    }
    public static int getScore()
    {
        return highScore;
    }
}
