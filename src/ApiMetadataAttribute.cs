namespace Oblalix.Net.Core;

/// <summary>
/// API元数据 特性
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class ApiMetadataAttribute : Attribute
{
    /// <summary>
    /// API顺序号
    /// </summary>
    public string Number { get; }

    /// <summary>
    /// 描述
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// 其他备注信息模块
    /// </summary>
    public string? Module { get; set; }

    /// <summary>
    /// 所属团队/模块/部门
    /// </summary>
    public string? Owner { get; set; }

    /// <summary>
    /// API 版本
    /// </summary>
    public string? Version { get; set; }

    /// <summary>
    /// 稳定性
    /// </summary>
    public ApiMethodStability Stability { get; set; } = ApiMethodStability.Stable;

    /// <summary>
    /// 标签区分（供网关路由、监控使用）
    /// </summary>
    public string[]? Tags { get; set; }

    /// <summary>
    /// 优先级区分（供网关路由、监控使用）
    /// </summary>
    public int Priority { get; set; }

    /// <summary>
    /// 是否已经弃用（供前端文档标记使用）
    /// </summary>
    public bool Deprecated { get; set; }

    /// <summary>
    /// 弃用说明（迁移指引）
    /// </summary>
    public string? DeprecationMessage { get; set; }

    /// <summary>
    /// 请求示例
    /// </summary>
    public string? ExampleRequest { get; set; }

    /// <summary>
    /// 响应示例
    /// </summary>
    public string? ExampleResponse { get; set; }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="number"></param>
    /// <exception cref="ArgumentNullException"></exception>
    public ApiMetadataAttribute(string number)
    {
        // Number is the only required value: null throws, but an empty string is accepted. The
        // Deprecated flag and Stability.Deprecated are separate, and nothing here keeps them in
        // step.
        Number = number ?? throw new ArgumentNullException(nameof(number));
    }
}

/// <summary>
/// API 稳定性枚举（供网关、文档、监控使用）
/// </summary>
public enum ApiMethodStability
{
    /// <summary>稳定接口，可对外依赖</summary>
    Stable = 0,

    /// <summary>实验 / 灰度接口，可能变更</summary>
    Experimental = 1,

    /// <summary>已废弃，不建议新调用</summary>
    Deprecated = 2,
}
