/*
 * Opens the Facebook page through Application.OpenURL.
 */
using UnityEngine;

public static class CUtils
{
    public static void LikeFacebookPage()
    {
        Application.OpenURL("https://links.example/facebook");
    }
}
