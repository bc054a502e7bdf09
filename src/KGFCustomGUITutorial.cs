/*
 * Answers the custom GUI interface with fixed names, a null icon and an empty Render.
 */
using UnityEngine;

public class KGFCustomGUITutorial : KGFObject, KGFICustomGUI
{
	public string GetName()
	{
		return "KGFCustomGUITutorial";
	}

	public string GetHeaderName()
	{
		return "Custom GUI Tutorial";
	}

	public Texture2D GetIcon()
	{
		return null;
	}
	
	public void Render()
	{

	}
}
