/*
 * Pops up a reward score with an optional greeting, scaling up, then shrinking, then hiding its
 * object. Callers must activate the object before calling Show.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RewardScore : MonoBehaviour
{
    public Text ScoreTxt;
    public Text GreetTxt;

    /// <summary>
    /// A null greet hides the greeting; a given one shows it again.
    /// </summary>
    public void Show(int score, string greet)
    {
        if (greet == null)
            GreetTxt.gameObject.SetActive(false);
        else
        {
            GreetTxt.gameObject.SetActive(true);
            GreetTxt.text = greet;
        }
        
        ScoreTxt.text = "+ " + score.ToString();

        // Scales to 1.5 over 0.2 s, then to 0.2 over 0.8 s with InBack, then deactivates.
        Sequence seq = DOTween.Sequence();
        seq.Append(transform.DOScale(1.5f, 0.2f));
        seq.Append(transform.DOScale(0.2f, 0.8f).SetEase(Ease.InBack));
        seq.AppendCallback(()=> { gameObject.SetActive(false); });
    }

    private void Awake()
    {
        // Starting at 0.2 makes the first tween grow from small.
        transform.localScale = new Vector3(0.2f, 0.2f, 1);
    }
}
