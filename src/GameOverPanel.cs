/*
 * End-of-level panel. InitPanel fills in the level, target and score, and enabling the panel
 * requests an interstitial ad. After one second, Update counts the score label up toward the final
 * score, and a progress slider follows the count. Buttons load the Game or Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameOverPanel : MonoBehaviour {

  public Text LevelLabel;

  public Text TargetScoreLabel;

  public Text CurScoreLabel;

  public SliderBar sliderBar;

  public GameObject nextLevelBtn;

  private int LevelId;

  private int TargetScore;

  private int CurScore;

  private int CurScoreTmp;

  private bool runAction;

  void OnEnable()
  {

    Invoke("RunAction",1);

    NativeClass.ShowInterstitialAd();

  }

  void RunAction(){
    runAction = true;
  }

	// Update is called once per frame
	void Update () {

	  if (runAction)
	  {
	    // Ceil makes each step rise by at least one while below the target, so the count reaches
	    // CurScore exactly instead of stalling. For example, counting from 0 toward 100 at 60 fps,
	    // the first frame shows 9.
	    CurScoreTmp = (int) Mathf.Ceil(Mathf.Lerp(CurScoreTmp, CurScore, Time.deltaTime * 5));
	    CurScoreLabel.text = CurScoreTmp.ToString();

	    if (sliderBar)
	    {
	      sliderBar.SetValue(CurScoreTmp);
	    }
    }

  }

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="levelId">Level identifier.</param>
	/// <param name="targetScore">Target score.</param>
	/// <param name="curScore">Current score.</param>
	/// <param name="levelPass">是否通关</param>
  public void InitPanel(int levelId, int targetScore, int curScore, bool levelPass = false )
  {
    LevelId = levelId;
    TargetScore = targetScore;
    CurScore = curScore;

    // Level ids start at 0 but are shown starting from 1.
    LevelLabel.text = (levelId + 1).ToString();
    TargetScoreLabel.text = targetScore.ToString();
    CurScoreLabel.text = "0";

    // The next-level button appears only when the level was passed.
    nextLevelBtn.SetActive(levelPass);

  }

  public void OnButtonClicked(string name)
	{
	  if (name == "AD")
	  {
	    // Reloads the Game scene at playerInfo.CurLevelId, which has already moved to the next
	    // level after a pass.
	    SceneManager.LoadScene("Game");
	  }
	  else if(name == "Exit")
	  {

	    SceneManager.LoadScene("Main");
	  }
	  
	}
}
