/*
 * Rewrites the SQLite file path in a connection string so that a relative file name points into a
 * data directory. Resolve splits the string on semicolons and finds Data Source, DataSource or
 * Filename keys. For relative values it asks ResolveDataDirectory for the directory once. That
 * directory comes from configuration, else a db folder under the first ancestor holding a marker
 * file, else a db folder beside the application, and it is created if possible.
 */
namespace Oblalix.Net.Core;

/// <summary>
/// SQLite 连接串处理：相对 <c>Data Source=...db</c> 统一拼到程序目录或配置目录。
/// </summary>
public static class SqliteConnectionStringHelper
{
    /// <summary>配置键：SQLite 数据目录覆盖（相对路径相对应用根目录）。</summary>
    public const string SqliteDataDirectoryConfigKey = DatabaseOptions.SqliteDataDirectoryKey;

    /// <summary>默认数据目录名。</summary>
    private const string DefaultDataDirectoryName = "db";

    /// <summary>从程序目录向上定位仓库根时的最大层数。</summary>
    private const int MaxRepoRootProbeLevels = 16;

    /// <summary>
    /// 将连接串中的相对 SQLite 路径解析为绝对路径。
    /// </summary>
    /// <param name="connectionString">原始连接串。</param>
    /// <param name="configuredDataDirectory">配置中的数据目录（相对则相对当前进程根目录）。</param>
    /// <returns>已处理后的连接串；无相对路径时原样返回。</returns>
    public static string Resolve(string connectionString, string? configuredDataDirectory = null)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            return connectionString ?? string.Empty;
        }

        string? resolvedDirectory = null;
        // Segments are rewritten in place and rejoined with semicolons, so unrelated keys keep
        // their original text and order.
        var segments = connectionString.Split(';');

        for (var i = 0; i < segments.Length; i++)
        {
            var segment = segments[i];
            var equalIndex = segment.IndexOf('=');
            // A segment with no '=' or starting with one, such as the empty segment after a
            // trailing semicolon, is left untouched.
            if (equalIndex <= 0)
            {
                continue;
            }

            var key = segment[..equalIndex].Trim();
            if (!IsDataSourceKey(key))
            {
                continue;
            }

            var value = segment[(equalIndex + 1)..].Trim();
            if (!ShouldResolveToAbsolute(value))
            {
                continue;
            }

            // The directory is resolved, and created, only when the first relative path is found,
            // and it is reused for any later one.
            resolvedDirectory ??= ResolveDataDirectory(configuredDataDirectory);
            // The rebuilt segment drops the spaces around key and value. For example, with
            // directory D, "Data Source = app.db" becomes "Data Source=D/app.db".
            segments[i] = $"{key}={Path.Combine(resolvedDirectory, value)}";
        }

        return string.Join(';', segments);
    }

    /// <summary>
    /// 解析并确保 SQLite 数据目录存在。
    /// </summary>
    /// <param name="configuredDataDirectory">配置中的目录；相对路径相对于当前进程根目录。</param>
    /// <returns>绝对路径目录。</returns>
    public static string ResolveDataDirectory(string? configuredDataDirectory = null)
    {
        var directory = BuildDataDirectory(configuredDataDirectory);
        TryEnsureDirectory(directory);
        return directory;
    }

    /// <summary>
    /// 构建数据目录；显式配置优先，否则尝试定位仓库根目录下的 <c>db</c>，再退回程序目录。
    /// </summary>
    private static string BuildDataDirectory(string? configuredDataDirectory)
    {
        if (!string.IsNullOrWhiteSpace(configuredDataDirectory))
        {
            // A relative setting such as ../data is anchored at the application base directory and
            // normalised, which gives a data folder beside the base directory.
            return Path.IsPathRooted(configuredDataDirectory)
                ? configuredDataDirectory
                : Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, configuredDataDirectory));
        }

        var repoRoot = TryFindRepoRoot();
        if (repoRoot is not null)
        {
            return Path.Combine(repoRoot, DefaultDataDirectoryName);
        }

        return Path.Combine(AppContext.BaseDirectory, DefaultDataDirectoryName);
    }

    private static bool IsDataSourceKey(string key)
    {
        var normalized = key.Trim();
        return normalized.Equals("Data Source", StringComparison.OrdinalIgnoreCase)
               || normalized.Equals("DataSource", StringComparison.OrdinalIgnoreCase)
               || normalized.Equals("Filename", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>判断值是否为可解析的相对文件路径（内存库、绝对路径、URI 均跳过）。</summary>
    private static bool ShouldResolveToAbsolute(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // Any value mentioning :memory:, even inside a file: URI, stays in-memory and is not
        // rewritten.
        if (value.Contains(":memory:", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return !Path.IsPathRooted(value)
               && !value.Contains("://", StringComparison.Ordinal);
    }

    /// <summary>沿程序集目录向上查找仓库根标记文件。</summary>
    private static string? TryFindRepoRoot()
    {
        var current = new DirectoryInfo(AppContext.BaseDirectory);
        // The search starts at the base directory itself and checks at most 16 directories,
        // stopping early at the file-system root.
        for (var i = 0; i < MaxRepoRootProbeLevels && current is not null; i++, current = current.Parent)
        {
            foreach (var marker in RepoRootMarkers)
            {
                if (File.Exists(Path.Combine(current.FullName, marker)))
                {
                    return current.FullName;
                }
            }
        }

        return null;
    }

    private static readonly string[] RepoRootMarkers = ["OblaVan.slnx", "Directory.Build.props"];

    private static void TryEnsureDirectory(string directory)
    {
        try
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }
        catch
        {
            // 只读部署等场景下忽略失败，交给启动流程报错。
        }
    }
}
