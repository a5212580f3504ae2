// Stand-in for the Twitter service: login succeeds locally and posts are only logged; nothing leaves the machine.
using UnityEngine;

public class TwitterManager : Singleton<TwitterManager>
{
    // Readable state for the host and tests; the game itself listens to no Twitter result.
    public bool isLoggedIn { get; private set; }

    public void Login()
    {
        isLoggedIn = true;
    }

    /// <summary>
    /// Logs in first when needed, as the service would ask to.
    /// </summary>
    public void PostImage()
    {
        if (!isLoggedIn)
        {
            Login();
        }
        Debug.Log("Twitter: image post kept on this machine");
    }
}
