/*
 * Key names for stored settings; PlayerInfo saves its JSON under ST_PlayerInfo.
 */
using UnityEngine;

public static class Common
{
    public static string ST_DebugEnable = "DebugEnable";

    public static string ST_FirstGame = "FirstGame";

    public static string ST_PlayerInfo = "PlayerInfo";

    public static string ST_AudioOn = "AudioOn"; //记录是否开启音效

    public static string ST_CarInfo = "CarInfo";

    public static string ST_LevelInfo = "LevelInfo";
}
