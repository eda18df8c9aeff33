// Stand-in for the interstitial ad plugin: with no ad network here it shows nothing.
public class AdmobVNTIS_Interstitial
{
    public void showInterstitial() { }
}
