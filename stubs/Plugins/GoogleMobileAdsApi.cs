// Stand-in for the Google Mobile Ads plug-in's request and size types (GoogleMobileAds.Api): only
// the parameter types of the part's ad client interfaces, empty.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdSize { }
}
