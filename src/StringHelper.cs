using System.Text.RegularExpressions;

namespace Oblalix.Net.Core;

public static class StringHelper
{
    public static string Convertuppercase(string originalName)
    {
        if (string.IsNullOrWhiteSpace(originalName))
            return string.Empty;

        // Words are split on spaces and joined with no separator, e.g. "order item" gives
        // "OrderItem".
        return string.Concat(
            originalName.Trim()
                .Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(word => ToUpper(word))
        );
    }

    public static string ToUpper(string str)
    {
        // Leading underscores are removed before the first letter is upper-cased, so "_id" becomes
        // "Id". A word left empty, such as "_" or "", gives "".
        str = Regex.Replace(str, @"^_+", "");
        if (str.Length == 0)
            return str;
        str = str.Substring(0, 1).ToUpper() + str.Substring(1);
        return str.Trim();
    }
}
