/*
 * Talks to the Parse backend for score records and anonymous accounts. Score rows of class Score
 * are keyed by userName and level: UpdateMyScore looks one up and falls back to CreateScoreObject,
 * while SetLevelHighScoreAsync writes into the levelScores array on WordGameSocial.myProfile.data
 * instead. CreateAnonymousUser is a coroutine that posts to the REST users endpoint and logs in
 * with the session token it gets back. It then keeps that token in the static sessionToken and
 * pushes the local save online.
 */
using UnityEngine;
using System;
using Parse;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Reflection;
using System.Collections;

public static class ParseExtensions
{
	/// <summary>
	/// Reads the non-public SessionToken property by reflection, so it relies on that property
	/// existing on ParseUser; if it is absent, GetProperty returns null and the GetValue call
	/// throws.
	/// </summary>
	public static string GetSessionToken( this ParseUser user ) {
		PropertyInfo propertyInfo = typeof(ParseUser).GetProperty( "SessionToken", BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.GetField );
		return (string)propertyInfo.GetValue( user, null );
	}
}

public class ParseUtils {
	/// <summary>
	/// Set only after CreateAnonymousUser has logged in through BecomeAsync, and cleared to null
	/// while that login is in progress.
	/// </summary>
	public static string sessionToken;

	public static string baseURL = "https://api.parse.com/1";
	public static string applicationId = "YOUR_PARSE_APPLICATION_ID";
	public static string RESTAPIKey = "YOUR_PARSE_REST_API_KEY";
	public static string WindowsKey = "YOUR_PARSE_WINDOWS_KEY";

	public Task<IEnumerable<ParseObject>> GetAllScoresFromParse(string userId) {
		var query = ParseObject.GetQuery( "Score" )
			.WhereEqualTo( "userName", userId )
			.Limit( 1000 );

		query.FindAsync().ContinueWith( t => {
			return t.Result;
		});

		return null;
	}

	//Update User's score for a level, or create a new record if none is found
	public static void UpdateMyScore( string userId, int level, int score ) {
		// Sending is two steps: first see if we can find existing object. If it's not found, we create it.
		try {
			var query = ParseObject.GetQuery( "Score" )
				.WhereEqualTo( "userName", userId)
				.WhereEqualTo( "level", level );

			// FirstAsync faults when no row matches, so the else branch is what creates the first
			// score for a user and level.
			query.FirstAsync().ContinueWith( t => {
				if (!t.IsCanceled && !t.IsFaulted) {
					ParseObject userScore = t.Result;
					userScore["score"] = score;
					userScore.SaveAsync();
				}
				else {
					CreateScoreObject( userId, level, score );
				}
			});
		}
		catch {
			CreateScoreObject( userId, level, score );
		}
	}

	private static Task CreateScoreObject( string userId, int level, int score ) {
		var score_obj = new ParseObject( "Score" );
		score_obj["userName"] = userId;
		score_obj["level"] = level;
		score_obj["score"] = score;
		return score_obj.SaveAsync();
	}

	public static Task<IEnumerable<ParseObject>> QueryTopScoresFromFriends( List<string> ids, int level, int numScores ) {
		var query = ParseObject.GetQuery( "Score" )
			.WhereContainedIn( "authData", ids ) // ids of facebook friends
			.WhereEqualTo( "level", level )
			.OrderByDescending( "score" )
			.Limit( numScores );

		return query.FindAsync();
	}

	public static void SetLevelHighScoreAsync( string userId, int level, int score ) {
		Debug.Log( "Setting online high score for user " + userId + ", level " + level );

		// levelScores is indexed from zero while level here counts from one, so level 3 writes
		// index 2.
		IList<int> scores = WordGameSocial.myProfile.data.Get<IList<int>>( "levelScores" );
		// When the online array is missing or too short, it is rebuilt from the first level local
		// scores; e.g. level 3 with only 2 online entries copies local scores 0 to 2, then
		// overwrites index 2.
		if (scores==null || scores.Count < level) {
			scores = new List<int>(level);
			for (int i = 0; i < level; i++)
				scores.Add( SaveGameData.LevelScores[i] );
		}

		scores[level-1] = score;
		WordGameSocial.myProfile.data["levelScores"] = scores;
		WordGameSocial.myProfile.data.SaveAsync();
	}

	// The following methods are meant to make sure we can always save game online even if user chose not to log-in through FB

	public static IEnumerator CreateAnonymousUser() {
		// The random GUID becomes the anonymous authData id, so the body sent is shaped like
		// {"authData":{"anonymous":{"id":guid}}}.
		Guid uuid = Guid.NewGuid();

		var json = new WyrmTale.JSON();
		json["authData"] = new WyrmTale.JSON();

		var anon = new WyrmTale.JSON();
		anon["id"] = uuid.ToString();

		(json["authData"] as WyrmTale.JSON)["anonymous"] = anon;

		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("X-Parse-Application-Id", ParseUtils.applicationId );
		headers.Add("X-Parse-REST-API-Key", ParseUtils.RESTAPIKey );
		headers.Add("Content-Type", "application/json");

		// Passing a body makes WWW send a POST, and the yield below suspends the coroutine until
		// the response arrives.
		WWW www = new WWW( ParseUtils.baseURL + "/users", System.Text.Encoding.ASCII.GetBytes( json.serialized ), headers );
		Debug.Log( "ParseUtils: CreateAnonymousUser: Creating Anonymous User" );
		yield return www;

		if (www.error != null)
		{
			Debug.Log("ParseUtils: CreateAnonymousUser: There was an error creating the anonymous user. " + www.error);
			yield break;
		}
		
		// Cleared so that it holds a token only once BecomeAsync below succeeds.
		ParseUtils.sessionToken = null;
		Debug.Log("ParseUtils: CreateAnonymousUser: Anonymous User Created, returned: " + www.text);

        WyrmTale.JSON result = new WyrmTale.JSON();
        result.serialized = www.text;

		string stok = string.Empty;
        if(result.fields.ContainsKey("sessionToken"))
		{
            stok = (string)result["sessionToken"];
        }
        else
        {
            Debug.Log("ParseUtils: CreateAnonymousUser: No session token found in anonymous user!");
            yield break;
        }

        Debug.Log("ParseUtils: CreateAnonymousUser: Attempting to login with sessionToken:" + stok);

        Task<ParseUser> task = ParseUser.BecomeAsync(stok);

        // Polls the task once per frame so the coroutine keeps running on Unity's main thread
        // without blocking it.
        while (!task.IsCompleted)
            yield return null;

        if (task.IsFaulted || task.IsCanceled)
        {
            Debug.Log("ParseUtils: CreateAnonymousUser: Failed to login using session token: " + stok);
            if (task.Exception != null)
                Debug.Log("ParseUtils: CreateAnonymousUser: BecomeAsync exception: " + task.Exception.Message);
        }
        else
        {
            Debug.Log("ParseUtils: CreateAnonymousUser: Logged in with session token!");
			ParseUtils.sessionToken = task.Result.GetSessionToken();
            // I'm doing this just to make sure the save system is online and that the user is created before the Win level method is called
			WordGameSocial.SaveGameOnline();
			PushNotifications.UpdateInstallation();
		}
        yield break;
	}
}
