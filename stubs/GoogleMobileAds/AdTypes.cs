// Stand-in for the ads plug-in's request and size types, which the client interfaces name; they carry nothing here.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}
