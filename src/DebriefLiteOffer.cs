/*
 * Controls two offer panels on a debrief screen, a gambling offer and a rewarded-video offer.
 * Awake registers the first instance in the static field and hides both panels; ShowOffers then
 * activates the requested ones, putting a single panel on the middle line and a pair on the top
 * and bottom lines. Removing the video panel moves a shown gambling panel back to the middle. Each
 * button handler acts at most once per component, and only while no NavigationPopup instance
 * exists; gambling switches to the Gamble scene and stops ambient audio, while video requests a
 * rewarded ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DebriefLiteOffer : MonoBehaviour
{
    public static DebriefLiteOffer instance;

    //Objects
    public GameObject gamblingOfferObject = null;
    public GameObject videoOfferObject = null;

    //Some transforms
    public Vector3 lineTopPosition;
    public Vector3 lineMiddlePosition;
    public Vector3 lineBottomPosition;

    private bool isGambleShown = false;
    private bool isVideoShown = false;

    private bool isGamblingButtonPressed = false;
    private bool isVideoButtonPressed = false;

    private void Awake()
    {
        Singleton();
        Hide();
    }

    private void Singleton()
    {
        // Only the first instance is kept; later ones still run but leave the static reference on
        // the first.
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Hide()
    {
        HideGamblingOffer();
        HideVideoOffer();
    }

    private void HideGamblingOffer()
    {
        gamblingOfferObject.SetActive(false);
    }

    private void HideVideoOffer()
    {
        videoOfferObject.SetActive(false);
    }

    public bool IsGambleShown()
    {
        return isGambleShown;
    }

    public void ShowOffers(bool _showGamblingOffer, bool _showVideoOffer)
    {
        bool bothOffers = false;

        if (_showGamblingOffer && _showVideoOffer)
        {
            bothOffers = true;
        }

        if (_showGamblingOffer)
        {
            RectTransform rt = gamblingOfferObject.GetComponent<RectTransform>();

            gamblingOfferObject.SetActive(true);

            // Example: ShowOffers(true, false) puts the gambling panel on lineMiddlePosition,
            // while ShowOffers(true, true) puts it on lineTopPosition and the video panel on
            // lineBottomPosition.
            Vector3 setPos = lineMiddlePosition;
            if (bothOffers)
            {
                setPos = lineTopPosition;
            }

            // anchoredPosition is a Vector2, so the z of the stored Vector3 is dropped.
            rt.anchoredPosition = setPos;

            isGambleShown = true;
        }

        if (_showVideoOffer)
        {
            RectTransform rt = videoOfferObject.GetComponent<RectTransform>();

            videoOfferObject.SetActive(true);

            Vector3 setPos = lineMiddlePosition;
            if (bothOffers)
            {
                setPos = lineBottomPosition;
            }

            rt.anchoredPosition = setPos;

            isVideoShown = true;
        }
    }

    public void DestroyVideoOffer()
    {
        videoOfferObject.SetActive(false);
        RealignGamblingOffer();
    }

    private void RealignGamblingOffer()
    {
        // Only moves the gambling panel if ShowOffers activated it.
        if (isGambleShown)
        {
            RectTransform rt = gamblingOfferObject.GetComponent<RectTransform>();

            rt.anchoredPosition = lineMiddlePosition;
        }
    }

    public void OnVideoButton()
    {
        // The flag is set before the ad call, so repeated taps request at most one video.
        if (!isVideoButtonPressed && !IsNavigationPopupActive())
        {
            isVideoButtonPressed = true;
            Debug.Log("On Video Button");
            ShowVideo();
        }
    }

    private void ShowVideo()
    {
        // Without an AdsManager the tap is consumed but no ad is requested.
        if (AdsManager.instance != null)
        {
            AdsManager.instance.ShowRewardedVideo();
        }
    }

    public void OnGamblingButton()
    {
        if (!isGamblingButtonPressed)
        {
            if (!IsNavigationPopupActive())
            {
                isGamblingButtonPressed = true;
                GoToGamble();
                StopGameplayAmbient();
            }
            // Logged on every tap until the gamble starts, including taps blocked by a popup.
            Debug.Log("On Gambling Button");
        }
    }

    private void GoToGamble()
    {
        TransitionController.Instance.SwitchScene(Scenes.Gamble);
    }

    private void StopGameplayAmbient()
    {
        AudioController.instance.StopGameplayAmbient();
    }

    private bool IsNavigationPopupActive()
    {
        // Any existing NavigationPopup instance counts as active; its visibility is not checked.
        if (NavigationPopup.instance != null)
        {
            return true;
        }

        return false;
    }

    void Start()
    {
    }
}
