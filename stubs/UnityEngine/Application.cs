// Stand-in for the Unity engine's Application: the system language comes from the LANG environment variable.
using System;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Vietnamese,
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        Thai,
        Indonesian,
        Japanese,
        Korean
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                if (lang.StartsWith("zh_CN"))
                {
                    return SystemLanguage.ChineseSimplified;
                }
                if (lang.StartsWith("zh_TW"))
                {
                    return SystemLanguage.ChineseTraditional;
                }
                switch (lang.Split('_', '.')[0])
                {
                    case "vi": return SystemLanguage.Vietnamese;
                    case "th": return SystemLanguage.Thai;
                    case "id": return SystemLanguage.Indonesian;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    // Any other language, bare "zh" included, gives English here, where Unity
                    // reports the device's own language or Unknown.
                    default: return SystemLanguage.English;
                }
            }
        }
    }
}
