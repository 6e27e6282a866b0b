/*
 * On start, reads the device system language and writes the matching game Language value into the
 * player data config, overwriting whatever was stored there. Generic Chinese and Simplified
 * Chinese share one value, Traditional Chinese has its own, and any language not listed falls back
 * to English.
 */
using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;

public class CheckLanguage : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // The checks are exclusive and run in order, so exactly one assignment happens on each
        // start.
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.Vietnamese;
        }
        else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.TQ_GianThe;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.TQ_PhonThe;
        }
        else if (Application.systemLanguage == SystemLanguage.Thai)
        {
            SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.Thai;
        }
        else if (Application.systemLanguage == SystemLanguage.Indonesian)
        {
            SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.Indo;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.Japanese;
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.Korea;
        }
        else
        {
            // Every language without its own branch, including unknown values, ends here.
            SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.English;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
