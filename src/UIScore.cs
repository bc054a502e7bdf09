using UnityEngine;

/// <summary>
/// Shows the score, rounded to a whole number, in the UILabel beside it.
/// </summary>
public class UIScore : MonoBehaviour
{
    public float Score
    {
        set { GetComponent<UILabel>().text = Mathf.Round(value).ToString(); }
    }
}
