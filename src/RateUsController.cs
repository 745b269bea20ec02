using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts each start of this object in PlayerPrefs and fades in the rate popup once the count
/// passes the threshold; the popup's choices reset or push back that count.
/// </summary>
public class RateUsController : MonoBehaviour
{
    public Button btnYes;
    public Button btnLater;
    public Button btnNever;
    public Button btnMoreApps;
    public Button btnFacebook;
    public Button btnInstagram;

    public CanvasGroup popupCanvasGroup;

    // Number of levels player must complete before the prompt dialog box appears
    public int NumberOfLevelPlayedToShowRateUs = 2;

    public string iOSURL = "itms://itunes.apple.com/#"; //your ios url link
    public string ANDROIDURL = "market://details?id=com.quaritix.candy.cutrope"; //your android url link
    public string MOREAPPSURL = "https://moreapps.example/";


    // Use this for initialization
    void Awake()
    {
        // The popup starts hidden and fully transparent so PromptPopup can fade it in from zero.
        popupCanvasGroup.alpha = 0;
        popupCanvasGroup.gameObject.SetActive(false);
    }

    void Start()
    {

        CheckIfPromptRateDialogue();
    }

    void AddButtonListeners()
    {

        btnYes.onClick.AddListener(OnClickedYes);
        btnLater.onClick.AddListener(OnClickedLater);
        btnNever.onClick.AddListener(OnClickedNever);
        btnMoreApps.onClick.AddListener(OnClickedMoreApps);
        btnFacebook.onClick.AddListener(OnClickedFacebook);
        btnInstagram.onClick.AddListener(OnClickedInstagram);
    }

    void RemoveButtonListeners()
    {
        btnYes.onClick.RemoveListener(OnClickedYes);
        btnLater.onClick.RemoveListener(OnClickedLater);
        btnNever.onClick.RemoveListener(OnClickedNever);
        btnMoreApps.onClick.RemoveListener(OnClickedMoreApps);
        btnFacebook.onClick.RemoveListener(OnClickedFacebook);
        btnInstagram.onClick.RemoveListener(OnClickedInstagram);
    }

    private void OnClickedYes()
    {

#if UNITY_IOS
        Application.OpenURL(iOSURL);
#else
        Application.OpenURL(ANDROIDURL);
#endif
        // A negative count delays the next prompt: with the default threshold of 2, counting up
        // from -48 takes 51 more starts before the popup shows again.
        PlayerPrefs.SetInt("NumberOfLevelPlayedToShowRateUs", -48);

        PlayerPrefs.Save();
        HidePopup();
    }

    private void OnClickedLater()
    {
        // Restarting from 0 shows the popup again on the third start with the default threshold.
        PlayerPrefs.SetInt("NumberOfLevelPlayedToShowRateUs", 0);

        PlayerPrefs.Save();
        HidePopup();
    }

    private void OnClickedNever()
    {

        // From -13 it takes 16 starts to pass the default threshold of 2.
        PlayerPrefs.SetInt("NumberOfLevelPlayedToShowRateUs", -13);

        PlayerPrefs.Save();
        HidePopup();
    }

    private void OnClickedMoreApps()
    {
        Application.OpenURL(MOREAPPSURL);
    }

    private void OnClickedFacebook()
    {
        if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/000000000000000");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/jalrevan");
        }

    }

    private void OnClickedInstagram()
    {
        if (checkPackageAppIsPresent("com.instagram.android"))
        {
            Application.OpenURL("instagram://user?username=jalrevan");
        }
        else
        {
            Application.OpenURL("https://www.instagram.com/jalrevan");
        }
    }

    void CheckIfPromptRateDialogue()
    {
        // This key shares the field's name but holds the running count, not the threshold.
        int levelCount = PlayerPrefs.GetInt("NumberOfLevelPlayedToShowRateUs", 0);

        if (levelCount < 0)
        {
            levelCount += 1;
            Debug.Log("RATE Count <0 +1");
        }
        else
        {
            levelCount += 1;
            Debug.Log("RATE Count >0 +1");
        }

        // While shown, the count is not stored, so the popup appears on every start until Yes,
        // Later or Never writes a new value.
        if (levelCount > NumberOfLevelPlayedToShowRateUs)
        {
            PromptPopup();
        }
        else
        {
            PlayerPrefs.SetInt("NumberOfLevelPlayedToShowRateUs", levelCount);
        }

        PlayerPrefs.Save();
    }

    public void PromptPopup()
    {
        popupCanvasGroup.alpha = 0;
        popupCanvasGroup.gameObject.SetActive(true);
        // Listeners are added only after the one-second fade-in ends, so taps during the fade do
        // nothing.
        StartCoroutine(DoLerpAlpha(popupCanvasGroup, 0f, 1f, 1f, () =>
        {
            AddButtonListeners();

        }));

        Debug.Log("RATE SHOWED");
    }

    void HidePopup()
    {
        // Listeners are removed and the object disabled only after the fade-out finishes.
        StartCoroutine(DoLerpAlpha(popupCanvasGroup, 1f, 0f, 1f, () =>
        {
            popupCanvasGroup.gameObject.SetActive(false);
            RemoveButtonListeners();
        }));
    }

    public IEnumerator DoLerpAlpha(CanvasGroup c, float from, float to, float time, Action callback)
    {
        float timer = 0f;
        c.alpha = from;
        // Mathf.Lerp clamps its factor to 0..1, so an overshooting last frame stays in range; the
        // line after the loop then sets the exact end value.
        while (timer <= time)
        {
            timer += Time.deltaTime;
            c.alpha = Mathf.Lerp(from, to, timer / time);
            yield return null;
        }
        c.alpha = to;
        if (callback != null)
        {
            callback();
        }
    }


    /// <summary>
    /// Asks Android through JNI, so off Android it returns false; it returns true on the first
    /// installed package whose name matches exactly.
    /// </summary>
    private bool checkPackageAppIsPresent(string package)
    {
#if UNITY_ANDROID
        using AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        using AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        using AndroidJavaObject installed = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int count = installed.Call<int>("size");
        for (int i = 0; i < count; i++)
        {
            using AndroidJavaObject packageInfo = installed.Call<AndroidJavaObject>("get", i);
            string packageName = packageInfo.Get<string>("packageName");
            if (packageName.CompareTo(package) == 0)
            {
                return true;
            }
        }
#endif

        return false;
    }

}
