using UnityEngine;

public static class Utils
{
    public static bool IsChineseSimplified()
    {
        return HEPlatform.CurrentDeviceLanguage() == SystemLanguage.ChineseSimplified;
    }
}
