// Stand-in for the Facebook leaderboard: posts nothing, logs and keeps the scores given.
using System.Collections.Generic;
using UnityEngine;

public class fb_leaderboard : MonoBehaviour
{
    public List<string> scores = new List<string>();

    public void savescore(string score)
    {
        Debug.Log("leaderboard: score " + score);
        scores.Add(score);
    }
}
