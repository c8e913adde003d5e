// Stand-in for the Google Mobile Ads plug-in: the types that src/GoogleMobileAds names, so it compiles.
// There is no ad service.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize { }

    public class CustomNativeTemplateAd { }
}
