using UnityEngine;

/// <summary>
/// An on-screen button. NGUI sends OnPress when it is touched and when it is let go; the press goes
/// to the menu, play and system logic.
/// </summary>
public class Input_Button : MonoBehaviour
{
    public Game_Buttons MyButton;

    void OnPress(bool isDown)
    {
        Game_Menu_Logic.GML.ButtonPress(MyButton, isDown);
        Game_Play_Logic.GPL.ButtonPress(MyButton, isDown);
        Game_System_Logic.GSL.ButtonPress(MyButton, isDown);
    }
}
