// Stand-in for the Google Mobile Ads SDK: an ad request, built as the SDK builds one.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }
}
