using UnityEngine;

public class TwitterManager : MonoBehaviour
{
	public enum e_message {NONE, NewUser, EnterPin, Tweet};

	//Twitter API key/secret
	public string key = string.Empty;
	public string secret = string.Empty;
	[TooltipAttribute("Save data name")]
	public string USER_ID = "TwitterUserID";
	[TooltipAttribute("Save data name")]
	public string USER_SCREEN_NAME = "TwitterUserScreenName";
	[TooltipAttribute("Save data name")]
	public string USER_TOKEN = "TwitterUserToken";
	[TooltipAttribute("Save data name")]
	public string USER_TOKEN_SECRET = "TwitterUserTokenSecret";

	/// <summary>
	/// Set in Start, so the static methods fail if called before any TwitterManager has started.
	/// </summary>
	private static TwitterManager _instance;

	//Saved request token
	private static Twitter.RequestTokenResponse requestToken;

	//Saved access token
	private static Twitter.AccessTokenResponse accessToken;

		
	/// <summary>
	/// True only between a successful request token and a successful access token; gates the PIN
	/// box in OnGUI.
	/// </summary>
	private bool enablePIN;
	private bool waitForPIN;

	private string m_pin = "Enter something";

	void Start ()
	{
		_instance = this;
		LoadUserInfo ();
	}

	void OnGUI ()
	{
		//PIN code is enabled after request token successfully downloaded
		if (!enablePIN) {
			return;
		}

		Rect TxtRect = new Rect (0, 0, 150, 50);

		m_pin = GUI.TextField(TxtRect, m_pin);

		if (GUI.Button (new Rect (150, 0, 50, 50), "OK")) {
			// Blocks a second access-token request until OnAccessTokenCallback clears the flag,
			// whether it succeeded or failed.
			if (!waitForPIN) {
				waitForPIN = true;
				EnterPIN (m_pin);
			}
		}
	}

    public void MessageReceiver(e_message mess, string text = "")
    {
        switch (mess)
        {
            case e_message.NewUser:
                RegisterNewAccount();
                break;

            case e_message.EnterPin:
                EnterPIN(text);
                break;

            case e_message.Tweet:
                SendTweet(text);
                break;
        }
    }

	//This function loads user information from the save data
	static void LoadUserInfo ()
	{
		// A saved token means a registered account, which is read back into a new accessToken.
		if (Saves.GetValue(_instance.USER_TOKEN, string.Empty) != string.Empty) {
			accessToken = new Twitter.AccessTokenResponse();
			accessToken.ScreenName = Saves.GetValue(_instance.USER_SCREEN_NAME, string.Empty);
			accessToken.Token = Saves.GetValue(_instance.USER_TOKEN, string.Empty);
			accessToken.TokenSecret = Saves.GetValue(_instance.USER_TOKEN_SECRET, string.Empty);
			accessToken.UserId = Saves.GetValue(_instance.USER_ID, string.Empty);

			Debug.Log ("Users info loaded successfully.");
		}
	}

	//This function saves user information to the save data
	static void SaveUserInfo ()
	{
		Saves.EditValue (_instance.USER_SCREEN_NAME, accessToken.ScreenName);
		Saves.EditValue (_instance.USER_ID, accessToken.UserId);
		Saves.EditValue (_instance.USER_TOKEN, accessToken.Token);
		Saves.EditValue (_instance.USER_TOKEN_SECRET, accessToken.TokenSecret);
		Saves.Save ();
	}

	//Function to perform PIN registration
	public static void RegisterNewAccount ()
	{
		// Must run before EnterPIN, which reads requestToken.Token and throws while no request
		// token has been received.
		_instance.StartCoroutine (Twitter.API.GetRequestToken (_instance.key, _instance.secret, _instance.OnRequestTokenCallback));
	}

	//Callback for request token
	void OnRequestTokenCallback (bool success, Twitter.RequestTokenResponse response)
	{
		if (success) {
			Debug.Log ("Request successfull");
			//Saving request token
			requestToken = response;
			//Enabling PIN input
			enablePIN = true;
			//Opening authorization page
			Twitter.API.OpenAuthorizationPage (response.Token);
		} else {
			Debug.Log ("Request Failed");
		}
	}

	//Function to enter PIN
	public static void EnterPIN (string PIN)
	{
		_instance.StartCoroutine (Twitter.API.GetAccessToken (_instance.key, _instance.secret, requestToken.Token, PIN, _instance.OnAccessTokenCallback));
	}

	//This callback handles reply from PIN verification
	void OnAccessTokenCallback (bool success, Twitter.AccessTokenResponse response)
	{
		if (success) {
			Debug.Log ("Access successfull");
			//Saving access token
			accessToken = response;
			//Disabling PIN
			enablePIN = false;
			//Saving new access token
			SaveUserInfo ();
		} else {
			Debug.Log ("Access failed");
		}

		// Reset on both outcomes so the OK button works again after a wrong PIN.
		waitForPIN = false; 
	}

	//Function to send tweet
	public static void SendTweet (string Tweet)
	{
		//Sending tweet
		_instance.StartCoroutine (Twitter.API.PostTweet (Tweet, _instance.key, _instance.secret, accessToken, _instance.OnPostTweet));
	}

	//This callback handles reply from tweet post
	void OnPostTweet (bool success)
	{
		Debug.Log ("Tweet post " + (success ? "successfull" : "failed"));
	}
}
