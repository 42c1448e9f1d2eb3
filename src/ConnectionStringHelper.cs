namespace Oblalix.Net.Core;

/// <summary>
/// 连接串读取工具；所有服务启动与 DbContext 构造统一从配置中读取连接串。
/// </summary>
public static class ConnectionStringHelper
{
    /// <summary>未配置连接串时抛出的异常消息模板。</summary>
    public const string MissingConnectionStringMessage = "未找到连接串 '{0}'，请在 appsettings.json 的 ConnectionStrings 中配置。";

    /// <summary>
    /// 返回必须存在的连接串；为空时抛出包含占位符名称的异常。
    /// </summary>
    /// <param name="connectionString">读取到的连接串。</param>
    /// <param name="name">连接串占位符名称（如 <c>Oblalix.DB</c> / <c>Eip.DB</c>）。</param>
    /// <returns>原样返回的连接串。</returns>
    public static string GetRequired(string? connectionString, string name)
    {
        // Whitespace-only counts as missing. Only the setting name goes into the message, e.g.
        // '{0}' becomes Oblalix.DB; the value never does.
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            throw new InvalidOperationException(string.Format(MissingConnectionStringMessage, name));
        }

        return connectionString;
    }
}
