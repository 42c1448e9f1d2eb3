namespace Oblalix.Net.Core;

public static class StringExtension
{
    /// <summary>
    /// 用指定的分隔符联接序列中的字符串元素。
    /// </summary>
    /// <param name="source">要联接的包含字符串的集合</param>
    /// <param name="separator">用作分隔符的字符串</param>
    /// <returns>
    /// 一个由 <paramref name="source">source</paramref> 的元素连接而成的字符串
    /// 当且仅当 <paramref name="source">source</paramref> 不包含任何元素时为 <see cref="P:System.String.Empty"/>
    /// </returns>
    public static string StringJoin(this IEnumerable<string> source, string separator)
    {
        // Null elements become empty text, so ["a", null, "b"] joined with "," gives "a,,b".
        return string.Join(separator, source);
    }
}
