using UnityEngine;

/// <summary>
/// Shows the round's coins in the UILabel beside it.
/// </summary>
public class UIGold : MonoBehaviour
{
    public int Gold
    {
        set { GetComponent<UILabel>().text = value.ToString(); }
    }
}
