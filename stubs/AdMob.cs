// Stand-in for the AdMob plug-in (SA_Singleton, AndroidAdMobController and its banner): no ads are
// fetched or shown; it counts the interstitials and keeps whether the banner is up.
public class SA_Singleton<T> where T : class, new()
{
    static T _instance;
    public static T instance => _instance ??= new T();
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public int interstitialsShown;
    public void ShowInterstitialAd() => interstitialsShown++;
    public GoogleMobileAdBanner CreateAdBanner() => new GoogleMobileAdBanner();
}

public class GoogleMobileAdBanner
{
    public bool visible = true;
    public void Hide() => visible = false;
}
