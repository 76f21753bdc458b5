/*
 * Shares a cropped screenshot. shareScreenshot starts a capture coroutine unless one is already
 * running. The coroutine waits for rendering to finish, copies a screen region into a texture,
 * saves it as a PNG in persistent storage and, outside the editor, passes it to an Android share
 * sheet with text and a subject.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class InviteFriends : MonoBehaviour
{

    /// <summary>
    /// Stays true for the whole coroutine, so taps during a capture start nothing.
    /// </summary>
    bool isProcessing;

    public float startX;
    public float startY;
    public int valueX;
    public int valueY;
    public void shareScreenshot()
    {
        if (!isProcessing)
        {
            StartCoroutine(captureScreenshot());
        }
    }

    public IEnumerator captureScreenshot()
    {
        isProcessing = true;
        // ReadPixels reads the current render target, so waiting until the end of the frame
        // captures the finished image.
        yield return new WaitForEndOfFrame();

        // valueX and valueY give the crop size in ten-thousandths of the screen, using integer
        // division: valueX 5000 on a 1920-pixel width gives 960 pixels. startX and startY are
        // float fractions, so startX 0.25 starts at x 480.
        Texture2D screenTexture = new Texture2D(Screen.width * valueX / 10000, Screen.height * valueY / 10000, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(Screen.width * startX, Screen.height * startY, Screen.width * valueX / 10000, Screen.height * valueY / 10000), 0, 0);
        screenTexture.Apply();

        WWW www = new WWW("File://" + Application.persistentDataPath + "/Screenshot.png");
        Texture2D image = www.texture;

        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);
        Destroy(image);
        string destination = Path.Combine(Application.persistentDataPath, "image.png");

        File.WriteAllBytes(destination, dataToSave);

        if (!Application.isEditor)
        {

            //Create Intent
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            //Create Uri: a content URI from the app's FileProvider, which the receiving app may read
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass uriClass = new AndroidJavaClass("androidx.core.content.FileProvider");
            // The authority must match a provider registered under this app identifier plus
            // .fileprovider; the resulting content URI lets the receiving app read the saved file.
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, Application.identifier + ".fileprovider", new AndroidJavaObject("java.io.File", destination));

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Come, Compete with me and Beat my High Score \nSemi Truck Parking\nhttps://play.google.com/store/apps/details?id=com.example.truckparking");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Can you do that?");
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            intentObject.Call<AndroidJavaObject>("addFlags", 1); // Intent.FLAG_GRANT_READ_URI_PERMISSION

            //Startactivity
            currentActivity.Call("startActivity", intentObject);
        }

        isProcessing = false;

    }
}
