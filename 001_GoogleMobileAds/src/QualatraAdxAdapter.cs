// The ADX banner: Google's ad exchange, served through the same banner client as AdMob.
public class QualatraAdxAdapter : QualatraAdMobAndroidIOSAdapter {
}
