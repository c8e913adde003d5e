/*
 * Native ad kinds; CustomTemplate is the only value and is zero.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0,
    }
}
