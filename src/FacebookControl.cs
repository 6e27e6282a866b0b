/*
 * Wraps the Facebook SDK as a scene singleton: Awake initializes or activates the SDK, and public
 * calls log in, share a screenshot or send app invites. When a share or invite first needs a
 * login, the code sets STAGE_CONTROL_FACEBOOK before calling login, and the result handler reads
 * it to rerun the share or invite and then resets it to 0. Invite recipients are kept in
 * PlayerPrefs as one '@'-joined string and are excluded from later invite dialogs until their
 * count reaches maxSelector, which clears the list.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using System.Collections.Generic;
using System.Linq;

public class FacebookControl : MonoBehaviour {
	static FacebookControl instance;
	/// <summary>
	/// Pending-step marker shared by both flows: 1 is set before a publish-permission login, 2
	/// before a read login, and 0 means nothing pending.
	/// </summary>
	int STAGE_CONTROL_FACEBOOK;
	public static FacebookControl Instance
	{
		get
		{
			return instance;
		}
	}
	/// <summary>
	/// Threshold on stored plus newly selected invite recipients; at 3 or more the stored list is
	/// cleared.
	/// </summary>
	int maxSelector = 3;
	string keySelectorId = "strIdSelected";
	void Awake()
	{
		if (instance != null) Destroy(gameObject);
		else
		{ instance = this;
		}

		// The SDK is initialized only once per run; a later instance, or a reload after init, only
		// signals app activation.
		if (!FB.IsInitialized) {
			FB.Init(InitCallback, OnHideUnity, null);
		} else {
			FB.ActivateApp();
		}
	}

	private void InitCallback ()
	{
		if (FB.IsInitialized)
		{
			// Signal an app activation App Event
			FB.ActivateApp();
		}
		else
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	/// <summary>
	/// Pauses game time while the SDK's UI hides the game and restores normal speed when it is
	/// shown again.
	/// </summary>
	private void OnHideUnity (bool isGameShown)
	{
		if (!isGameShown)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}

	public void LoginFacebook(int type)
	{
		List<string> perms= new List<string>(){"public_profile", "email","user_friends"};
		// Type 2 sends the result to the invite handler; any other value goes to the share
		// handler.
		if(type==2)FB.LogInWithReadPermissions(perms,InviteHandleResult);
		else FB.LogInWithReadPermissions(perms, HandleResult);
	}

	public void LoginFacebook(FacebookDelegate<ILoginResult> handle)
	{
		List<string> perms= new List<string>(){"public_profile", "email","user_friends"};
        FB.LogInWithReadPermissions(perms, handle);
	}

    public void CallFBLogout()
    {
        FB.LogOut();
    }
	public void TakeAndUploadScreenshot() {
		StartCoroutine(TakeScreenshot());
	}

	/// <summary>
	/// Waits for the end of the frame so ReadPixels captures the finished frame, frees the texture
	/// after PNG encoding, then posts it to the user's photos with an empty message.
	/// </summary>
	IEnumerator TakeScreenshot()
	{
		yield return new WaitForEndOfFrame();
		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		byte[] screenshot = tex.EncodeToPNG();
		Destroy(tex);

		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
		wwwForm.AddField("message", string.Empty);
		// ShareFacebook sets the stage to 0 before starting this coroutine, so the result only
		// gets logged here.
		FB.API("me/photos", HttpMethod.POST, HandleResult, wwwForm);
	}

	/// <summary>
	/// Both branches request the same publish permission and differ only in which handler gets the
	/// result.
	/// </summary>
	private void CallFBLoginForPublish(int type)
	{
		
		if(type==2){
			List<string> permPublics= new List<string>();
			permPublics.Add("publish_actions");

			FB.LogInWithPublishPermissions(permPublics,InviteHandleResult);
		}else{
			List<string> permPublics= new List<string>();
			permPublics.Add("publish_actions");

			FB.LogInWithPublishPermissions(permPublics,HandleResult);
		}
		
	}

	private void CallInviteFriends()
	{
		requestCallSendInviteFriend();
	}

	public void InviteRequestFacebook()
	{
		// Not logged in leads to a read login, logged in without publish permission leads to a
		// publish login, and only with both does the invite dialog open.
		if (FB.IsLoggedIn)
		{
			if(AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
			{
				CallInviteFriends ();
			}else{
				STAGE_CONTROL_FACEBOOK=1;
				CallFBLoginForPublish (2);

			}
		}
		else
		{
			STAGE_CONTROL_FACEBOOK=2;
			LoginFacebook (2);

		}

	}

	private void InviteHandleResult(IResult result)
	{
		if (result == null)
		{
			Debug.Log("fb init null");
			return;
		}
		
		// Some platforms return the empty string instead of null.
		if (!string.IsNullOrEmpty(result.Error))
		{
			Debug.Log ("fb Error Response : " +  result.Error);
		}
		else if (result.Cancelled)
		{
			Debug.Log ("fb Cancelled Response : " + result.RawResult);
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			Debug.Log(STAGE_CONTROL_FACEBOOK+"  ----  "+result.ResultDictionary.Count + "----" + "fb Success Response : " + result.RawResult);
			switch (STAGE_CONTROL_FACEBOOK) {
			// Stages 1 and 2 reset to 0 before rerunning InviteRequestFacebook, which checks login
			// and permission again and either opens the dialog or starts the next login with a new
			// stage.
			case 0:
				STAGE_CONTROL_FACEBOOK=0;
				break;
			case 1:
				STAGE_CONTROL_FACEBOOK=0;
                InviteRequestFacebook();
				break;
			case 2:
				STAGE_CONTROL_FACEBOOK=0;
                InviteRequestFacebook();
				break;
			case 5:
				STAGE_CONTROL_FACEBOOK=0;
				Debug.Log("---end----");
				break;
			default:
				break;
			}
			
		}
		else
		{
			Debug.Log("fb Empty Response");
		}

		// Runs after every non-null result, whatever the branch above, logging the user id and
		// granted permissions when a session exists.
		if (FB.IsLoggedIn)
		{
			AccessToken aT = AccessToken.CurrentAccessToken;
			Debug.Log (aT.UserId );
			foreach (string perm in aT.Permissions) {
				Debug.Log (perm);
			}
		}
		else
		{
			Debug.Log("User cancelled login");
		}
	}


	/// <summary>
	/// Same flow as InviteHandleResult, but a pending stage resumes ShareFacebook instead of the
	/// invite.
	/// </summary>
	protected void HandleResult(IResult result)
	{
		if (result == null)
		{
			Debug.Log("fb init null");
			return;
		}

		// Some platforms return the empty string instead of null.
		if (!string.IsNullOrEmpty(result.Error))
		{
			Debug.Log ("fb Error Response : " +  result.Error);
		}
		else if (result.Cancelled)
		{
			Debug.Log ("fb Cancelled Response : " + result.RawResult);
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			Debug.Log(STAGE_CONTROL_FACEBOOK+"  ----  "+result.ResultDictionary.Count + "----" + "fb Success Response : " + result.RawResult);
			switch (STAGE_CONTROL_FACEBOOK) {
			case 0:
				STAGE_CONTROL_FACEBOOK=0;
				break;
			case 1:
				STAGE_CONTROL_FACEBOOK=0;
				ShareFacebook();
				break;
			case 2:
				STAGE_CONTROL_FACEBOOK=0;
				ShareFacebook();
				break;
			case 5:
				STAGE_CONTROL_FACEBOOK=0;
				Debug.Log("---end----");
				break;
			default:
				break;
			}
			
		}
		else
		{
			Debug.Log("fb Empty Response");
		}

		if (FB.IsLoggedIn)
		{
			AccessToken aT = AccessToken.CurrentAccessToken;
			Debug.Log (aT.UserId );
			foreach (string perm in aT.Permissions) {
				Debug.Log (perm);
			}
		}
		else
		{
			Debug.Log("User cancelled login");
		}
	}

	public void ShareFacebook()
	{
		
		if (FB.IsLoggedIn)
		{
			if(AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
			{
				STAGE_CONTROL_FACEBOOK=0;
				StartCoroutine(TakeScreenshot());
				// The coroutine runs only up to its first yield here, so this message goes out
				// before the screenshot is captured and uploaded.
				DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.OnShareCompleted));
			}else{
				STAGE_CONTROL_FACEBOOK=1;
				CallFBLoginForPublish (1);

			}
		}
		else
		{
			STAGE_CONTROL_FACEBOOK=2;
			LoginFacebook (1);

		}
	
	}

	//request of app send to friends
	private void requestCallSendInviteFriend()
	{
		// Stays null when nothing is stored, so the dialog then gets no exclusion list.
		List<string> listSelectors = null;
		string[] ids = getIdSelectorIdRequest ();
		if (ids != null) {
			listSelectors=new List<string>();
			for (int i = 0; i < ids.Length; i++) {
				listSelectors.Add (ids [i]);
			}
		
		}
		FB.AppRequest (
		"message",
			to: null,
		filters: new List<object>{"app_non_users"},
			excludeIds: listSelectors,
		maxRecipients: null,
		data:null,
		title:"title",
		callback: (IAppRequestResult result) =>{

				bool status=false;
				int count = 0;
				// On error the callback returns at once, leaving the stored list unchanged.
				if (result.Error != null) {
					status=false;
					count=0;
					return;
				}
				object obj = null;

				if (result.ResultDictionary.TryGetValue ("cancelled", out obj))
				{
					status=false;
					count=0;
				}else{

					// The "to" value is split on commas into selected ids; count is stored plus
					// new, e.g. 1 stored and 2 selected gives 3, which reaches maxSelector and
					// clears the list instead of saving the new ids.
					if (result.ResultDictionary.TryGetValue ("to", out obj))
					{
						char[] signs = new char[] { ',' };
						string strValue = (string) obj;
						string[] selectorIds = strValue.Split(signs);
						count=getCountSelectorIdRequest();
						if(selectorIds.Length >0){
							status=true;
							count+=selectorIds.Length;
							if(count >= maxSelector){
								clearSelectorRequest();
								Debug.Log("Finish Send Request");
							}else{
								saveSelectorRequest(selectorIds);
								Debug.Log("so luong request : "+selectorIds.Length);
							}

						}
						
					}
				}
				Debug.Log(status+" --------------- "+count);
		}
	
		);
	}

	/// <summary>
	/// Appends ids with '@' between them, adding one before the first only when text is already
	/// stored; e.g. stored "a" plus ["b","c"] becomes "a@b@c".
	/// </summary>
	private void saveSelectorRequest(string[] ids)
	{
		 string txt = getStringSelectorRequest ();
		for (int i = 0; i < ids.Length; i++) {
			if(i>0)
			{
				txt += "@";

			}else{
				if(!txt.Equals(string.Empty))
				{
					txt += "@";
				}
			}
			txt += ids[i];
		}
		PlayerPrefs.SetString (keySelectorId, txt);
		PlayerPrefs.Save ();
	}

	private int getCountSelectorIdRequest()
	{
		int count = 0;
		string str = PlayerPrefs.GetString (keySelectorId);
		// Checked first because splitting an empty string returns one element; without it an empty
		// store would count as 1.
		if (!str.Equals (string.Empty)) {
			char[] signs = new char[] { '@' };
		
			count = str.Split (signs).Length;
		}
		return count;
	}

	/// <summary>
	/// Returns null instead of an empty array when nothing is stored, which
	/// requestCallSendInviteFriend treats as no exclusions.
	/// </summary>
	private string[] getIdSelectorIdRequest()
	{
		string str = PlayerPrefs.GetString (keySelectorId);
		if (!str.Equals (string.Empty)) {
			char[] signs = new char[] { '@' };
			
			return str.Split (signs);
		}
		return null;
	}
	
	private void clearSelectorRequest()
	{
		PlayerPrefs.SetString(keySelectorId,string.Empty);
		PlayerPrefs.Save ();
	}

	private string getStringSelectorRequest()
	{

		return PlayerPrefs.GetString (keySelectorId);
	}
}
