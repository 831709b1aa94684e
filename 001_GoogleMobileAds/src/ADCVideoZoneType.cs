/// <summary>
/// Kinds of video ad zone, with None as zero.
/// </summary>
public enum ADCVideoZoneType
{
    None = 0,
    Interstitial = 1,
    V4VC = 2,
}
