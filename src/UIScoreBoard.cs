using UnityEngine;

/// <summary>
/// The fail menu's score board: each value goes into its label, scores rounded to whole numbers.
/// </summary>
public class UIScoreBoard : MonoBehaviour
{
    public UILabel CoinsLabel;
    public UILabel YourScoreLabel;
    public UILabel TopScoreLabel;
    public UILabel CoinsTotalLabel;

    public int Coins
    {
        set { CoinsLabel.text = value.ToString(); }
    }

    public float YourScore
    {
        set { YourScoreLabel.text = Mathf.Round(value).ToString(); }
    }

    public float TopScore
    {
        set { TopScoreLabel.text = Mathf.Round(value).ToString(); }
    }

    public int CoinsTotal
    {
        set { CoinsTotalLabel.text = value.ToString(); }
    }
}
