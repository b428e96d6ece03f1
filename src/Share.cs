/*
 * Sends a fixed subject and store link as plain text through an Android ACTION_SEND intent.
 */
using UnityEngine;

public class Share : MonoBehaviour {

    string subject = "Real Truck Driving Simulator";
    string body = "https://play.google.com/store/apps/details?id=com.example.truckdriving";

    public void shareText()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);


        // The intent is started from Unity's current Android activity, which is fetched through
        // the UnityPlayer class, so this runs only in an Android build.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
	
}
