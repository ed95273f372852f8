namespace Common.Localization
{
    public static class Translator
    {
        /// <summary>English is the only language shipped, so the text is its own translation.</summary>
        public static string Translate(this string text)
        {
            return text;
        }
    }
}
