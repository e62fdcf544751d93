/*
 * Runs the parking attempts of one level in the Game scene. Start loads the current level, places
 * the first road piece, the police car and the player's car, registers itself with GameManager,
 * and shows the score panel with the pass score. Pressing the mouse turns the car toward the side
 * of the road's parking place; releasing brakes and sets isParking, which stops input.
 * CheckGameOver scores the stop by the car's angles: a good stop adds points and either passes the
 * level or spawns a new car. Any failure sends the police car, whose arrival in FixedUpdate ends
 * the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

  [HideInInspector]
  public CarController carController;

  public ParkingEffect ParkingEffect;

  public CorectParkPlaceTag corectParkPlaceTag;

	public Camera  mainCamera;

	public GameOverPanel gameoverPanel;

  public GameScorePanel gameScorePanel;

  public RewardScore rewardScore;

	private Rigidbody PoliceCarRig;

	private bool isCallOutPolice;
	private bool _isParking;

  /// <summary>
  /// While true, Update ignores input. It is cleared only after a correct park that did not finish
  /// the level.
  /// </summary>
  public bool isParking
  {
    get { return _isParking; }
    set {
      _isParking = value;
      Debuger.Log("isParking = " + _isParking);
    }
  }

  private int scoreTarget;

  private int curScore;

  private LevelData levelData;

  public Rode curRode;

  private AudioController PoliceAudioController;

  /// <summary>
  /// Set by GameOver and PassCorectParkPlace. Once true, Update ignores all input.
  /// </summary>
  public bool isGameOver = false;


	// Use this for initialization
	void Start () {

    if (UnitZ.dataManager)
    {
      // levelData is set only when dataManager exists. The PassScore read at the end of Start sits
      // under the same check.
      levelData = UnitZ.dataManager.GetLeveDataById(UnitZ.dataManager.playerInfo.CurLevelId);
    }


    if (UnitZ.rodeManager)
    {
      // Builds three road pieces, then activates one at the origin with its side items.
      UnitZ.rodeManager.CrateRodes(3);
      Rode tmpRode = UnitZ.rodeManager.GetOneRode();
      tmpRode.gameObject.SetActive(true);
      tmpRode.transform.position = Vector3.zero;
      tmpRode.CreateSideItems();
    }

	  if (UnitZ.carManager && !PoliceCarRig)
	  {


	    GameObject PoliceCar = UnitZ.carManager.GetPoliceCar();

	    if (PoliceCar)
	    {
	      PoliceCarRig = PoliceCar.GetComponent<Rigidbody>();
	      // The police car waits off to the side at (-20, 1, -10). CallBackPoliceCar returns it to
	      // the same spot.
	      PoliceCar.transform.position = new Vector3(-20,1,-10);

	      PoliceAudioController = PoliceCarRig.GetComponentInChildren<AudioController>();

	    }


	  }


    if (UnitZ.gameManager)
    {
      // Lets FollowCamera and GameManager reach this controller and its car.
      UnitZ.gameManager.gameController = this;
    }


	  CreateCar();

    gameoverPanel.gameObject.SetActive(false);
    gameScorePanel.gameObject.SetActive(true);

    if (UnitZ.dataManager)
    {
      scoreTarget = levelData.PassScore;
      gameScorePanel.InitPanel(levelData.PassScore, 0.15f, 0.55f, 1);

    }


  }

	void OnDestroy()
	{
    if (UnitZ.rodeManager)
    {
      UnitZ.rodeManager.ClearAllRode();

    }

    if (UnitZ.carManager)
    {
      UnitZ.carManager.ClearPool();
    }

	}

	private void CreateCar()
	{

    //创建自己的车
    if (UnitZ.dataManager)
    {

      int selectedCarId = UnitZ.dataManager.playerInfo.CarId;
      if (UnitZ.carManager)
      {
        carController = UnitZ.carManager.GetCarById(selectedCarId);
        if (carController)
        {
          // The new car starts at x 0, height 1, level with the camera's z.
          carController.transform.position = new Vector3(0, 1, mainCamera.transform.position.z);

        }

      }

    }

  }


	// Update is called once per frame
	void Update () {

	  if (isParking || isGameOver)
	  {
	    return;
	  }

	  //按下左键转弯
	  if (Input.GetMouseButtonDown(0) && carController)
	  {

	    // The turn direction follows the sign of the parking place's x: positive gives rotateDir
	    // 1, zero or negative gives -1.
	    if (curRode.ParkingPlace.transform.position.x > 0)
	    {
	      //自己的停车位置在右边
	      carController.rotateDir = 1;
	    }
	    else
	    {
	      //自己的停车位置在左边
	      carController.rotateDir = -1;
	    }

	    carController.Moving = false;
	    carController.Turning = true;
	    carController.Stoping = false;

	  }

	  //抬起左键，刹车
	  if (Input.GetMouseButtonUp(0) && carController)
	  {
	    // Releasing commits the attempt, and input stays blocked until CheckGameOver clears
	    // isParking.
	    isParking = true;

	    carController.Moving = false;
	    carController.Turning = false;
	    carController.Stoping = true;
	  }
	}

	void FixedUpdate(){

	  if (isCallOutPolice)
	  {
	    // Lerp moves the police car a fixed share of the remaining gap each physics step, so it
	    // slows as it nears. With speed 5 and a 0.02 s step, that share is 10%.
	    PoliceCarRig.MovePosition(Vector3.Lerp(PoliceCarRig.position, policeCarDestination, Time.deltaTime * policeCarSpeed));

	    // Within 1 unit on z, police clip 0 is played. Within 0.1, the chase flag is cleared
	    // before GameOver, so GameOver runs once.
	    if (Mathf.Abs(PoliceCarRig.position.z - policeCarDestination.z) < 1)
	    {

	      //临近的时候再开始播放音乐，
	      if (PoliceAudioController)
	      {

	        PoliceAudioController.PlayAudioByIndex(0, false);
	      }

	    }

	    if (Mathf.Abs(PoliceCarRig.position.z - policeCarDestination.z) < 0.1f)
	    {
	      isCallOutPolice = false;
	      GameOver();
	    }


	  }

	}

	Vector3 policeCarDestination = Vector3.zero;
	public float policeCarSpeed = 5;

	/// <summary>
	/// 呼叫警车
	/// </summary>
	public void CallOutPoliceCar()
	{
	  // The int overload of Random.Range excludes the maximum, so the lane x is -2, -1, 0 or 1.
	  int ranX = Random.Range(-2, 2);
	  // The police start 90 units ahead of the camera and drive to 10 units ahead of the player's
	  // car.
	  Vector3 policeCarPos = new Vector3(ranX, 1, mainCamera.transform.position.z + 90);
	  Vector3 _policeCarDestination = new Vector3(ranX, 1, carController.transform.position.z + 10);

	  isCallOutPolice = true;

	  if (PoliceCarRig)
	  {
	    PoliceCarRig.position = policeCarPos;
	    policeCarDestination = _policeCarDestination;
	  }

	  //删除汽车
	  carController.gameObject.tag = "DeadPoint";
    //拖尾特效
    carController.ForkParticle.Stop();


	  // Destroys only the CarController component. The car object stays in the scene, tagged
	  // DeadPoint.
	  GameObject.Destroy(carController);
	  carController = null;


	}


	//召回警车
	public void CallBackPoliceCar(){
    isCallOutPolice = false;
    PoliceCarRig.position = new Vector3(-20,1,-10);
	}


  /// <summary>
  /// 验证是否停车成功
  /// </summary>
  /// <returns></returns>
  public void CheckGameOver()
  {

    //按分钟判断是否成功停车
    if (carController != null && carController.inParkingArea && !carController.inNoParkArea)
    {

      Vector3 angle = carController.transform.localRotation.eulerAngles;

      Debuger.Log("停车角度++++");
      Debuger.Log(angle);

      //如果角度超过180，炸掉90之后的，需要注意0的位置
      if (angle.x >= 180)
      {
        // Folds angles of 180 or more into tilt size. For example, x of 350 becomes 10, so a
        // 10-degree tilt either way reads as 10.
        angle.x = 360 - angle.x;
      }

      if (angle.z >= 180)
      {
        angle.z = 360 - angle.z;
      }

      //翻车的时候，y的角度就转了360度

      if (angle.x <= 30f && angle.z <= 30f)
      {
        //判断y轴位置，停车位子在0位置左右30度

        float tmpAngle = Mathf.Abs(angle.y - 180);

        // tmpAngle is how far y is from 180. Below 10, 15 and 20 degrees, earnScore is multiplied
        // by 6, 3 and 1. For example, y 172 gives 8, so earnScore 5 becomes 30. Twenty or more
        // counts as a wrong angle.
        bool isCorrectPos = false;

        int tmpScore = 0;

        if (carController)
        {
          tmpScore = carController.earnScore;
        }
        

        string tmpDescStr = null;

        int _effAudioIdx = -1;


        if (tmpAngle < 10)
        {
          Debuger.Log("perfect");
          isCorrectPos = true;
          //计算分数
          tmpScore *= 6;

          // Only the perfect band sets a description; the others pass null to rewardScore.Show.
          tmpDescStr = "PERFACT";

          _effAudioIdx = 4;

        }
        else if (tmpAngle < 15)
        {
          Debuger.Log("good");
          isCorrectPos = true;
          tmpScore *= 3;
          _effAudioIdx = 3;

        }
        else if (tmpAngle < 20)
        {
          Debuger.Log("nice");
          isCorrectPos = true;
          tmpScore *= 1;
          _effAudioIdx = 3;


        }


        if (isCorrectPos)
        {

          Debuger.Log("正确停车");

          //播放音效

          if (carController && carController.audioController)
          {

            // Plays clip 4 for perfect and clip 3 for good and nice.
            carController.audioController.PlayAudioByIndex(_effAudioIdx, false);

          }

          //显示特效
          //计算分数
          if (gameScorePanel)
          {
            gameScorePanel.AddCoins(tmpScore);
          }



          //显示得分的坐标转换
          if (rewardScore)
          {
            // The car's screen position, raised 80 pixels, places the floating reward text.
            Vector3 worldPos = mainCamera.WorldToScreenPoint(carController.transform.position);
            rewardScore.gameObject.SetActive(true);
            rewardScore.transform.position = worldPos + Vector3.up * 80;
            rewardScore.Show(tmpScore, tmpDescStr);


          }

          //规正显示
          if (ParkingEffect)
          {
            ParkingEffect.transform.position = carController.transform.position;
            ParkingEffect.ShowEffect();

          }

          //显示得分文本

          curScore += tmpScore;
          // curScore adds up over every car in this level, and reaching the pass score ends the
          // level.
          if (curScore >= scoreTarget)
          {
            Debuger.Log("完成关卡");

                  //修改玩家数据
            if (UnitZ.dataManager)
            {

              // Marks this level passed with 3 stars and unlocks the next with 0 stars. After the
              // last level, the second call finds no entry and does nothing.
              UnitZ.dataManager.SetLevelState(UnitZ.dataManager.playerInfo.CurLevelId, 1, 3);
              //游戏
              UnitZ.dataManager.SetLevelState(UnitZ.dataManager.playerInfo.CurLevelId + 1, 1, 0);
              UnitZ.dataManager.playerInfo.CurLevelId++;
              // The whole level score, not just this car's, is added to the player's coins.
              UnitZ.dataManager.playerInfo.Coins += curScore;

            }

            GameOver(true);
            return;

          }
          else
          {

            //删除小车
            if (carController)
            {
              // The car object is destroyed 3 seconds later through DelayDestroy. The controller
              // component is removed now and the reference cleared before CreateCar replaces it.
              carController.GetComponent<DelayDestroy>().ActiveTimer(3);
              carController.gameObject.tag = "DeadPoint";
              GameObject.Destroy(carController);
              carController = null;

            }


            CreateCar();

            isParking = false;


            if (curRode.ParkingPlace)
            {
              // Hides this road's parking place once it has been used.
              curRode.ParkingPlace.gameObject.SetActive(false);
            }

          }


        }
        else
        {

          Debuger.Log("停车角度不对");

          //已经进去停车场了，停车角度不对
          if (carController && carController.audioController)
          {

            carController.audioController.PlayAudioByIndex(5, false);

          }

          CallOutPoliceCar();

        }

      }
      else
      {

        Debuger.Log("翻车了");
        //翻车了
        CallOutPoliceCar();

      }


    }
    else
    {

      //没有停到停车场等等
      Debuger.Log("没有停到指定区域");

      CallOutPoliceCar();

    }

  }

	/// <summary>
	/// levelPass only decides whether the next-level button shows. The panel also reads
	/// levelData.LevelId.
	/// </summary>
	public void GameOver(bool levelPass = false)
	{
	  isGameOver = true;

    if (gameScorePanel)
    {
      gameScorePanel.gameObject.SetActive(false);
    }

    if (gameoverPanel)
    {
      gameoverPanel.gameObject.SetActive(true);

      gameoverPanel.InitPanel(levelData.LevelId, scoreTarget, curScore, levelPass);

	  }
	}

	public void PassCorectParkPlace(){

	  if (corectParkPlaceTag != null)
	  {
	    corectParkPlaceTag.transform.position = this.curRode.ParkingPlace.transform.position;
	    corectParkPlaceTag.gameObject.SetActive(true);
	  }

    // Blocks input at once and drops the car reference. The game-over panel follows one second
    // later through Invoke.
    isGameOver = true;
    carController = null;
    Invoke("PassCorectParkPlaceOver",1);
  }

  private void PassCorectParkPlaceOver(){
    GameOver();
  }





}
