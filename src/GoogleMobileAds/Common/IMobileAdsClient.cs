namespace GoogleMobileAds.Common
{
    // This interface is required to allow communication with the Google Mobile
    // Ads SDK.
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        /// <summary>
        /// Volume and muting are set separately on the client.
        /// </summary>
        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        void SetiOSAppPauseOnBackground(bool pause);
    }
}
