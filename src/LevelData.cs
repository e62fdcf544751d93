using UnityEngine;

//每一关的数据
[System.Serializable]
public class LevelData
{
    //关卡ID
    [SerializeField]
    public int LevelId;

    //通关所需要的分数
    [SerializeField]
    public int PassScore;

    //得到的星星数
    [SerializeField]
    public int StarsCount;

    //关卡状态
    [SerializeField]
    public int State;

}
