/*
 * Fills one leaderboard row with a name, score, star count and photo, using either a social
 * top-score record or a Parse score object. Entries that match the player's own profile are shown
 * as "You". When no cached picture exists, it requests one from Facebook, and
 * FacebookPictureCallback shows the result and caches it in the friend profile.
 */
using UnityEngine;
using Parse;

public class ScoreInfo : MonoBehaviour 
{
	/// <summary>
	/// The facebook name label.
	/// </summary>
	public UILabel FacebookName;
	
	/// <summary>
	/// The facebook score label.
	/// </summary>
	public UILabel FacebookScoreLabel;
	
	/// <summary>
	/// The facebook photo.
	/// </summary>
	public UITexture FacebookPhoto;
	
	private string id = string.Empty;
	/// <summary>
	/// Holds the profile id of the row's current player; FacebookPictureCallback uses it to decide
	/// which cached friend profile gets the picture.
	/// </summary>
	public string MetaID {
		get {
			return id;
		}
		set {
			id = value;
		}
	}
	
	public void SetResult(WordGameSocial.TopScoreInfo info)
	{
		Texture picture = null;
		if(info.profile.id == WordGameSocial.myProfile.id)
		{
			SetName("You");
			picture = WordGameSocial.myProfile.pic;
		}
		else
		{
			SetName( info.profile.firstName);
			picture = info.profile.pic;
		}
		
		SetScore(info.score, info.level);
		MetaID = info.profile.id;
		
		if(picture)
		{
			SetPhoto(picture);
		}
		else
		{
			FB.API(FacebookUtils.GetPictureURL(info.profile.id, 128, 128, null), 
				Facebook.HttpMethod.GET,
				FacebookPictureCallback);
		}
	}
	
	/// <summary>
	/// The "userName" field is compared against profile ids, so it holds an id. A player who is
	/// neither the user nor a known friend is shown as "Unknown", and their picture is always
	/// fetched.
	/// </summary>
	public void SetResult(ParseObject obj, int nLevel)
	{
		Debug.Log ("ScoreInfo setting result...");
		
		var score = obj.Get<int>("score");
		var userId = obj.Get<string>("userName");
		string userName = "Unknown";
        
        Texture picture = null;

        if (userId == WordGameSocial.myProfile.id)
        {
            userName = "You";
            picture = WordGameSocial.myProfile.pic;
        }
        else if(WordGameSocial.myFriendProfiles.ContainsKey(userId))
        {
            userName = WordGameSocial.myFriendProfiles[userId].firstName;
            picture = WordGameSocial.myFriendProfiles[userId].pic;
        }
        
		Debug.Log(userName + " ID: " + userId + ", Score: " + score);
		
        SetName(userName);
		SetScore(score, nLevel);
		MetaID = userId;
        
        if(picture)
        {
            SetPhoto(picture);
        }
        else
        {
            FB.API(FacebookUtils.GetPictureURL(userId, 128, 128, null), 
                Facebook.HttpMethod.GET,
                FacebookPictureCallback);
        }
		
		Debug.Log ("ScoreInfo result set.");
	}
	
	public void FacebookPictureCallback(FBResult result)
	{
		Debug.Log ("ScoreInfo picture callback.");
		// Only players found in myFriendProfiles get the picture cached; the user's own picture
		// and unknown players' pictures are shown but not stored.
		if(MetaID != string.Empty &&
            WordGameSocial.myFriendProfiles.ContainsKey(MetaID))
		{
			WordGameSocial.myFriendProfiles[MetaID].pic = result.Texture;
		}
		
		SetPhoto(result.Texture);
	}
	
	public void SetPhoto(Texture tex)
	{
		FacebookPhoto.mainTexture = tex;
		NGUITools.SetActive(FacebookPhoto.gameObject, true);
	}
	
	public void SetName(string facebookNameString)
	{
		FacebookName.text = facebookNameString;
	}
    
    public void SetScore(int facebookScore, int nLevel)
    {
		FacebookScoreLabel.text = facebookScore.ToString();

		// Add stars
		int nStars = AARManager.StarsForScore(facebookScore, nLevel);
		// Stars are set only if a FacebookStars component exists on this object or one of its
		// children; otherwise only the number is shown.
		FacebookStars stars = this.gameObject.GetComponentInChildren<FacebookStars>();
		if(stars)
		{
			stars.SetStars(nStars);
		}
    }
    
    public void Clear()
    {
		FacebookName.text = string.Empty;
		FacebookScoreLabel.text = string.Empty;
		NGUITools.SetActive(FacebookPhoto.gameObject, false);
    }
}
