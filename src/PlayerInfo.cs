/*
 * Holds the player's coins, current level id and chosen car id. Every property setter writes the
 * whole object as JSON to PlayerPrefs under Common.ST_PlayerInfo, so each assignment is saved at
 * once. Assigning a private field directly inside the class skips that save.
 */
using UnityEngine;

//玩家信息  金币 、关卡 、车辆
 [System.Serializable]
    public class PlayerInfo
    {
    [SerializeField]

    private int _coins;
    public int Coins
    {
        get { return _coins; }
        // Assigning an unchanged value still rewrites the stored JSON.
        set { _coins = value;
            PlayerPrefs.SetString(Common.ST_PlayerInfo, JsonUtils.ToJson(this));
        }
    }

    [SerializeField]
    private int _curLevelId;
    /// <summary>
    /// 当前关卡数
    /// </summary>
    public int CurLevelId
    {
        get { return _curLevelId; }
        set
        {
            _curLevelId = value;
            PlayerPrefs.SetString(Common.ST_PlayerInfo, JsonUtils.ToJson(this));
        }
    }

    
    [SerializeField]
    private int _carId;

    public int CarId
    {
        get { return _carId; }
        set
        {
            _carId = value;
            Debuger.Log(JsonUtility.ToJson(this));
            PlayerPrefs.SetString(Common.ST_PlayerInfo, JsonUtils.ToJson(this));
        }
    }
 
}
