namespace GoogleMobileAds.Common
{
    // This interface provides all methods necessary to access the Mobile Ads SDK
    public interface IMobileAdsClient
    {
        // Used to initialize the application with app ID.
        void Initialize(string appId);

        // Sets the volume scale for all applications.
        void SetApplicationVolume(float volume);

        // Sets the mute state for all applications.
        void SetApplicationMuted(bool muted);
    }
}
