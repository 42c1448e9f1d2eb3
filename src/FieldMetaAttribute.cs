namespace Oblalix.Net.Core;

/// <summary>
/// 字段补充特性（注释与取值说明）
/// <para>
/// 用于补充属性的业务说明、数据来源、示例值等信息，
/// 便于接口文档、导入导出、前端表单提示等场景使用。
/// </para>
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class FieldMetaAttribute : Attribute
{
    /// <summary>
    /// Every value is optional and set through named arguments; anything not set stays null.
    /// </summary>
    public FieldMetaAttribute() { }

    /// <summary>
    /// 取值是来源
    /// </summary>
    public string? ValueOrigin { get; set; }

    /// <summary>
    /// 示例值
    /// </summary>
    public string? ExampleValue { get; set; }

    /// <summary>
    /// 提示
    /// </summary>
    public string? Tooltip { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public string? Remark { get; set; }
}
