/*
 * CAD versions numbered 0 to 14 with no gaps in the numbers, although there is no member for 2020.
 */
using System;

namespace VRFSelector.Model
{
    /// <summary>
    /// CAD版本
    /// </summary>
    [Serializable]
    public enum YearEnum
    {
        CAD2008 = 0,
        CAD2010 = 1,
        CAD2012 = 2,
        CAD2013 = 3,
        CAD2014 = 4,
        CAD2015 = 5,
        CAD2016 = 6,  
        CAD2017 = 7,
        CAD2018 = 8,
        CAD2019 = 9,
        CAD2021= 10,
        CAD2022= 11,
        CAD2023= 12,
        CAD2024= 13,
        CAD2025= 14,


    }
}
