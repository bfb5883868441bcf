/*
 * Drives the social side of the game: Facebook init and login, the player's and friends' profiles,
 * app requests, and reconciling local progress with the Parse user. Initialize starts the Facebook
 * SDK. Once logged in, OnFBLoggedIn fetches the picture, the requests and the friends list, and
 * GetFriendsDataNext attaches each friend's Parse user to myFriendProfiles. ResolveOnlineGame is a
 * coroutine that signs into Parse through Facebook when needed, fetches the current user into
 * myProfile.data and merges it with SaveGameData, keeping the higher value of each field.
 * GetTopScores then ranks the cached levelScores arrays, and SaveGameOnline pushes local progress
 * back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Timers;
using WyrmTale;
using System.Threading.Tasks;
using Facebook;
using Facebook.MiniJSON;

using Parse;

public class WordGameSocial
{
	/// <summary>
	/// Shared holder for the player and each friend; data is the Parse user carrying levelScores,
	/// null until a Parse query or ResolveOnlineGame fills it.
	/// </summary>
	public class ProfileInfo {
		public string id; // facebook id (or facebook-named unique id used by parse)
		public string firstName;
		public 	Texture pic = null;
		public ParseObject data;
	}

	public static bool isInitialized = false;

	public static ProfileInfo myProfile = new ProfileInfo();
	/// <summary>
	/// Keyed by Facebook id, and its entries are replaced each time the friends list is loaded.
	/// </summary>
	public static Dictionary<string, ProfileInfo> myFriendProfiles = new Dictionary<string, ProfileInfo>();

	//The FB data defines to ensure we have consistency
	public static string LifeRequestData		= "LifeRequest";
	public static string LifeGrantData			= "LifeGrant";
	public static string KeyRequestData			= "KeyRequest";
	public static string KeyGrantData			= "KeyGrant";

	public static string LifeObjectId			= "YOUR_LIFE_OBJECT_ID";
	public static string KeyObjectId			= "YOUR_KEY_OBJECT_ID";

	/// <summary>
	/// Last result of /me/apprequests, one JSON object per request; DeleteAllFacebookRequests reads
	/// the id of each.
	/// </summary>
	public static WyrmTale.JSON[] facebookMail = null;

	private static InitDelegate initDelegate = null;

	/// <summary>
	/// When true, ResolveOnlineGame logs out the current Parse user and logs in again through
	/// Facebook even though a user exists.
	/// </summary>
	public static bool userTransitionNeeded = false;

	/// <summary>
	/// A later call replaces the stored delegate, so only the most recent caller is notified when
	/// FB.Init finishes; once initialized, the delegate runs at once.
	/// </summary>
	public static void Initialize( InitDelegate callWhenDone ) {
		initDelegate = callWhenDone;

		if (isInitialized) {
			if (initDelegate != null)
				initDelegate();
			return;
		}

		Achievements.Initialize();

		FB.Init( FBInitCallback, FBUnityHideCallback );
	}

	private static void FBInitCallback() {
		isInitialized = true;
		if (FB.IsLoggedIn) {
			FbDebug.Log("Facebook: Already logged in");
			OnFBLoggedIn();
		}
		if (initDelegate != null)
			initDelegate();
	}

	/// <summary>
	/// Records the id in the save data, then starts three independent Graph requests whose
	/// callbacks fill in the picture, the request list and the friend profiles.
	/// </summary>
	private static void OnFBLoggedIn() {
		FbDebug.Log("Logged in. ID: "+FB.UserId);
		
		if (FB.UserId != null) {
			myProfile.id = FB.UserId;

			SaveGameData.m_szFacebookID = FB.UserId;

			FB.API( FacebookUtils.GetPictureURL( "me", 128, 128 ), HttpMethod.GET, FBMyPictureCallback );
			GetMail();
			GetFriendsData();
		}
	}

	private static void FBUnityHideCallback( bool isGameShown )
	{
		FbDebug.Log( "OnHideUnity" );
	}

	private static void FBAPICallback(FBResult result)
	{
		if (result.Error != null)
		{
			return;
		}

		FbDebug.Log("Facebook API callback: "+result.Text);

		IDictionary profile = FacebookUtils.DeserializeJSONProfile(result.Text);
		if (profile.Contains( "id" ))
		{
			myProfile.id = (string)profile["id"];
			Debug.Log("My Facebook ID: " + myProfile.id);
		}
	}

	private static void FBMyPictureCallback(FBResult result)
	{
		if (result.Error != null) return;

		WordGameSocial.myProfile.pic = result.Texture;
		
		var menu = GameObject.FindObjectOfType(typeof(FrontEndUI)) as FrontEndUI;
		if (menu)
			menu.OnProfilePictureLoaded();
	}

	/// <summary>
	/// followUpCall runs even if login was cancelled or failed, so the caller must check
	/// FB.IsLoggedIn or the result itself.
	/// </summary>
	private static void FBLoginCallback(FBResult result) {
		if (FB.IsLoggedIn) {
			OnFBLoggedIn();
		}

		if (followUpCall != null)
			followUpCall(result);
	}

	/// <summary>
	/// Ranks only data already cached on the profiles and makes no network calls. myProfile.data
	/// must be set first, as ResolveOnlineGame does, and level is used directly as the array index.
	/// </summary>
	public static List<TopScoreInfo> GetTopScores(int level, int maxScores) {
		List<TopScoreInfo> scores = new List<TopScoreInfo>();

		Debug.Log( "[High Scores] WordGameSocial::GetTopScores iterating friend profiles." );
		foreach (var profile in myFriendProfiles.Values) {
			if (profile.data != null && profile.data.ContainsKey("levelScores")) {
				IList<int> levelScores = profile.data.Get<IList<int>>("levelScores");
				// Zero means no score, so unplayed levels are left out.
				if (levelScores!=null && levelScores.Count > level && levelScores[level] > 0) {
					TopScoreInfo scoreDesc;
					scoreDesc.profile = profile;
					scoreDesc.score = levelScores[level];
					scoreDesc.level = level;
					scores.Add(scoreDesc);
				}
			}
		}

		Debug.Log( "[High Scores] WordGameSocial::GetTopScores checking own profile." );
		//My own score:
		if (myProfile.data.ContainsKey("levelScores")) {
			IList<int> levelScores = myProfile.data.Get<IList<int>>("levelScores");
			if (levelScores!=null && levelScores.Count > level && levelScores[level] > 0) {
				TopScoreInfo scoreDesc;
				scoreDesc.profile = myProfile;
				scoreDesc.score = levelScores[level];
				scoreDesc.level = level;
				scores.Add(scoreDesc);
			}
		}

		Debug.Log( "[High Scores] WordGameSocial::GetTopScores sorting and filtering results." );
		// Compare sorts ascending, so Reverse puts the highest first; e.g. 50, 120, 80 becomes
		// 120, 80, 50, and maxScores 2 keeps 120 and 80.
		scores.Sort( TopScoreInfo.Compare );
		scores.Reverse();

		if (scores.Count > maxScores) {
			scores.RemoveRange(maxScores, scores.Count - maxScores);
		}

		Debug.Log( "[High Scores] WordGameSocial::GetTopScores finished successfully." );

		return scores;
	}

	public static void GetMail()
	{
		FB.API( "/me/apprequests", HttpMethod.GET, OnMailReceived );
	}

	private static void OnMailReceived(FBResult result)
	{
		if (result.Error == null) {

			Debug.Log( "Facebook Mail received! : " + result.Text );
			var json = new WyrmTale.JSON();
			json.serialized = result.Text;

			var requests = json.ToArray<WyrmTale.JSON>("data");
			facebookMail = requests;

			Debug.Log("There are "+requests.Length+" requests in your queue.");

			// Every counter in the scene is updated, not just the first one found.
			var mailCounters = GameObject.FindObjectsOfType( typeof(ShowFacebookMailCount) );
			foreach (var counter in mailCounters)
				(counter as ShowFacebookMailCount).SetMailCount(requests.Length);
		}
	}

	/// <summary>
	/// Counts DELETE calls still pending, so the request list is reloaded once, after the last one
	/// answers.
	/// </summary>
	private static int reqDeleteBuffer = 0;

	public static void DeleteAllFacebookRequests() {
		// Needs a prior successful GetMail; an empty list sends no deletes and so never triggers a
		// reload.
		reqDeleteBuffer = WordGameSocial.facebookMail.Length;
		foreach(var f in WordGameSocial.facebookMail)
			FB.API( f["id"] as string, HttpMethod.DELETE, FBRequestDeleted );
	}


    private static void FBRequestDeleted(FBResult result) {
		// Counts down on failed deletes too, since result.Error is not checked here.
		reqDeleteBuffer--;
		if (reqDeleteBuffer==0)
			GetMail();
	}

	public static void GetListOfFriendsWithApp(string myId, FacebookDelegate apiCallback) {
		// The Graph API v2 friends edge returns only friends who also use the app.
		FB.API( "v2.1/me/friends?fields=id,first_name", HttpMethod.GET, apiCallback );
	}

	public static void GetFriendsData() {

		GetListOfFriendsWithApp( WordGameSocial.myProfile.id, GetFriendsDataNext );
	}

	static void GetFriendsDataNext( FBResult result ) {

		var friendsList = Json.Deserialize( result.Text ) as Dictionary< string, object >;
		var friendListArray = (List<object>)friendsList["data"];

		List<string> parseSearch = new List<string>();
		foreach (var dictJObject in friendListArray) {
			var dict = (Dictionary< string, object >)dictJObject;

			// A friend without an id is stored under the empty key and is not searched on Parse.
			string idCode = string.Empty;
			if (dict.ContainsKey("id")) {
				idCode = (string)dict["id"];
				parseSearch.Add( idCode );
			}

			string nameString = "Unknown";
			if (dict.ContainsKey("first_name")) {
				nameString = (string)dict["first_name"];
			}

			Debug.Log("GetFriendsData got: " + nameString);
			ProfileInfo pi = new ProfileInfo();
			pi.id=idCode;
			pi.firstName=nameString;

			// Replacing the entry drops any Parse data from an earlier load until the query below
			// answers.
			if (myFriendProfiles.ContainsKey(idCode))
				myFriendProfiles[idCode] = pi;
			else
				myFriendProfiles.Add( idCode, pi );
		}

		Debug.Log("I'm searching on Parse for "+parseSearch.Count+" friends.");
		// Matches the facebookId field that ResolveOnlineGame writes on each user.
		var query = ParseUser.Query.WhereContainedIn("facebookId", parseSearch);
		query.FindAsync().ContinueWith( t => {
			if (!t.IsCanceled && !t.IsFaulted) {
				int count = 0;
				foreach (var obj in t.Result)
				{
					ParseUser user = obj;

					if (user.ContainsKey( "facebookId" )) {
						string facebookId = user.Get<string>("facebookId");

						Debug.Log("Successful parse data retrieval for " + facebookId + " and it has scores? " + user.ContainsKey("levelScores"));

						// The Parse user is hung on the profile created above, which is what
						// GetTopScores later reads.
						myFriendProfiles[facebookId].data = user; //Parse User Object
						count++;
					}
				}
				Debug.Log("Successful parse data retrieval for " + count + " friends.");
			}
			return;
		});
	}

	/// <summary>
	/// Stored for FBLoginCallback, and a new login request replaces it.
	/// </summary>
	static FacebookDelegate followUpCall = null;
	public static void InitiateFacebookLogin(FacebookDelegate callWhenDone) {
		followUpCall = callWhenDone;

		FB.Login("public_profile, email, user_friends", FBLoginCallback );
	}

	public static void OnCancelLoginClicked() {
	}

	public static void Reset() {
		SaveGameOnline();
	}

	/// <summary>
	/// Returns null instead of a task when not logged into Facebook or before ResolveOnlineGame has
	/// set myProfile.data, so callers must check. The player's own id is queried along with the
	/// friends' ids.
	/// </summary>
	public static Task<IEnumerable<ParseObject>> QueryTopScores(int level, int numScores) {
		if (!FB.IsLoggedIn)
			return null;

		if (myProfile.data==null)
			return null;

		var ids = new List<string>();
		ids.Add(WordGameSocial.myProfile.id);
		foreach (var prof in WordGameSocial.myFriendProfiles.Values)
			ids.Add(prof.id);

		return ParseUtils.QueryTopScoresFromFriends(ids, level, numScores);
	}

	public struct TopScoreInfo {
		public ProfileInfo profile;
		public int score;
		public int level;
		/// <summary>
		/// Orders by score ascending with zero treated as greater than any score; equal scores
		/// compare as 0.
		/// </summary>
		public static int Compare( TopScoreInfo a, TopScoreInfo b ) {
			if (a.score==b.score) return 0;
			if (a.score==0) return 1;
			if (b.score==0) return -1;
			return a.score-b.score;
		}
	}

	public static Task LinkParseAndFacebook() {
		if (FB.IsLoggedIn) {
			return ParseFacebookUtils.LogInAsync( FB.UserId, FB.AccessToken, FB.AccessTokenExpiresAt );
		}
		return null;
	}

	//This function makes sure the online data reflects our local save game data
	public static void SaveGameOnline() {

		// Without a Parse user there is nowhere to save, so nothing is sent.
		if (ParseUser.CurrentUser == null)
			return;

		var user = ParseUser.CurrentUser;

		user["maxLevelPlayed"] = SaveGameData.iMaxLevelCompleted;
		user["maxWorldUnlocked"] = SaveGameData.m_nMaxWorldUnlocked;

		// A copy of the local list, so later local changes reach Parse only on the next call.
		IList<int> levelScores = new List<int>(SaveGameData.LevelScores);

		user["levelScores"] = levelScores;

		user.SaveAsync();
	}

	public static void SetupAnonymousUser() {
		SaveGameOnline();
	}

	//This function will make sure we use the most updated local and remote record as our relevant information
	public static bool isBusyResolving = false;


	/// <summary>
	/// Only one run at a time: isBusyResolving is set here and cleared on every exit path, so a
	/// second start while the first is waiting returns at once.
	/// </summary>
	public static IEnumerator ResolveOnlineGame() {
		if (isBusyResolving) {
			Debug.Log( "Already busy resolving game! Ignoring this request." );
			yield break;
		}
		isBusyResolving = true;

		// Signs into Parse through Facebook when there is no Parse user yet or a switch to the
		// Facebook account was requested; in the switch case the old user is logged out first.
		if (ParseUser.CurrentUser == null || userTransitionNeeded) {
			if (FB.IsLoggedIn) {
				ParseUser oldUser = ParseUser.CurrentUser;

				if ( userTransitionNeeded == true )
					ParseUser.LogOut();

				Debug.Log("ResolveOnlineGame: Logging in through Facebook.");
				Task<ParseUser> facebookUserTask = 
						ParseFacebookUtils.LogInAsync( FB.UserId, FB.AccessToken, FB.AccessTokenExpiresAt );

				while (!facebookUserTask.IsCompleted)
					yield return null;

				// The flag is cleared only when a previous user existed; otherwise it stays set
				// and the next run logs in again.
				if ( userTransitionNeeded && oldUser != null ) {
					userTransitionNeeded = false;
				}

				if (facebookUserTask.IsFaulted || facebookUserTask.IsCanceled)
				{
					Debug.Log("ResolveOnlineGame: There was an error loggging in through Facebook. Stopping.");
					isBusyResolving = false;
					yield break;
				}

				//We use a separate facebookId variable to prevent automatic Parse signin routines to flag the new user as a facebook user prematurely
				ParseUser.CurrentUser["facebookId"] = FB.UserId;
				ParseUser.CurrentUser.SaveAsync();

				Debug.Log("ResolveOnlineGame: Logged in through Facebook.");

				PushNotifications.UpdateInstallation();
			}
			else if (userTransitionNeeded)
			{
				Debug.Log("ResolveOnlineGame: FB.IsLoggedIn returns FALSE when transitioning to FB user!");
				isBusyResolving = false;
				yield break;
			}
		}

		Debug.Log( "ResolveOnlineGame: Started Resolving Online Game. Fetching Parse User Info." );

		if (ParseUser.CurrentUser == null)
		{
			Debug.Log("ResolveOnlineGame: Cannot resolve for non-existing Parse user!");
			isBusyResolving = false;
			yield break;
		}

		// Waits a frame at a time for the fetch, and the merge below then works on whatever the
		// user object holds.
		Task ptask = ParseUser.CurrentUser.FetchAsync();
		while (!ptask.IsCompleted && !ptask.IsFaulted) {
			yield return null;
		}

		Debug.Log( "ResolveOnlineGame: Parse User Data Fetch completed." );

		ParseObject onlineData = ParseUser.CurrentUser;

		bool bOnlineSaveNeeded = false;

		myProfile.data = onlineData;

		// Each field keeps the larger of the online and local values, and a larger local value
		// marks the online copy for saving; e.g. online 12 and local 15 keeps 15 and saves, while
		// online 20 and local 15 raises local to 20.
		if (myProfile.data.ContainsKey("maxLevelPlayed"))
		{
			int maxLevelOnline = myProfile.data.Get<int>("maxLevelPlayed");
			if ( maxLevelOnline > SaveGameData.iMaxLevelCompleted)
			{
				SaveGameData.iMaxLevelCompleted = maxLevelOnline;
			}
			else
			if (maxLevelOnline < SaveGameData.iMaxLevelCompleted)
			{
				bOnlineSaveNeeded = true;
			}

			Debug.Log( "You're past Level " + SaveGameData.iMaxLevelCompleted );
		}
		else
		{
			Debug.Log( "Your Player Data does not contain Max Level Played!" );
		}
		
		if (myProfile.data.ContainsKey("maxWorldUnlocked"))
		{
			int maxWorldOnline = myProfile.data.Get<int>("maxWorldUnlocked");

			if (maxWorldOnline > SaveGameData.m_nMaxWorldUnlocked)
			{
				SaveGameData.m_nMaxWorldUnlocked = maxWorldOnline;
			}
			else
			if (SaveGameData.m_nMaxWorldUnlocked > maxWorldOnline)
			{

				bOnlineSaveNeeded = true;
			}
			
			Debug.Log( "You're in World " + SaveGameData.m_nMaxWorldUnlocked );
		}
		else
		{
			Debug.Log( "Your Player Data does not contain Max World Unlocked!" );
		}
		
		
		if (myProfile.data.ContainsKey("levelScores")) {

			IList<int> onlineScores = myProfile.data.Get<IList<int>>("levelScores");
			
			// Only indices present in both lists are compared, and local levels beyond the online
			// list are left alone.
			for (var i=0; i<SaveGameData.LevelScores.Count; i++) {

				if (i<onlineScores.Count)
				{
					int theOnlineScore = onlineScores[i];
					// Values over 100000 are treated as implausible and ignored for that level.
					if (theOnlineScore > 100000)
					{
						Debug.LogWarning("Online score of "+theOnlineScore+" for level "+i+" does not look right!");
						continue;
					}

					if (theOnlineScore > SaveGameData.LevelScores[i])
					{
						SaveGameData.LevelScores[i] = theOnlineScore;
					}
					else
					if (theOnlineScore < SaveGameData.LevelScores[i])
					{
						bOnlineSaveNeeded = true;
					}
				}
			}
		}
		else {
			// No online scores at all means the full local list must be uploaded.
			bOnlineSaveNeeded = true;
		}

		// The local save is written every time, after the merge and before any online upload.
		SaveSystem.SaveGame();

		if (bOnlineSaveNeeded) {
			SaveGameOnline();
		}

  		Debug.Log( "ResolveOnlineGame: Done. Refreshing FrontEnd if found." );

		// Lets an open front end show the merged progress and any newly unlocked world.
		FrontEndUI frontEnd = GameObject.FindObjectOfType<FrontEndUI>();
		if (frontEnd!= null) {
			frontEnd.RefreshAll();
			frontEnd.CheckWorldUnlock();
		}

		isBusyResolving = false;

		yield break;
	}
}
