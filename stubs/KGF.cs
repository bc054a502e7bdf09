// Stand-in for the KGF framework's base object and custom GUI interface.
using UnityEngine;

public class KGFObject : MonoBehaviour { }

public interface KGFICustomGUI
{
    string GetName();
    string GetHeaderName();
    Texture2D GetIcon();
    void Render();
}
