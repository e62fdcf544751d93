/*
 * Shows the coin count and feeds it to a progress bar during play. InitPanel sets the level's
 * target, which also caps the shown count, and the game banner is shown on enable and hidden on
 * destroy.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameScorePanel : MonoBehaviour
{
    public Text CoinLabel;
    /// <summary>
    /// 进度条
    /// </summary>
    public SliderBar sliderBar;

    int coinsCount;
    /// <summary>
    /// 每关的目标金额
    /// </summary>
    int targetCoins = 100;

    private void Start()
    {
        coinsCount = 0;
        CoinLabel.text = coinsCount.ToString();
    }

    private void OnEnable()
    {
        NativeClass.ShowBanner(BannerLocation.GameBanner);
    }
    private void OnDestroy()
    {
        NativeClass.HideBanner(BannerLocation.GameBanner);
    }

    /// <summary>
    /// 初始化进度条
    /// </summary>
    /// <param name="maxScore"></param>
    /// <param name="star1Ratio"></param>
    /// <param name="star2Ratio"></param>
    /// <param name="star3Ratio"></param>
    public void InitPanel(int maxScore, float star1Ratio, float star2Ratio, float star3Ratio)
    {
        targetCoins = maxScore;
        sliderBar.InitSlider(maxScore, star1Ratio, star2Ratio, star3Ratio);
    }

    /// <summary>
    /// update 进度条
    /// </summary>
    /// <param name="count"></param>
    public void AddCoins(int count)
    {
        coinsCount += count;
        // The bar receives the raw total before clamping; SliderBar caps it at its own MaxValue.
        sliderBar.SetValue(coinsCount);


        // Example: target 100, count 95, adding 10 gives 105, stored and shown as 100.
        if (coinsCount >= targetCoins)
        {
            coinsCount = targetCoins;
        }
        CoinLabel.text = coinsCount.ToString();
    }
}
