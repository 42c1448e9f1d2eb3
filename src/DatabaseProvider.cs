namespace Oblalix.Net.Core;

/// <summary>
/// 支持的数据库类型；用于服务启动时按连接串选择 EF Core 提供程序。
/// </summary>
public enum DatabaseProvider
{
    /// <summary>未显式配置数据库类型；启动流程按连接串或模块默认值推断。</summary>
    Unspecified = 0,

    /// <summary>PostgreSQL</summary>
    PGSQL,

    /// <summary>MySQL</summary>
    MYSQL,

    /// <summary>SQLite 嵌入式数据库</summary>
    SQLITE,
}
