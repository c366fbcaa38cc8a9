/*
 * WPF binding rule that accepts a value that converts to a double of zero or more. It fails any
 * other input with the message fetched under the key ErrorMessage004.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using VRFSelector.Common;

namespace VRFSelector.View.ValidationClass
{
    /// <summary>
    /// LengthValidtion 的摘要说明
    /// </summary>
    public class LengthValidtion : ValidationRule
    {
        public override ValidationResult Validate(Object value, CultureInfo cultureInfo)
        {
            double dMin = 0;
            try
            {
                double LengthValue = Convert.ToDouble(value);
                if (LengthValue < dMin)
                {
                    return new ValidationResult(false, LanguageHelper.GetControlLanguage("ErrorMessage004"));
                }
                return new ValidationResult(true, null);
            }
            catch (Exception)
            {
                return new ValidationResult(false, LanguageHelper.GetControlLanguage("ErrorMessage004"));
            }
        }
	}
}
