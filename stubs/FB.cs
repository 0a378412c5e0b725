// Stand-in for the Facebook SDK's FB: no social service is reached; each call prints one line
// naming it.
using UnityEngine;

public static class FB
{
    public static void Init(object onInitComplete, object onHideUnity, object authResponse)
    {
        Debug.Log("FB.Init");
    }

    // Prints the post's caption and description.
    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
        string picture, string mediaSource, string actionName, string actionLink, string reference,
        object properties, object callback)
    {
        Debug.Log("FB.Feed: " + linkCaption + ": " + linkDescription);
    }
}
