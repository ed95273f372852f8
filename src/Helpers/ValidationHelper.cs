/*
 * Format checks for the email and activation code typed in at activation; neither one contacts a
 * server.
 */
using System.Text.RegularExpressions;

namespace Common.Licensing.Helpers
{
    public static class ValidationHelper
    {
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }

            const RegexOptions options = (RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // \A and \Z tie the pattern to the whole string, and IgnoreCase lets the lowercase
            // classes accept capitals.
            const string expression = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";

            return Regex.IsMatch(email, expression, options);
        }

        public static bool IsValidActivationCode(string activationCode)
        {
            // 24 characters is exactly five groups of four plus four dashes, e.g.
            // ABCD-1234-EFGH-5678-IJKL. The pattern is not anchored, so this length test is what
            // rejects extra text around a match; IgnoreCase also admits lowercase letters.
            if (string.IsNullOrEmpty(activationCode) || activationCode.Length != 24)
            {
                return false;
            }

            const RegexOptions options = (RegexOptions.IgnoreCase | RegexOptions.Compiled);
            const string expression = @"[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}";
            var regex = new Regex(expression, options);

            return regex.Matches(activationCode).Count == 1;
        }
    }
}
