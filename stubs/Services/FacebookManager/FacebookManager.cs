// Stand-in for the Facebook SDK service: login, posts and app requests succeed locally; nothing leaves the machine.
using UnityEngine;
using System;

public class FacebookManager : Singleton<FacebookManager>
{
    public static event Action<bool> onFacebookLoggedIn;
    public static event Action<bool> onFacebookAppRequest;
    public static event Action<bool> onFacebookPost;

    public bool isLoggedIn { get; private set; }

    public void LogIn()
    {
        // Login succeeds at once, inside this call; the Facebook SDK answers a login later, by
        // callback.
        isLoggedIn = true;
        if (onFacebookLoggedIn != null)
        {
            onFacebookLoggedIn(true);
        }
    }

    public void PostImage()
    {
        Debug.Log("Facebook: image post kept on this machine");
        if (onFacebookPost != null)
        {
            onFacebookPost(true);
        }
    }

    public void AppRequest()
    {
        Debug.Log("Facebook: app request kept on this machine");
        if (onFacebookAppRequest != null)
        {
            onFacebookAppRequest(true);
        }
    }
}
