/*
 * Holds the web addresses the licensing code opens in a browser or posts to for activation,
 * license checks, trial email and purchase stats; several are format strings whose placeholders
 * get filled by string.Format.
 */
namespace Common.Licensing.Consts
{
    internal class OnlineUri
    {
        internal const string Help = "https://seldaza.com/rd/inapp_help";
        internal const string Support = "https://seldaza.com/rd/support";
        internal const string PricingPlans = "https://seldaza.com/rd/pricing-plans";
        internal const string TrialEmail = "https://api.seldaza.com/stats/trial-email";
        internal static string Login => "https://api.seldaza.com/licenses?id={0}&os=windows";
        internal static string LicenseCheck => "https://api.seldaza.com/licenses/check?token={0}&id={1}&os=windows";

        /// <summary>
        /// BuyFromActivation fills {0} with a token and {1} with the non-extended hardware id.
        /// </summary>
        internal const string Buy = "https://api.seldaza.com/stats/buy?token={0}&id={1}&os=windows";
    }
}
