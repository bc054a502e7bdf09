// Stand-in for the NGUI user interface package: labels, buttons, bars and textures that keep their
// values; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

public class UISlider : UIProgressBar { }

public class UITexture : MonoBehaviour
{
    public Texture2D mainTexture;
    public int width;
    public int height;
    public int depth;
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
