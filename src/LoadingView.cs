/*
 * Loading overlay. On show it picks a hint, schedules a banner ad and fades a black image and the
 * hint text in. On hide it waits a second, hides the banner and fades both out. The fade runs in a
 * coroutine beside the base view's show or hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingView : BaseView
{
    public SpriteRenderer blackImage;
    public float fadeTime;
    public string[] hints;
    public tk2dTextMesh hintText;

    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }

    public override void ShowView(float delayTime = 0)
    {
        base.ShowView(delayTime);
        RewriteHint();
        StartCoroutine(AnimateBlackImageAlpha());
    }

    public override void ShowView(System.Action<int> callback, float delayTime = 0)
    {
        base.ShowView(callback, delayTime);
        RewriteHint();
        StartCoroutine(AnimateBlackImageAlpha());
    }

    public override void HideView(float delayTime = 0)
    {
        base.HideView(delayTime);
        StartCoroutine(AnimateBlackImageAlpha(true));
    }

    public override void HideView(System.Action<int> callback, float delayTime = 0)
    {
        base.HideView(callback, delayTime);
        StartCoroutine(AnimateBlackImageAlpha(true));
    }

    private void RewriteHint()
    {
        // A random hint appears only once level 3 is unlocked; otherwise the text is cleared.
        // Random.Range with ints excludes the upper bound, so the index stays inside hints.
        if (!Singleton<DataManager>.Instance.GetLevelData(3).isLock)
        {
            hintText.text = hints[Random.Range(0, hints.Length)];
        }
        else
        {
            hintText.text = string.Empty;
        }
    }

    private IEnumerator AnimateBlackImageAlpha(bool isFadeIn = false)
    {
        // isFadeIn is true when HideView calls this; the code then waits one second and takes
        // alpha from 1 down to 0.
        if (isFadeIn)
        {
            yield return new WaitForSeconds(1);
        }
        if (isFadeIn)
        {
        Singleton<UIManager>.Instance.HideBannderAd();
        }
        else
        {
            Singleton<UIManager>.Instance.ShowBannerAdsBySomeDelay(fadeTime + 0.1f, false);
        }
        float i = 0.0f;
        // i climbs by deltaTime / fadeTime each frame, so fadeTime 0.5 ends after about half a
        // second; Lerp clamps, so a last step past 1 still lands on the end alpha.
        float rate = 1.0f / fadeTime;
        // Only alpha changes; the RGB values of both colors are kept.
        Color imageColor = blackImage.color;
        Color hintColor = hintText.color;

        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            if (isFadeIn)
            {
                imageColor.a = Mathf.Lerp(1, 0, i);
                hintColor.a = Mathf.Lerp(1, 0, i);
                blackImage.color = imageColor;
                hintText.color = hintColor;
            }
            else
            {
                imageColor.a = Mathf.Lerp(0, 1, i);
                hintColor.a = Mathf.Lerp(0, 1, i);
                blackImage.color = imageColor;
                hintText.color = hintColor;
            }
            yield return 0;
        }
    }
}
