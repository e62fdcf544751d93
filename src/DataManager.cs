/*
 * Loads and saves player progress, the car catalogue and level data in PlayerPrefs as JSON. On
 * first launch, detected by the missing first-game key, Awake parses the two TextAsset configs and
 * copies their raw text into PlayerPrefs. Later launches rebuild the lists from those stored
 * strings, so edits to the config assets no longer reach an existing save. Lookups scan the lists
 * in order by id, and each state change writes the whole list back to its key. UnLockCar deducts
 * coins, marks the car unlocked and posts UnLockCar and UpdateCoin notifications for the UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataManager : MonoBehaviour
{

  public TextAsset LevelDataConfig;

  public TextAsset CarInfoConfig;

  public PlayerInfo playerInfo;

  private List<LevelData> levelDataArray = new List<LevelData>();

  private List<CarInfo> carInfoArray = new List<CarInfo>();

  private bool _audioOn = true;

  /// <summary>
  /// The setter also writes the flag to PlayerPrefs as 1 or 0, so assigning the property saves the
  /// setting.
  /// </summary>
  public bool AudioOn
  {
    get { return _audioOn; }
    set { 
      _audioOn = value;
    
      PlayerPrefs.SetInt(Common.ST_AudioOn,_audioOn?1:0);

    }
  }

	// Use this for initialization
	void Awake () {
	    if(!PlayerPrefs.HasKey(Common.ST_FirstGame)){
        PlayerPrefs.SetString(Common.ST_FirstGame,"FirstGame");

        // Going through the property here, not the field, writes the audio key on first launch.
        AudioOn = true;
	      playerInfo = new PlayerInfo();
	      playerInfo.Coins = 0;
	      playerInfo.CurLevelId = 0;
	      playerInfo.CarId = 0;

        string carInfoStr = CarInfoConfig.text;
        carInfoArray = JsonUtils.ToObject<List<CarInfo>>(carInfoStr);
	      Debuger.Log("汽车数据："+JsonUtils.ToJson(carInfoArray));
        // The raw config text is stored rather than the reserialized list, so the next launch
        // parses the same JSON through the else branch.
        PlayerPrefs.SetString(Common.ST_CarInfo,carInfoStr);

        string levelDataStr = LevelDataConfig.text;
        levelDataArray = JsonUtils.ToObject<List<LevelData>>(levelDataStr);
	      Debuger.Log("关卡数据：" + JsonUtils.ToJson(levelDataArray));
        PlayerPrefs.SetString(Common.ST_LevelInfo,levelDataStr);

    }else{
	      string playerInfoStr = PlayerPrefs.GetString(Common.ST_PlayerInfo);
	      playerInfo = JsonUtils.ToObject<PlayerInfo>(playerInfoStr);

	      // A missing key defaults to 1, which means audio on. The field is assigned directly, so
	      // the setter does not write the value back.
	      _audioOn = PlayerPrefs.GetInt(Common.ST_AudioOn,1) == 1 ? true : false;


	      string carInfoStr = PlayerPrefs.GetString(Common.ST_CarInfo);
	      carInfoArray = JsonUtils.ToObject<List<CarInfo>>(carInfoStr);

	      string levelDataStr = PlayerPrefs.GetString(Common.ST_LevelInfo);
	      levelDataArray =  JsonUtils.ToObject<List<LevelData>>(levelDataStr);

    }

	}

  /// <summary>
  /// Returns the first level whose LevelId matches, or null when none does. SetLevelState relies on
  /// that null to skip unknown ids.
  /// </summary>
  public LevelData GetLeveDataById(int id){

    LevelData resData = null;

    for (int i = 0; i < levelDataArray.Count; i++)
    {
      if (levelDataArray[i].LevelId == id)
      {
        resData = levelDataArray[i];
        break;
      }
    }

    return resData;

  }

  /// <summary>
  /// Changes the shared LevelData object in place, so anyone holding it from GetLeveDataById sees
  /// the new values. An unknown id does nothing.
  /// </summary>
  public void SetLevelState(int id, int state ,int starCount){
    LevelData ld = GetLeveDataById(id);
    if (ld != null)
    {
      ld.State = state;
      ld.StarsCount = starCount;

      PlayerPrefs.SetString(Common.ST_LevelInfo,JsonUtils.ToJson(levelDataArray));

    }
  }

  /// <summary>
  /// Unlike the level lookup, this does not stop at the first match. Every non-null car with the id
  /// is updated, and the full list is rewritten once per match.
  /// </summary>
  public void SetCarStateById(int id ,int state){
    CarInfo carInfo = null;
    for (int i = 0; i < carInfoArray.Count; i++)
    {
      carInfo = carInfoArray[i];
      if(carInfo != null && carInfo.Id == id){

        carInfo.State = state;
        PlayerPrefs.SetString(Common.ST_CarInfo,JsonUtils.ToJson(carInfoArray));
      }
    }


  }

  public CarInfo GetCarInfoById(int id){
    CarInfo resData = null;

    for (int i = 0; i < carInfoArray.Count; i++)
    {
      if (carInfoArray[i] != null && carInfoArray[i].Id == id)
      {
        resData = carInfoArray[i];
        break;
      }
    }

    return resData;

  }

  /// <summary>
  /// 解锁车辆，扣钱
  /// </summary>
  /// <param name="id"></param>
  public void UnLockCar(int id){
    CarInfo tmpCarInfo = GetCarInfoById(id);
    // Requires Coins - Price >= 0. For example, 100 coins with price 100 passes and leaves 0,
    // while price 101 is refused with no event posted.
    if (tmpCarInfo != null && (playerInfo.Coins - tmpCarInfo.Price >= 0))
    {

      playerInfo.Coins -= tmpCarInfo.Price;
      SetCarStateById(id,1);

      // UnLockCar carries the car id under "CarId". UpdateCoin carries no params, so listeners
      // read Coins themselves.
      NotifyEvent e = new NotifyEvent("UnLockCar",this);
      e.Params.Add("CarId",id);
      NotificationCenter.GetInstance().PostNotification(e);

      e = new NotifyEvent("UpdateCoin",this);
      NotificationCenter.GetInstance().PostNotification(e);


    }

  }
}
