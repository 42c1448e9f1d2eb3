namespace Oblalix.Net.Core;

/// <summary>
/// 菜单访问权限控制器特性
/// 将指定绑定至本方法需有对应权限项目的注册
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class MenuAuthorizeAttribute : Attribute
{
    /// <summary>
    /// 权限称
    /// </summary>
    public string PolicyName { get; }

    /// <summary> 初始化 </summary>
    /// <param name="policyName">权限名 只有这一个属性</param>
    public MenuAuthorizeAttribute(string policyName)
    {
        // Stored as given; a null or empty name is not rejected here.
        PolicyName = policyName;
    }
}
