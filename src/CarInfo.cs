using UnityEngine;

//每一辆车的基本信息配置
[System.Serializable]
public class CarInfo
{

    //车ID
    [SerializeField]
    public int Id;

    //车name
    [SerializeField]
    public string Name;

    //车速度
    [SerializeField]
    public int Speed;

    //车价格
    [SerializeField]
    public int Price;

    //完成该车的收益
    [SerializeField]
    public int Reward;

    //是否解锁  0 未解锁
    [SerializeField]
    public int State;

}
