/*
 * Store and social links kept as constants; Rate and Share both use APP_STORE.
 */
using UnityEngine;

public class URLS
{
	public const string APP_STORE = "https://play.google.com/store/apps/details?id=com.example.hophophop";
	public const string FACEBOOK_BROWSER = "https://facebook.com/examplegames?fref=ts";
	public const string FACEBOOK_APP = "fb://profile/000000000000000";
	public const string TWITTER = "https://twitter.com/examplegames";


}
