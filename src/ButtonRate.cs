/*
 * Button click handlers: each opens an external page, via Application.OpenURL or a CUtils helper,
 * and then plays the default button sound through the shared Sound instance.
 */
using UnityEngine;

public class ButtonRate : MonoBehaviour
{
    public void OnClickRate()  
    { 
        Application.OpenURL("https://links.example/rate");
        Sound.instance.PlayButton(Sound.Button.Default);
    }

    public void OnClicLike()
    {
        CUtils.LikeFacebookPage();
        Sound.instance.PlayButton(Sound.Button.Default);
    }

    public void OnClicPolicy()
    {
        Application.OpenURL("https://links.example/policy");
        Sound.instance.PlayButton(Sound.Button.Default);
    }
}
