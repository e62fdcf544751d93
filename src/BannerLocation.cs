//广告条的位置
public enum BannerLocation
{
  /// <summary>
  /// With no values given, HomeBanner is 0 and GameBanner is 1.
  /// </summary>
  HomeBanner,
  GameBanner
}
