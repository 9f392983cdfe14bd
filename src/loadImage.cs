/*
 * Downloads one of two images at startup, picked by the IsSamurai flag on the shared internetCalls
 * instance, and draws it on every GUI pass near the bottom-left corner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class loadImage : MonoBehaviour {
	Texture2D img;
	internetCalls sam;
    string urlknight = "https://s-media-cache-ak0.pinimg.com/736x/5f/58/07/5f580731263a6f95f1268cc681e6ac04.jpg", 
        urlsam = "http://i.imgur.com/Hqjr7fq.jpg";
	// Use this for initialization
	void Start () {
		if (internetCalls._Instance.IsSamurai)
			StartCoroutine (LoadImgSam ());
		else
			StartCoroutine (LoadImgKnight ());
	}
	IEnumerator LoadImgKnight()
	{
		// Waits one frame before starting the request.
		yield return 0;
		WWW imgLink = new WWW (urlknight);
		yield return imgLink;
		img = imgLink.texture;
		imgLink.Dispose();
	}
	IEnumerator LoadImgSam()
	{
		yield return 0;
		WWW imgLink = new WWW (urlsam);
		yield return imgLink;
		img = imgLink.texture;
		imgLink.Dispose();
	}
	void OnGUI()
	{	
		// The area starts 235 pixels above the screen bottom; img stays null until the download
		// finishes.
		GUILayout.BeginArea (new Rect (0,Screen.height-235,200,500), img);
		GUILayout.Label(img); 
		GUILayout.EndArea ();
	}
}
