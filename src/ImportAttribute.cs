namespace Oblalix.Net.Core;

/// <summary>
/// 导入特性
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public class ImportAttribute : Attribute
{
    /// <summary>
    /// 允许空白
    /// </summary>
    public bool AllowBlank { get; set; } = true;

    /// <summary>
    /// 允许导入
    /// </summary>
    public bool AllowImport
    {
        get { return _allowImport; }
        set { _allowImport = value; }
    }
    /// <summary>
    /// Both AllowImport and AllowBlank start as true, so a bare [Import] imports the property and
    /// allows blanks.
    /// </summary>
    private bool _allowImport = true;

    #region ImportAttribute
    /// <summary>
    /// 初始化
    /// </summary>
    public ImportAttribute() : base()
    {

    }

    /// <summary>
    /// 导入排列顺序
    /// </summary>
    /// <param name="order"></param>
    public ImportAttribute(int order)
    {
        // With the parameterless constructor Order stays 0, the same as an explicit 0.
        this.Order = order;
    }

    /// <summary>
    /// 导入排列顺序
    /// </summary>
    public int Order { get; set; }

    /// <summary>
    /// 是否查询引用列（Excel 导出专用）
    /// </summary>
    public bool IsLookup { get; set; }

    /// <summary>
    /// 输入框标题
    /// </summary>
    public string? InputTitle { get; set; }

    /// <summary>
    /// 输入框内容
    /// </summary>
    public string? InputMessage { get; set; }

    /// <summary>
    /// 允许的值
    /// </summary>
    public string[]? AllowedValues { get; set; }

    /// <summary>
    /// 错误消息框标题
    /// </summary>
    public string? ErrorTitle { get; set; }

    /// <summary>
    /// 错误消息框消息
    /// </summary>
    public string? ErrorMessage { get; set; }
    #endregion
}
