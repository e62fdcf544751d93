using UnityEngine;

public class NativeClass
{
  private static string JAVA_CLASS = "com.jni.CallbackHelper";

  private static string getLocaltionName(BannerLocation location){

    switch (location)
    {
      case BannerLocation.HomeBanner:
        return "Home";
      case BannerLocation.GameBanner:
        return "Game";
      default:
        return "default";

	  }

	}

  static public void ShowBanner(BannerLocation location)
	{
	  Debuger.Log("ShowBanner:" + getLocaltionName(location));

	  #if UNITY_ANDROID
	  using AndroidJavaClass jc = new AndroidJavaClass(JAVA_CLASS);
    jc.CallStatic("showBanner",getLocaltionName(location));
	  #endif
	}

  static public void HideBanner(BannerLocation location)
  {
    Debuger.Log("HideBanner:" + getLocaltionName(location));

    #if UNITY_ANDROID
	  using AndroidJavaClass jc = new AndroidJavaClass(JAVA_CLASS);
    jc.CallStatic("hideBanner",getLocaltionName(location));
    #endif
  }

  static public void ShowInterstitialAd()
  {
    Debuger.Log("ShowInterstitialAd");

    #if UNITY_ANDROID
	  using AndroidJavaClass jc = new AndroidJavaClass(JAVA_CLASS);
    jc.CallStatic("showInterstitialAd");
    #endif
  }

  static public void GameExit()
  {

    Debuger.Log("GameExit");
    #if UNITY_ANDROID
	  using AndroidJavaClass jc = new AndroidJavaClass(JAVA_CLASS);
    jc.CallStatic("gameExit");
    #endif


  }
}
