/*
 * Native ad types; CustomTemplate is the only member, with value zero.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
