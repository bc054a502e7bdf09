/*
 * Loads a flag texture from Resources by name and shows it in a UITexture added to this object,
 * sized 56 by 42 at depth 14.
 */
using UnityEngine;

public class loadcountryimage : MonoBehaviour {
	public string loadnowimg;
	// Use this for initialization
	void Start () {
		// An empty field skips loading at start, but loadflag can still be called later.
		if(loadnowimg!=string.Empty)
		{
			loadflag(loadnowimg);
		}
	}
	public void loadflag(string flag)
	{
		Debug.Log ("load flag");
		gameObject.AddComponent(typeof(UITexture));
		// The as cast yields null when nothing under 100percent/flags loads as a Texture2D.
		GetComponent<UITexture>().mainTexture =Resources.Load("100percent/flags/"+flag) as Texture2D;
		GetComponent<UITexture>().width=56;
		GetComponent<UITexture>().height=42;
		GetComponent<UITexture>().depth=14;
		Debug.Log ("load flag");
	}
}
