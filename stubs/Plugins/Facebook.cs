// Stand-in for the Facebook SDK: no network; a local session that logs in when asked and keeps the
// posts made while logged in.
using System.Collections.Generic;
using UnityEngine;
using Facebook;

/// <summary>
/// Imitates the Facebook SDK with no network. FB.Init adds a loader component to one kept object,
/// and a CompiledFacebookLoader's Start stores its implementation and initializes it. IOSFacebook
/// then logs in at once and keeps the posts made while logged in.
/// </summary>
public delegate void InitDelegate();
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	// null when the call went through.
	public string Error { get; private set; }

	public FBResult(string error)
	{
		Error = error;
	}
}

public static class FB
{
	private static IFacebook facebook;
	private static InitDelegate onInitComplete;

	public static bool IsLoggedIn { get { return facebook != null && facebook.IsLoggedIn; } }

	// The platform loader is added now; its Start hands the Facebook implementation over.
	public static void Init(InitDelegate onInitComplete)
	{
		FB.onInitComplete = onInitComplete;
		FBComponentFactory.GetComponent<IOSFacebookLoader>(IfNotExist.AddNew);
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		facebook.Login(scope, callback);
	}

	public static void Logout()
	{
		facebook.Logout();
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
		string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		FeedPost post = new FeedPost();
		post.toId = toId;
		post.link = link;
		post.linkName = linkName;
		post.linkCaption = linkCaption;
		post.linkDescription = linkDescription;
		post.picture = picture;
		post.mediaSource = mediaSource;
		post.actionName = actionName;
		post.actionLink = actionLink;
		post.reference = reference;
		post.properties = properties;
		facebook.Feed(post, callback);
	}

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		protected void Start()
		{
			facebook = fb;
			facebook.Init(onInitComplete);
		}
	}
}

namespace Facebook
{
	public interface IFacebook
	{
		bool IsLoggedIn { get; }
		void Init(InitDelegate onInitComplete);
		void Login(string scope, FacebookDelegate callback);
		void Logout();
		void Feed(FeedPost post, FacebookDelegate callback);
	}

	public class FeedPost
	{
		public string toId, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName, actionLink, reference;
		public Dictionary<string, string[]> properties;
	}

	public enum IfNotExist { AddNew, ReturnNull }

	public static class FBComponentFactory
	{
		// Object holding the SDK's components, made on first use.
		private static GameObject facebookObject;

		public static T GetComponent<T>(IfNotExist ifNotExist) where T : MonoBehaviour, new()
		{
			if (facebookObject == null)
			{
				facebookObject = new GameObject("FacebookObject");
				Object.DontDestroyOnLoad(facebookObject);
			}
			T component = facebookObject.GetComponent<T>();
			if (component == null && ifNotExist == IfNotExist.AddNew)
				component = facebookObject.AddComponent<T>();
			return component;
		}
	}

	public class IOSFacebook : MonoBehaviour, IFacebook
	{
		// Posts made while logged in, oldest first.
		public static List<FeedPost> posts = new List<FeedPost>();

		private bool loggedIn;
		private string scope;

		public bool IsLoggedIn { get { return loggedIn; } }

		public void Init(InitDelegate onInitComplete)
		{
			Debug.Log("Facebook: init");
			onInitComplete();
		}

		/// <summary>
		/// Logs in at once with no error and no dialog, unlike the real SDK, where the user goes
		/// through a login flow that can fail or be cancelled.
		/// </summary>
		public void Login(string scope, FacebookDelegate callback)
		{
			Debug.Log("Facebook: login for " + scope);
			this.scope = scope;
			loggedIn = true;
			callback(new FBResult(null));
		}

		public void Logout()
		{
			Debug.Log("Facebook: logout");
			scope = null;
			loggedIn = false;
		}

		/// <summary>
		/// Stores the post instead of showing the real SDK's feed dialog.
		/// </summary>
		public void Feed(FeedPost post, FacebookDelegate callback)
		{
			if (!loggedIn)
			{
				Debug.Log("Facebook: feed refused, not logged in");
				callback(new FBResult("not logged in"));
				return;
			}
			Debug.Log("Facebook: feed " + post.linkName + " " + post.link + " (" + scope + ")");
			posts.Add(post);
			callback(new FBResult(null));
		}
	}
}
