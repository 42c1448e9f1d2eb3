namespace Oblalix.Net.Core;

/// <summary>
/// 日志元数据
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public sealed class LogMetadataAttribute : Attribute
{
    /// <summary>
    /// 是否启用
    /// </summary>
    public bool IsEnabled { get; set; } = true;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="actionName"></param>
    /// <param name="actionDescription"></param>
    public LogMetadataAttribute(string actionName = "", string actionDescription = "")
    {
        // The defaults are empty strings, so ActionName and ActionDescription are null only when
        // set to null explicitly. IsEnabled, Ignore and Force are separate flags, and nothing here
        // settles a conflict between them.
        ActionName = actionName;
        ActionDescription = actionDescription;
    }

    #region
    /// <summary>
    /// 服务名称
    /// </summary>
    public string? ServiceName { get; set; }

    /// <summary>
    /// 操作名称
    /// </summary>
    public string? ActionName { get; set; }

    /// <summary>
    /// 操作描述
    /// </summary>
    public string? ActionDescription { get; set; }

    /// <summary>
    /// 其他备注信息
    /// </summary>
    public string? Remarks { get; set; }

    /// <summary>
    /// 无视日志记录
    /// </summary>
    public bool Ignore { get; set; } = false;

    /// <summary>
    /// 强制向数据库中写入
    /// </summary>
    public bool Force { get; set; } = false;

    #endregion
}
