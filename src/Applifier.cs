/*
 * Tracks reward-video state in two flags that private handlers flip in pairs (open/close,
 * available/fetch-failed) and exposes them read-only through properties, while video completion is
 * passed on to a static event.
 */
using UnityEngine;

public class Applifier
{
    public const string defaultZoneID = "defaultVideoAndPictureZone";

    #region Member Variable
    private bool m_isOpen;
    private bool m_isCampaignsAvailable;
    #endregion

    #region Delegate
    /// <summary>
    /// Starts with an empty delegate, so raising it in OnImpactVideoCompleted needs no null check
    /// even when nothing has subscribed.
    /// </summary>
    public static event System.Action<string, bool> VideoCompleteDelegate = delegate (string rewardItemKey, bool skipped) { };
    #endregion

    public void ShowRewardVideo()
    {
    }

    public void ShowRewardVideo(string zoneID)
    {
        
    }

    public void HideRewardVideo()
    {

    }

    private void OnImpactCampaignsAvailable()
    {
        m_isCampaignsAvailable = true;
    }

    private void OnImpactOpen()
    {
        m_isOpen = true;
    }

    private void OnImpactClose()
    {
        m_isOpen = false;
    }

    /// <summary>
    /// Clears the flag that OnImpactCampaignsAvailable sets, so IsCampaignsAvailable follows
    /// whichever of the two handlers ran last.
    /// </summary>
    private void OnImpactCampaignsFetchFailed()
    {
        m_isCampaignsAvailable = false;
    }

    private void OnImpactVideoCompleted(string rewardItemKey, bool skipped)
    {
        VideoCompleteDelegate(rewardItemKey, skipped);
    }

    private void OnImpactVideoStarted()
    {

    }

    #region Property

    public bool IsOpen
    {
        get { return m_isOpen; }
    }

    public bool IsCampaignsAvailable
    {
        get { return m_isCampaignsAvailable; }
    }
    #endregion
}//Applifier
