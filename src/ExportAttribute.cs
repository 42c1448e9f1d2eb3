namespace Oblalix.Net.Core;

/// <summary>
/// 导出特性
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
public class ExportAttribute : Attribute
{
    /// <summary>
    /// 是否允许导出
    /// </summary>
    public bool AllowExport
    {
        get { return _allowExport; }
        set { _allowExport = value; }
    }
    /// <summary>
    /// Export is allowed unless this is set to false.
    /// </summary>
    private bool _allowExport = true;

    #region ExportAttribute

    /// <summary>
    /// 初始化
    /// </summary>
    public ExportAttribute() : base()
    {
        // Both arrays start empty rather than null, so readers can enumerate them without a null
        // check unless a setter assigns null.
        this.ExportNumbers = Array.Empty<int>();
        this.FeatureNumbers = Array.Empty<int>();
    }

    /// <summary>
    /// 导出排列顺序
    /// </summary>
    /// <param name="order"></param>
    public ExportAttribute(int order)
    {
        // The parameterless constructor leaves Order at 0, so an unset order and an explicit 0
        // look the same.
        this.Order = order;
        this.ExportNumbers = Array.Empty<int>();
        this.FeatureNumbers = Array.Empty<int>();
    }

    /// <summary>
    /// 导出排列顺序
    /// </summary>
    public int Order { get; set; }

    /// <summary>
    /// 导出编号
    /// </summary>
    public int[] ExportNumbers { get; set; }

    /// <summary>
    /// 功能编号
    /// </summary>
    public int[] FeatureNumbers { get; set; }

    /// <summary>
    /// 是否查询引用列（Excel 导出专用）
    /// </summary>
    public bool IsLookup { get; set; }
    #endregion
}
