// Stand-in for the Twitter web API (PIN sign-in and tweets): no network; tokens are made here, and
// tweets are kept and printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Twitter
{
	public static class API
	{
		// Tweets posted, oldest first.
		public static List<string> Tweets = new List<string>();

		// Request tokens issued and not yet exchanged for an access token.
		private static List<string> requestTokens = new List<string>();

		public static IEnumerator GetRequestToken(string consumerKey, string consumerSecret, Action<bool, RequestTokenResponse> callback)
		{
			yield return null;
			RequestTokenResponse response = new RequestTokenResponse();
			response.Token = Guid.NewGuid().ToString("N");
			response.TokenSecret = Guid.NewGuid().ToString("N");
			requestTokens.Add(response.Token);
			Debug.Log("Twitter: request token " + response.Token);
			callback(true, response);
		}

		public static void OpenAuthorizationPage(string requestToken)
		{
			Application.OpenURL("https://api.twitter.com/oauth/authorize?oauth_token=" + requestToken);
		}

		// Only a request token issued here, with a PIN of digits, gets an access token, once.
		public static IEnumerator GetAccessToken(string consumerKey, string consumerSecret, string requestToken, string pin, Action<bool, AccessTokenResponse> callback)
		{
			yield return null;
			if (!requestTokens.Contains(requestToken) || !Regex.IsMatch(pin, "^[0-9]+$"))
			{
				Debug.Log("Twitter: access refused for PIN " + pin);
				callback(false, null);
				yield break;
			}
			requestTokens.Remove(requestToken);
			AccessTokenResponse response = new AccessTokenResponse();
			response.Token = Guid.NewGuid().ToString("N");
			response.TokenSecret = Guid.NewGuid().ToString("N");
			response.UserId = ((uint)Guid.NewGuid().GetHashCode()).ToString();
			response.ScreenName = "user" + response.UserId;
			Debug.Log("Twitter: access token for @" + response.ScreenName);
			callback(true, response);
		}

		public static IEnumerator PostTweet(string text, string consumerKey, string consumerSecret, AccessTokenResponse accessToken, Action<bool> callback)
		{
			yield return null;
			if (accessToken == null || string.IsNullOrEmpty(accessToken.Token))
			{
				Debug.Log("Twitter: tweet refused, no access token");
				callback(false);
				yield break;
			}
			Debug.Log("Twitter: @" + accessToken.ScreenName + " tweets " + text);
			Tweets.Add(text);
			callback(true);
		}
	}
}
