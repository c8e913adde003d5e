using UnityEngine;
using System.Collections;
using System.IO;
using SocialConnector;

public class AdvertiseManager : MonoBehaviour {

	[SerializeField]
	string _twitterWord;
	// Button Callback Public Func

	public void clickTweetButton(){
		StartCoroutine(Share(_twitterWord, string.Empty, Application.streamingAssetsPath + "/header.jpg"));
	}

	// 内部Function

	/// <summary>
	/// Share the specified text, url and streamAssestsImagePath.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="url">URL.</param>
	/// <param name="streamAssetsImagePath">StreamAssetsImagePath.</param>
	private IEnumerator Share(string text, string url, string streamAssetsImagePath) {
		// Streaming assets can sit inside the app package on some platforms, so they are read
		// through WWW rather than File; a plain file path gets the file:// scheme WWW needs.
		WWW www = new WWW(streamAssetsImagePath.Contains("://") ? streamAssetsImagePath : "file://" + streamAssetsImagePath);
		yield return www;

		// The share call takes a file path, so the image is copied to the cache first, overwriting
		// the previous copy.
		string imagePath = Application.temporaryCachePath + "/header.jpg";
		File.WriteAllBytes(imagePath, www.bytes);
		SocialConnector.SocialConnector.Share(text, url, imagePath);
		yield return new WaitForSeconds(0f);
	}

}
