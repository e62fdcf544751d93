/*
 * Object that survives scene loads. It caps the frame rate at 60, turns logging off and loads the
 * Main scene on start. GameController registers itself here, and GameOver forwards to its police
 * call-out when a controller exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

  [HideInInspector]
  public GameController gameController;

  void Awake()
  {
    GameObject.DontDestroyOnLoad(this.gameObject);

    Application.targetFrameRate = 60;
    Debuger.EnableLog = false;
  }

	// Use this for initialization
	void Start () {

	  SceneManager.LoadScene("Main");


	}

  /// <summary>
  /// 每点击一次死亡按钮，调整一次警车的位置
  /// </summary>
  public void GameOver()
	{

    if (gameController)
    {
      gameController.CallOutPoliceCar();
    }

	}


}
