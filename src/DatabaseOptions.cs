namespace Oblalix.Net.Core;

/// <summary>
/// 数据库选项；集中来自 <c>appsettings.json</c> 的 <c>Database</c> 节，
/// 由各服务在启动时绑定。
/// </summary>
public class DatabaseOptions
{
    /// <summary>配置节名。</summary>
    public const string SectionName = "Database";

    /// <summary>数据库类型配置键。</summary>
    public const string TypeKey = "Database:Type";

    /// <summary>SQLite 数据目录配置键。</summary>
    public const string SqliteDataDirectoryKey = "Database:SqliteDataDirectory";

    /// <summary>配置中选择的数据库类型（<c>Database:Type</c>）。</summary>
    public DatabaseProvider Type { get; set; } = DatabaseProvider.Unspecified;

    /// <summary>SQLite 数据目录（<c>Database:SqliteDataDirectory</c>），空则按仓库默认规则。</summary>
    public string? SqliteDataDirectory { get; set; }
}
