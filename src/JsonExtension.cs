/*
 * Wraps System.Text.Json serialization in extension methods that catch every exception. Null or
 * blank input and any failure give an empty string or the type's default, and failures have their
 * message written to the console. Passing no options uses the serializer's defaults.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;

namespace Oblalix.Net.Core;

public static class JsonExtension
{
    /// <summary>
    /// 序列化成 JSON。
    /// </summary>
    /// <typeparam name="TValue"></typeparam>
    /// <param name="obj"></param>
    /// <param name="options"></param>
    /// <returns></returns>
    public static string JsonSerialize<TValue>(this TValue obj, JsonSerializerOptions? options = null)
    {
        if (obj == null)
        {
            // A null value and a failed serialization both return an empty string, so the result
            // alone cannot tell them apart.
            return string.Empty;
        }
        try
        {
            return JsonSerializer.Serialize(obj, options);
        }
        catch (JsonException ex)
        {
            Console.WriteLine($"JSON 序列化失败: {ex.Message}");
            return string.Empty;
        }
        catch (Exception ex) // 捕获其它异常
        {
            Console.WriteLine($"未知错误: {ex.Message}");
            return string.Empty;
        }
    }

    /// <summary>
    /// 反序列化成 C# 对象。
    /// </summary>
    /// <typeparam name="TValue"></typeparam>
    /// <param name="json"></param>
    /// <param name="options"></param>
    /// <returns></returns>
    public static TValue? JsonDeserialize<TValue>([StringSyntax(StringSyntaxAttribute.Json)] this string json, JsonSerializerOptions? options = null)
    {
        if (string.IsNullOrWhiteSpace(json))
        {
            // For a value type, default is its zero value, for example 0 for int, not null.
            return default; // 处理空值或空白字符
        }
        try
        {
            return JsonSerializer.Deserialize<TValue>(json, options);
        }
        catch (JsonException ex)
        {
            Console.WriteLine($"JSON 反序列化失败: {ex.Message}");
            return default;
        }
        catch (Exception ex) // 捕获其它异常
        {
            Console.WriteLine($"未知错误: {ex.Message}");
            return default;
        }
    }
}
