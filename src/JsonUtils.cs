/*
 * Thin static wrapper that routes JSON conversion through LitJson's JsonMapper.
 */
using LitJson;

public class JsonUtils
{
  public static string ToJson(object obj)
  {
    return JsonMapper.ToJson(obj);
  }

  public static T ToObject<T>(string json)
  {

    return JsonMapper.ToObject<T>(json);
  }

}
