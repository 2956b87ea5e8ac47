/*
 * Hides its own object at Start when android is false; otherwise an OnClick message opens
 * andoidURL through Application.OpenURL.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour 
{
	public string andoidURL;
	public string iosURL;
	public string wp8URL;

	public bool android = true;
	public bool IOS = true;
	public bool WP8 = true;

	void Start()
	{
		if (!android)
		{
			this.gameObject.SetActive(false);
		}
	}
	void OnClick()
	{
		Application.OpenURL(andoidURL);
	}
}//END
