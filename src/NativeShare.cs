/*
 * Captures the main camera to a PNG and hands it, with a message, to the Android share sheet.
 * StartTakingScreenshot places the sharing character at the level start and shows it. The
 * coroutine then waits for the end of the frame, renders the camera into a screen-sized
 * RenderTexture, reads it back and writes the file under persistentDataPath. It then starts Share
 * and hides the character again. Share builds an ACTION_SEND intent through the Java bridge and
 * opens a chooser from the current activity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System.IO;

public class NativeShare : MonoBehaviour {

	public static NativeShare _instance;
	string imagePath;
	public Camera _camera;
	Texture2D _screenShot;
	int resWidth;
	int resHeight;
	public GameObject characterForSharing;

	void Awake () {
		_instance = this;
	}

	/// <summary>
	/// The screen size is read only once here, so a later change in screen size keeps the old
	/// capture size.
	/// </summary>
	void Start () {
		resWidth = Screen.width;
		resHeight = Screen.height;
		_camera = Camera.main;
	}

	public void StartTakingScreenshot()
	{
		characterForSharing.transform.position = GameManager.instance.GetCharacterStartPos();
		characterForSharing.SetActive(true);
		StartCoroutine(TakeScreenShot());

	}
	IEnumerator TakeScreenShot()
	{
		yield return new WaitForEndOfFrame();
		RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
		_camera.targetTexture = rt;
		 _screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
		 // The camera renders into rt only while targetTexture points at it, and ReadPixels reads
		 // from RenderTexture.active. Both must be set before reading and cleared afterward, or
		 // the camera keeps drawing offscreen.
		 _camera.Render();
		 RenderTexture.active = rt;
		 _screenShot.ReadPixels(new Rect(0,0, resWidth, resHeight), 0, 0);
		 _screenShot.Apply();
		 _camera.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);

		byte[] bytes = _screenShot.EncodeToPNG();
		// Every share overwrites the same file name.
		string screenShotPath =Application.persistentDataPath+"/123.png";
		System.IO.File.WriteAllBytes(screenShotPath, bytes);
		Sprite tempSprite = Sprite.Create(_screenShot, new Rect(0f, 0f, resWidth, resHeight), new Vector2(0, 0));
		imagePath = screenShotPath; 
		ShareImage();
		// Share runs as a coroutine, so the character is hidden before the intent is built, but
		// the image is already saved by then.
		characterForSharing.SetActive(false);
		Destroy(tempSprite);
		Destroy(_screenShot);

	}


	void ShareImage()
	{
		// The shown level is currentLevel plus one, so currentLevel 4 reads "Level 5". The url and
		// subject are left empty.
		StartCoroutine(Share("I Reached Level "+ (GameManager.instance.currentLevel+1)+" in Trap Dungeons 2. Can you beat me? Download it from here : https://play.google.com/store/apps/details?id=com.examplestudio.retrottrapadventureandroid", imagePath,string.Empty,string.Empty));
	}
	 IEnumerator Share(string shareText, string imagePath, string url, string subject = "")
    {
		yield return new WaitForSeconds(0.05f);
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        // add image to share
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse",
            "file://" + imagePath);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        // add text to share
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		// Create intent for showing native share dialog
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);        
        currentActivity.Call("startActivity", jChooser);
    }

}
