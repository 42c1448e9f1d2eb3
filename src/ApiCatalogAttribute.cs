namespace Oblalix.Net.Core;

/// <summary>
/// API Catalog归宿 特性
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
public class ApiCatalogAttribute : Attribute
{
    /// <summary>
    /// 路径（module/api）
    /// </summary>
    public string Path
    {
        get { return _path; }
        set { _path = value; }
    }
    private string _path = string.Empty;

    /// <summary> 路径（module/api） </summary>
    /// <param name="path">module/api</param>
    public ApiCatalogAttribute(string path)
    {
        // The path is stored as given. Neither the module/api shape nor a null value is checked
        // here.
        _path = path;
    }
}
