/*
 * Validates single properties with DataAnnotations: two extension methods register an
 * AssociatedMetadataTypeTypeDescriptionProvider so that attributes declared on a separate metadata
 * type apply to an object, then run Validator.TryValidateProperty on one member. The attribute
 * classes below are the checks such metadata can carry. Most of them parse the value's text as a
 * double and compare it against inclusive bounds; the length, temperature, energy, pressure and
 * air-volume ones pass their bounds through the unit types' CalcValue and UIValue properties
 * first. Each error message is a key translated through LanguageHelper and, where the attribute
 * has bounds, formatted with them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFSelector.Common;

namespace VRFSelector.View.ValidationClass
{
    [Serializable]
    public static class ValidationExtension
    {
        /// <summary>
        /// Returns the first error message for the named property's current value, or an empty
        /// string when it passes or when the name is null or empty. The property must be a public
        /// instance property of obj, because GetProperty's result is used without a check.
        /// </summary>
        public static string ValidateProperty<MetadataType>(this object obj, string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return string.Empty;

            Type objType = obj.GetType();
            // When obj already is the metadata type, its own attributes are used and no provider
            // is registered; otherwise the provider makes attributes declared on MetadataType
            // visible through TypeDescriptor for objType, which is where the validator reads them.
            if (objType != typeof(MetadataType))
            {
                TypeDescriptor.AddProviderTransparent(
                   new AssociatedMetadataTypeTypeDescriptionProvider(objType, typeof(MetadataType)),
                   objType);
            }

            // The value is read from the object itself, so this checks what the property holds
            // now, unlike IsPropertyValid, which checks a value it is given.
            object value = objType.GetProperty(propertyName).GetValue(obj, null);
            ValidationContext context = new ValidationContext(obj, null, null)
            {
                MemberName = propertyName
            };


            List<ValidationResult> validationResults = new List<ValidationResult>();
            // Failures are collected rather than thrown; only the first message is returned even
            // if several results come back.
            Validator.TryValidateProperty(value, context, validationResults);

            if (validationResults.Count > 0)
            {
                return validationResults.First().ErrorMessage;
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates value against the attributes that Metadata gives the named property and adds
        /// each failure to errors, keyed by member name.
        /// </summary>
        public static bool IsPropertyValid<Metadata>(this object obj, string propertyName, object value, ref Dictionary<string, string> errors)
        {
            // Registered on every call, even when obj is itself the metadata type.
            TypeDescriptor.AddProviderTransparent(
                new AssociatedMetadataTypeTypeDescriptionProvider(obj.GetType(), typeof(Metadata)),
                obj.GetType());
            // TryValidateProperty looks up the attributes of the member named here.
            ValidationContext context = new ValidationContext(obj, null, null)
            {
                MemberName = propertyName
            };

            List<ValidationResult> validationResults = new List<ValidationResult>();
            // The supplied value is validated instead of the property's current value, so a
            // candidate can be checked before it is assigned.
            Validator.TryValidateProperty(value, context, validationResults);

            // errors is created only when it is null and there is at least one failure, so a
            // caller that passes null gets null back on success.
            if (validationResults.Count > 0 && errors == null)
                errors = new Dictionary<string, string>(validationResults.Count);

            foreach (var item in validationResults)
            {
                // Each result carries the member name set on the context; Dictionary.Add throws if
                // that key is already in errors, so a caller reusing the dictionary must remove
                // the member's earlier entry first.
                errors.Add(item.MemberNames.First(), item.ErrorMessage);
            }

            if (validationResults.Count > 0)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Range check for a length typed as text: the bounds are set as Length.CalcValue and compared
    /// after being read back through Length.UIValue.
    /// </summary>
    [Serializable]
    class LengthRangeValidtion : ValidationAttribute
    {
        public LengthRangeValidtion(double min, double max)
        {
            LengthMin = min;
            LengthMax = max;
        }
        public double LengthMin { get; set; }
        public double LengthMax { get; set; }
        public override bool IsValid(object value)
        {
            // A null value passes; text that does not parse, including an empty or all-space
            // string, fails.
            if (value == null) return true;
            string temp = value.ToString().TrimEnd();
            double d = 0;
            if (double.TryParse(temp, out d))
            {
                double min = new Length{ CalcValue = LengthMin }.UIValue;
                double max = new Length { CalcValue = LengthMax }.UIValue;
                // The parsed number is set and read back through Length.UIValue, so it goes
                // through the same property as the bounds.
                double n = new Length { UIValue = d }.UIValue;
                if (min <= n && n <= max)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The msg argument is ignored; ErrorMessage is a language key whose translated text is
        /// formatted with the converted minimum as argument 0 and the converted maximum as argument
        /// 1.
        /// </summary>
        public override string FormatErrorMessage(string msg)
        {
            string strMsg = LanguageHelper.GetControlLanguage(ErrorMessage);
            strMsg = string.Format(strMsg, new Length { CalcValue = LengthMin }.UIValue, new Length { CalcValue = LengthMax }.UIValue);
            return strMsg;
        }
    }

    /// <summary>
    /// Counts characters after trailing whitespace is removed; it does not look at a numeric value.
    /// </summary>
    [Serializable]
    public class LengthAttribute : ValidationAttribute
    {
        public LengthAttribute(int min,int max)
        {
            MaxLenth = max;
            MinLenth = min;
        }

        public int MaxLenth { get; set; }

        public int MinLenth { get; set; }

        public override bool IsValid(object value)
        {
            // A null value fails here rather than passing, unlike the unit-aware range attributes.
            if (value == null) return false;
            string temp = value.ToString().TrimEnd();
            // With min 2 and max 5, "ab " trims to length 2 and passes, "a" fails as too short,
            // "abcdef" fails as too long, and an all-space string trims to empty and fails.
            if (!string.IsNullOrEmpty(temp) && temp.Length <= MaxLenth)
            {
                if (temp.Length < MinLenth)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        public override string FormatErrorMessage(string msg)
        {
            // The incoming msg is overwritten; the translated ErrorMessage gets MinLenth as
            // argument 0 and MaxLenth as argument 1.
            string strMsg = msg;
            string ErrorMsg =LanguageHelper.GetControlLanguage(ErrorMessage);
            strMsg = string.Format(ErrorMsg, MinLenth, MaxLenth);
            return strMsg;
        }
    }

    [Serializable]
    public class TemperatureRangeAttribute : ValidationAttribute
    {
        /// <summary>
        /// Same scheme as the length range check, with bounds set as Temperature.CalcValue and read
        /// back through Temperature.UIValue.
        /// </summary>
        public TemperatureRangeAttribute(double min, double max)
        {
            TempMin = min;
            TempMax = max;
        }
        public double TempMin { get; set; }
        public double TempMax { get; set; }

        public override bool IsValid(object value)
        {
            // A null value passes; unparsable text fails, and both ends of the range are
            // inclusive.
            if (value == null) return true;
            string temp = value.ToString().TrimEnd();
            double d = 0;
            if (double.TryParse(temp, out d))
            {
                double min = new Temperature { CalcValue = TempMin }.UIValue;
                double max = new Temperature { CalcValue = TempMax }.UIValue;
                double n = new Temperature { UIValue = d }.UIValue;
                if (min <= n && n <= max)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public override string FormatErrorMessage(string msg)
        {
            string strMsg = LanguageHelper.GetControlLanguage(ErrorMessage);
            strMsg = string.Format(strMsg, new Temperature { CalcValue = TempMin }.UIValue, new Temperature { CalcValue = TempMax }.UIValue);
            return strMsg;
        }
    }

    [Serializable]
    public class NumberRangeAttribute : ValidationAttribute
    {
        /// <summary>
        /// Plain numeric range with no unit conversion: the parsed input is compared directly with
        /// Min and Max, both inclusive.
        /// </summary>
        public NumberRangeAttribute(double min, double max)
        {
            Min = min;
            Max = max;
        }
        public double Min { get; set; }
        public double Max { get; set; }
        public override bool IsValid(object value)
        {
            // Unlike the unit-aware range attributes, null fails here.
            if (value == null) return false;
            string temp = value.ToString().TrimEnd();
            double d = 0;
            if (double.TryParse(temp, out d))
            {
                
                // With Min 0 and Max 100, "100 " trims to 100 and passes, "-1" fails the range,
                // and "12a" fails to parse.
                if (Min <= d && d <= Max)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public override string FormatErrorMessage(string msg)
        {
            // The translated text receives Min and Max unchanged, as arguments 0 and 1.
            string strMsg = string.Format(LanguageHelper.GetControlLanguage( ErrorMessage), Min, Max);
            return strMsg;
        }
    }

    [Serializable]
    public class OnlyNumberAttribute : ValidationAttribute
    {
        /// <summary>
        /// Accepts any text that parses as a double, with no range.
        /// </summary>
        public override bool IsValid(object value)
        {
            // A null value fails here; trailing spaces are trimmed before parsing.
            if (value == null) return false;
            string temp = value.ToString().TrimEnd();
            double d = 0;
            if (double.TryParse(temp, out d))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override string FormatErrorMessage(string msg)
        {
            // Returned with no arguments, since this attribute has no bounds.
            string strMsg = LanguageHelper.GetControlLanguage(ErrorMessage);
            return strMsg;
        }
    }/// <summary>
    /// 能量验证
    /// </summary>
    [Serializable]
    public class EnergyRangeAttribute : ValidationAttribute
    {
        /// <summary>
        /// Bounds are set as Energy.CalcValue; unlike the other unit-aware checks, they and the
        /// input are read back through UIValue_Capa instead of UIValue.
        /// </summary>
        public EnergyRangeAttribute(double min, double max)
        {
            EnergyMin = min;
            EnergyMax = max;
        }
        public double EnergyMin { get; set; }
        public double EnergyMax { get; set; }
        public override bool IsValid(object value)
        {
            // A null value passes; unparsable text fails, and both ends are inclusive.
            if (value == null) return true;
            string temp = value.ToString().TrimEnd();
            double d = 0;
            if (double.TryParse(temp, out d))
            {
                double min = new Energy { CalcValue = EnergyMin }.UIValue_Capa;
                double max = new Energy { CalcValue = EnergyMax }.UIValue_Capa;
                double n = new Energy { UIValue_Capa = d }.UIValue_Capa;
                if (min <= n && n <= max)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public override string FormatErrorMessage(string msg)
        {
            // The message arguments also use UIValue_Capa, so the limits shown match the ones
            // compared.
            string strMsg = LanguageHelper.GetControlLanguage(ErrorMessage);
            strMsg = string.Format(strMsg, new Energy { CalcValue = EnergyMin }.UIValue_Capa, new Energy { CalcValue = EnergyMax }.UIValue_Capa);
            return strMsg;

        }
    }
    /// <summary>
    /// 压力验证
    /// </summary>
    [Serializable]
    public class PressureRangeAttribute : ValidationAttribute
    {
        /// <summary>
        /// Bounds are given as Pressure.CalcValue values.
        /// </summary>
        public PressureRangeAttribute(double min, double max)
        {
            PressureMin = min;
            PressureMax = max;
        }
        public double PressureMin { get; set; }
        public double PressureMax { get; set; }
        /// <summary>
        /// Pressure check in the user's pressure unit, bounds converted from calculation units.
        /// </summary>
        public override bool IsValid(object value)
        {
            // A null value passes; unparsable text fails, and both ends are inclusive.
            if (value == null) return true;
            string temp = value.ToString().TrimEnd();
            double d = 0;
            if (double.TryParse(temp, out d))
            {
                double min = new Pressure { CalcValue = PressureMin }.UIValue;
                double max = new Pressure { CalcValue = PressureMax }.UIValue;
                double n = new Pressure { UIValue = d }.UIValue;
                if (min <= n && n <= max)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public override string FormatErrorMessage(string msg)
        {
            // The translated text gets the converted minimum and maximum as arguments 0 and 1; msg
            // is ignored.
            string strMsg = LanguageHelper.GetControlLanguage(ErrorMessage);
            strMsg = string.Format(strMsg, new Pressure { CalcValue = PressureMin }.UIValue, new Pressure { CalcValue = PressureMax }.UIValue);
            return strMsg;
        }
    }

    /// <summary>
    /// 风量验证
    /// </summary>
    [Serializable]
    public class WindRangeAttribute : ValidationAttribute
    {
        /// <summary>
        /// Bounds are given as WindVol.CalcValue values.
        /// </summary>
        public WindRangeAttribute(double min, double max)
        {
            WindMin = min;
            WindMax = max;
        }
        public double WindMin { get; set; }
        public double WindMax { get; set; }
        /// <summary>
        /// Air volume check in the user's air volume unit, bounds converted from calculation units.
        /// </summary>
        public override bool IsValid(object value)
        {
            // A null value passes; unparsable text fails, and both ends are inclusive.
            if (value == null) return true;
            string temp = value.ToString().TrimEnd();
            double d = 0;
            if (double.TryParse(temp, out d))
            {
                double min = new WindVol { CalcValue = WindMin }.UIValue;
                double max = new WindVol { CalcValue = WindMax }.UIValue;
                double n = new WindVol { UIValue = d }.UIValue;
                if (min <= n && n <= max)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public override string FormatErrorMessage(string msg)
        {
            // The translated text gets the converted minimum and maximum as arguments 0 and 1; msg
            // is ignored.
            string strMsg = LanguageHelper.GetControlLanguage(ErrorMessage);
            strMsg = string.Format(strMsg, new WindVol { CalcValue = WindMin }.UIValue, new WindVol { CalcValue = WindMax }.UIValue);
            return strMsg;
        }
    }
}
