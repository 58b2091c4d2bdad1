/*
 * Validation rule that passes only non-empty strings and otherwise reports "Field is required."
 */
using System.Globalization;
using System.Windows.Controls;

namespace Dravaro.VideoMaster.ValidationRules
{
    public class ValueIsNotNull : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {

            // The as cast turns any non-string value into null, so it fails like null or an empty
            // string.
            string v = value as string;
            if (!string.IsNullOrEmpty(v))
            {
                return ValidationResult.ValidResult;
            }
            else
            {
                return new ValidationResult(false, "Field is required.");
            }
        }

    }
}
