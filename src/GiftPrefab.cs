/*
 * Drives one entry in a Facebook request mailbox. SetRequestInfo has to run first: it keeps the
 * request JSON, takes the sender's id from its "from" object and shows a cached or fetched profile
 * picture. SendLife and SendKey raise a full-screen input blocker and send an app request back to
 * that sender. OnFacebookFinishedSendingItem lowers the blocker and deletes the request only on a
 * good reply. AcceptLife and AcceptKey grant the item and then delete the request. The delete
 * callback destroys the entry, repositions the grid and reloads the mail.
 */
using UnityEngine;
using Facebook;
using WyrmTale;

public class GiftPrefab : MonoBehaviour 
{
	public UILabel fbName;
	public UITexture fbPicture;
	private FrontEndUI frontEnd;
	public UIGrid mail_Grid;
	private UIScrollView scrollview;
	
	/// <summary>
	/// Request JSON given to SetRequestInfo; its "id" is what DeleteRequest removes. While it is
	/// null, DeleteRequest does nothing.
	/// </summary>
	JSON requestInfo;
	string fbRequesterId;

	void Start()
	{
		// The grid is read from the parent, so the entry has to sit directly under a UIGrid for
		// the reposition after deletion to work.
		mail_Grid = transform.parent.GetComponent<UIGrid> ();
		scrollview = (UIScrollView)FindObjectOfType (typeof(UIScrollView));
		frontEnd = (FrontEndUI)FindObjectOfType (typeof(FrontEndUI));
	}

	public void SendLife()
	{
		FrontEndUI fe = FindObjectOfType<FrontEndUI>();
		if(fe != null && fe.BlockEverythingCollider != null)
		{
			NGUITools.SetActive(fe.BlockEverythingCollider, true);
		}

		// The only recipient is the sender of this request, so the item goes back to whoever
		// asked.
		string[] toArray = new string[1];
		toArray[0] = fbRequesterId;
		FB.AppRequest(
			"Here you go!",
			OGActionType.Send,
			WordGameSocial.LifeObjectId,
			toArray,
			WordGameSocial.LifeGrantData,
			"Send Life",
			OnFacebookFinishedSendingItem
			);
	}
	
	public void SendKey()
	{
		FrontEndUI fe = FindObjectOfType<FrontEndUI>();
		if(fe != null && fe.BlockEverythingCollider != null)
		{
			NGUITools.SetActive(fe.BlockEverythingCollider, true);
		}

		string[] toArray = new string[1];
		toArray[0] = fbRequesterId;
		FB.AppRequest(
			"Here you go!",
			OGActionType.Send,
			WordGameSocial.KeyObjectId,
			toArray,
			WordGameSocial.KeyGrantData,
			"Send Key",
			OnFacebookFinishedSendingItem
			);
	}

	public void AcceptLife()
	{
		//Give ourselves a life
		LivesController.FacebookAcceptLife();
		DeleteRequest ();
	}

	public void AcceptKey()
	{
        //Give ourselves a key
        if (SaveGameData.m_nKeys < 3)
			SaveGameData.m_nKeys++;
		SaveSystem.SaveGame();

		if (frontEnd != null)
		{
			NGUITools.SetActive(frontEnd.CongratsScreen, true);
			// The message depends on the count after the increment: going from 1 to 2 keys shows
			// the "2 out of 3" text, and 3 shows the final-key text.
			if (SaveGameData.m_nKeys == 1)
			{
				frontEnd.l_Congrats.text = "You got a key from a friend! No fair!";
			}
			else if (SaveGameData.m_nKeys == 2)
			{
				frontEnd.l_Congrats.text = "You got a key from a friend! You now have " + SaveGameData.m_nKeys.ToString() + " out of 3 keys! No fair!";
			}
			else
			{
				frontEnd.l_Congrats.text = "You got the final key from a friend! You now have the max of 3 keys and can unlock a world!";
			}
			frontEnd.l_Congrats_Button.text = "OK";
			frontEnd.l_Congrats_Title.text = "Key Earned!";
		}
		DeleteRequest ();
	}
	
	public void SetRequestInfo(JSON jsonInfo)
	{
		requestInfo = jsonInfo;
		JSON fromInfo = jsonInfo["from"] as JSON;
		fbRequesterId = fromInfo["id"] as string;
		
		// Cleared first so the entry never keeps a previous picture while a fetch is pending.
		fbPicture.mainTexture = null;
		if (WordGameSocial.myFriendProfiles.ContainsKey(fbRequesterId) && WordGameSocial.myFriendProfiles[fbRequesterId].pic != null) {
			fbPicture.mainTexture = WordGameSocial.myFriendProfiles[fbRequesterId].pic;
		} else {
			GetPictureForID(fbRequesterId);
		}
	}
	
	public void GetPictureForID(string id)
	{
		
		FB.API (FacebookUtils.GetPictureURL (id, 128, 128), HttpMethod.GET, FBMyPictureCallback);
	}

	public void FBMyPictureCallback(FBResult result)
	{
		if (result != null && result.Texture != null) {
			fbPicture.mainTexture = result.Texture;
			// The texture is cached only for ids already in myFriendProfiles. Other senders are
			// fetched again each time.
			if (WordGameSocial.myFriendProfiles.ContainsKey(fbRequesterId)) {
				WordGameSocial.myFriendProfiles[fbRequesterId].pic = result.Texture;
			}
		}
	}
	
	//UI EVENTS ----------------
	public void OnFacebookFinishedSendingItem (FBResult result)
	{
		FrontEndUI fe = FindObjectOfType<FrontEndUI>();
		if(fe != null && fe.BlockEverythingCollider != null)
		{
			NGUITools.SetActive(fe.BlockEverythingCollider, false);
		}
		
		bool appRequestSuccess = false;
		// Success needs reply text that parses to JSON with a "request" field and no Error.
		// Otherwise the entry and its request stay.
		if (result.Text != null) {
			JSON resultInfo = new JSON();
			resultInfo.serialized = result.Text;
			if (resultInfo.fields.ContainsKey("request")) {
				appRequestSuccess = true;
			}
		}

		if (result.Error == null && appRequestSuccess)
		{
			DeleteRequest();
		}
	}

	void DeleteRequest()
	{
		if (requestInfo != null) {
			FB.API (requestInfo["id"] as string, HttpMethod.DELETE, FacebookRequestDeletedCallback);
		}
	}
	public void FacebookRequestDeletedCallback(FBResult result)
	{
		// The entry is destroyed once the delete call returns, whatever its result holds.
		NGUITools.Destroy(this.gameObject);
		if(mail_Grid != null)
		{
			mail_Grid.Reposition();
		}
		else
		{
			Debug.Log("The Mail Grid is null for the Gift Prefab");
		}
		if(scrollview == null)
		{
			Debug.Log("The ScrollView is null for the Gift Prefab");
		}
		WordGameSocial.GetMail ();
	}
}
