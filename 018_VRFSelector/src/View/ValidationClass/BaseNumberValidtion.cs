/*
 * WPF binding rule that accepts any input that parses as a double. It rejects the rest with the
 * localized message fetched under the key ErrorMessage004.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using VRFSelector.Common;

namespace VRFSelector.View.ValidationClass
{
    /// <summary>
    /// BaseNumberValidtion 的摘要说明
    /// </summary>
    ///
    [Serializable]
    public class BaseNumberValidtion : ValidationRule
    {
        public override ValidationResult Validate(Object value, CultureInfo cultureInfo)
        {
            double dReturnValue = -1.0;
            String strTempValue = value.ToString();
            // Parsing uses the current culture, not the cultureInfo argument; for example, "12.5"
            // passes and "abc" fails. value must not be null, since ToString is called on it.
            if (double.TryParse(strTempValue, out dReturnValue) == true)
            {
                return new ValidationResult(true, null);
            }
            else
                return new ValidationResult(false, LanguageHelper.GetControlLanguage("ErrorMessage004"));   
        }
    }
}
