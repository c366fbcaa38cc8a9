/*
 * Two language choices: English as 0 and 中文 as 1.
 */
using System;

namespace VRFSelector.Model
{    
    [Serializable]
    public enum LangaugeTypeEnum
    {
        English = 0,
        中文 = 1,
    }
}
