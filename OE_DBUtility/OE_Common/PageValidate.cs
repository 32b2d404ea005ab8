namespace OE_Common
{
    public static class PageValidate
    {
        /// <summary>
        /// The trimmed text, cut to maxLength characters; "" for null.
        /// </summary>
        public static string InputText(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            text = text.Trim();
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }
    }
}
