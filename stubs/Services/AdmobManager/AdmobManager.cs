// Stand-in for the AdMob banner service: keeps the banner's shown/hidden state only; nothing leaves the machine.
using UnityEngine;

public class AdmobManager : Singleton<AdmobManager>
{
    public bool isBannerShown { get; private set; }
    public bool isBannerAtBottom { get; private set; }

    /// <summary>
    /// No banner once ads are turned off in the save (a purchase does that).
    /// </summary>
    public void ShowBannerAd(bool isBottom)
    {
        DataManager dataManager = Singleton<DataManager>.Instance;
        if (dataManager != null && !dataManager.isAd)
        {
            return;
        }
        isBannerShown = true;
        isBannerAtBottom = isBottom;
    }

    public void HideBannerAd()
    {
        isBannerShown = false;
    }
}
