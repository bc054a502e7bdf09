/*
 * Downloads an image from a URL string in a coroutine and shows it through a UITexture added to
 * this object, sized 55 by 55 at depth 14.
 */
using UnityEngine;
using System.Collections;

public class fbloadimage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	public  void loadimage(string img)
	{
		StartCoroutine (loading (img));
	}
	IEnumerator loading(string img)
	{
		WWW www=new WWW(img);
		// Made before the download finishes; LoadImageIntoTexture resizes it to the downloaded
		// image.
		Texture2D bannerimg = new Texture2D(300, 250, TextureFormat.RGB24, false);
		yield return www;
		www.LoadImageIntoTexture(bannerimg);
		gameObject.AddComponent(typeof(UITexture));
		GetComponent<UITexture>().mainTexture =bannerimg;
		GetComponent<UITexture>().width=55;
		GetComponent<UITexture>().height=55;
		GetComponent<UITexture>().depth=14;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
