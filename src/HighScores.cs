/*
 * Keeps a fixed-length high score table in PlayerPrefs under numbered name and points keys
 * starting at 1. Reading walks the keys until the first missing index and seeds five default
 * entries on first use. Adding a score sorts the list from high to low and drops the lowest, so
 * the table never grows. Start renders the table into two text columns when both text fields are
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HighScores : MonoBehaviour
{
    public Text highScoreNamesText;
    public Text highScorePointsText;

    public struct Score 
    {
        public string name;
        public int points;

        public Score(string playerName, int playerPoints)
        {
            name = playerName;
            points = playerPoints;
        }

        public static int CompareScores(Score x, Score y)
        {
            if (x.points < y.points)
            {
                return -1;
            }
            else if (x.points > y.points)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    void Start()
    {
        // If null then just exit the script
        if (highScoreNamesText == null || highScorePointsText == null)
        {
            Debug.Log("highScoreNamesText or highScorePointsText not given");
            return;
        }

        List<Score> scores = GetScores();

        string names = "Name";
        string points = "Points";

        int i = 1;
        foreach (Score playerScore in scores)
        {
            // Each entry adds one line to both columns, so the rows line up; names are numbered
            // from 1 under the header row.
            names = names + '\n' + i + ". " + playerScore.name;
            points += '\n' + playerScore.points.ToString();
            i++;
        }

        highScoreNamesText.text = names;
        highScorePointsText.text = points;
    }

    public List<Score> GetScores()
    {
        List<Score> scores = new List<Score>();

        int i = 1;

        // Seeding checks only the first name key, so an existing table of any length is kept as it
        // is.
        if (!PlayerPrefs.HasKey("HighScoreName1")) 
        {
            int defaultHighScoreSize = 5;
            InitializeScores(defaultHighScoreSize);
        }

        while (PlayerPrefs.HasKey("HighScoreName" + i))
        {
            string playerName = PlayerPrefs.GetString("HighScoreName" + i);
            int playerPoints = PlayerPrefs.GetInt("HighScorePoints" + i);

            Score playerScore = new Score(playerName, playerPoints);

            scores.Add(playerScore);

            i++;
        }

        return scores;
    }

    public void NewScore(Score playerScore)
    {
        List<Score> scores = GetScores();
        // N is the table length before the new entry, so removing index N after the descending
        // sort drops the single lowest score. With defaults 4,3,2,1,0 and a new 7, the list
        // becomes 7,4,3,2,1.
        int topScoreSize = scores.Count;

        scores.Add(playerScore);

        // Sort and delete last Score
        scores.Sort(Score.CompareScores);
        scores.Reverse();
        scores.RemoveAt(topScoreSize);

        SaveScores(scores);
    }

    public void NewScore(string playerName, int playerPoints)
    {
        Score playerScore = new Score(playerName, playerPoints);
        NewScore(playerScore);
    }

    private void SaveScores(List<Score> scores)
    {
        for (int i = 0; i < scores.Count; i++)
        {
            PlayerPrefs.SetString("HighScoreName" + (i + 1), scores[i].name);
            PlayerPrefs.SetInt("HighScorePoints" + (i + 1), scores[i].points);
        }
    }

    private void InitializeScores(int highScoreSize)
    {
        for (int i = 1; i <= highScoreSize; i++)
        {
            PlayerPrefs.SetString("HighScoreName" + i, "Player " + i);
            // Default points count down from size-1 to 0, so seeded entry 1 has 4 points and entry
            // 5 has 0.
            PlayerPrefs.SetInt("HighScorePoints" + i, highScoreSize - i);
        }
    }
}
