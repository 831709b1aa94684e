// The house banner: a local texture, shown when no network can be had.
public class QualatraHouseAd : QualatraBanner {

    protected override bool worksOffline { get { return true; } }
}
