/*
 * Shows a vertical progress bar with three star markers. Star heights come from ratios mapped into
 * the StarsPos range, the fill height eases toward CurValue / MaxValue each frame, and the stars
 * light by which ratios that fraction reaches. SetValue and InitSlider are the inputs; Update does
 * all drawing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 用于进度条的状态显示
/// </summary>
public class SliderBar : MonoBehaviour
{
    /// <summary>
    /// 三个星级图片
    /// </summary>
    public RectTransform[] stars;
    /// <summary>
    /// 填充了图片 用来标志是否亮起来
    /// </summary>
    public GameObject[] starsFill;
    /// <summary>
    /// 进度条填充图片
    /// </summary>
    public RectTransform fillImg;
    /// <summary>
    /// SetValue keeps this at or below MaxValue, so the fill never overshoots the maximum height.
    /// </summary>
    public float CurValue;
    /// <summary>
    /// 1-3星级的进度比例（0-1)
    /// </summary>

    [Range(0.0f, 1.0f)]
    public float Star1Ratio, Star2Ratio, Star3Ratio;
    /// <summary>
    /// 三个星级位置 y 坐标的最小值(x)与最大值(y)
    /// </summary>
    public Vector2 StarsPos=Vector2.zero;
    /// <summary>
    /// 进度条高度最小值
    /// </summary>
    public float FillImgMinHeight = 66;
    /// <summary>
    /// 进度条高度最大值
    /// </summary>
    public float FillImgMaxHeight = 703;
    public float MaxValue = 100;
    void Awake()
    {
        // Assumes exactly three star fill objects; fewer throws.
        for (int i = 0; i < 3; i++)
        {
            starsFill[i].SetActive(false);
        }
        fillImg.sizeDelta = new Vector2(fillImg.sizeDelta.x, FillImgMinHeight);
    }

    void Start()
    {
        //init stars pos 
        Debuger.Log((StarsPos.y - StarsPos.x) * Star1Ratio + StarsPos.x);
        Debuger.Log((StarsPos.y - StarsPos.x) * Star2Ratio + StarsPos.x);
        Debuger.Log((StarsPos.y - StarsPos.x) * Star3Ratio + StarsPos.x);
        // Star y is linear in the ratio: with StarsPos (0, 600) and ratio 0.5, y is 300.
        stars[0].localPosition = new Vector3(stars[0].localPosition.x, (StarsPos.y - StarsPos.x) * Star1Ratio + StarsPos.x);
        stars[1].localPosition = new Vector3(stars[1].localPosition.x, (StarsPos.y - StarsPos.x) * Star2Ratio + StarsPos.x);
        stars[2].localPosition = new Vector3(stars[2].localPosition.x, (StarsPos.y - StarsPos.x) * Star3Ratio + StarsPos.x);
    }

    /// <summary>
    /// 初始化进度条
    /// </summary>
    /// <param name="maxValue"></param>
    /// <param name="star1Ratio"></param>
    /// <param name="star2Ratio"></param>
    /// <param name="star3Ratio"></param>
    public void InitSlider(float maxValue, float star1Ratio, float star2Ratio, float star3Ratio)
    {
        // Stores the ratios too, so the repositioning in Start gives the same result whichever
        // runs first.
        MaxValue = maxValue;
        Star1Ratio = star1Ratio;
        Star2Ratio = star2Ratio;
        Star3Ratio = star3Ratio;
        stars[0].localPosition = new Vector3(stars[0].localPosition.x, (StarsPos.y - StarsPos.x) * star1Ratio + StarsPos.x);
        stars[1].localPosition = new Vector3(stars[1].localPosition.x, (StarsPos.y - StarsPos.x) * star2Ratio + StarsPos.x);
        stars[2].localPosition = new Vector3(stars[2].localPosition.x, (StarsPos.y - StarsPos.x) * star3Ratio + StarsPos.x);
    }

    public void SetValue(float value)
    {
        CurValue = value;
        // Only the upper bound is clamped; negative values pass through.
        if (CurValue > MaxValue)
        {
            CurValue = MaxValue;
        }
    }

    void Update()
    {
        // Target height is min plus fraction times range; with value 50 of 100, 66 + 0.5 * 637 =
        // 384.5, approached at five times frame time per frame.
        Vector2 sizeDelta = new Vector2(fillImg.sizeDelta.x, Mathf.Lerp(fillImg.sizeDelta.y, (CurValue / MaxValue) * (FillImgMaxHeight - FillImgMinHeight) + FillImgMinHeight, Time.deltaTime * 5));
        fillImg.sizeDelta = sizeDelta;

        // Checked from the highest ratio down, so ratios must ascend; with 0.3, 0.6 and 0.9, a
        // fraction of 0.7 lights two stars.
        if ((CurValue / MaxValue) >= Star3Ratio)
        {
            starsFill[0].SetActive(true);
            starsFill[1].SetActive(true);
            starsFill[2].SetActive(true);
        }
        else if ((CurValue / MaxValue) >= Star2Ratio)
        {
            starsFill[0].SetActive(true);
            starsFill[1].SetActive(true);
            starsFill[2].SetActive(false);
        }
        else if ((CurValue / MaxValue) >= Star1Ratio)
        {
            starsFill[0].SetActive(true);
            starsFill[1].SetActive(false);
            starsFill[2].SetActive(false);
        }
        else
        {
            starsFill[0].SetActive(false);
            starsFill[1].SetActive(false);
            starsFill[2].SetActive(false);
        }
    }
}
