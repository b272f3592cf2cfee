/*
 * Registers the device once: while Global.userId is -1, posts device details as a form and stores
 * the returned id in Global and PlayerPrefs.
 */
using System.Collections;
using UnityEngine;

public class PostData : MonoBehaviour {

	public PostData() {
	}



	public virtual IEnumerator Start()
	{

        if (Global.userId == -1)
        {
            string url = "http://registration.example/games/awesomepossum/android/register_device.php";

            WWWForm form = new WWWForm();
            form.AddField("IMEI", SystemInfo.deviceUniqueIdentifier);
            form.AddField("DEVICE_MAKE", SystemInfo.deviceName);
            form.AddField("DEVICE_MODEL", SystemInfo.deviceModel);
            form.AddField("OS_VERSION", SystemInfo.operatingSystem);
            form.AddField("NETWORK_TYPE", "Unknown");
            form.AddField("LANG", "English");

            WWW www = new WWW(url, form);
            yield return www;
            // The response must be a plain integer, or int.Parse throws and userId stays -1; on a
            // network error it also stays -1, so a later Start tries again.
            if (www.error == null)
            {
                Global.userId = int.Parse(www.data);
                PlayerPrefs.SetInt("UserId", Global.userId);
                PlayerPrefs.Save();
                Debug.Log("WWW Ok!: " + www.data);
            }
            else
            {
                Debug.Log("WWW Error: " + www.error);
            }
        }
    }


	public virtual void Main()
	{

    }



 

}
