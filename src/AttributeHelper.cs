/*
 * Resolves the label to show for each property of a type from the Name of its DisplayAttribute,
 * read through TypeDescriptor, and falls back to the property's own name. One method answers for a
 * single property; the other builds a name-to-label map for every property the descriptor reports.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Oblalix.Net.Core;

/// <summary>
/// 属性 辅助器
/// </summary>
public static class AttributeHelper
{
    /// <summary>
    /// 获取实体类中指定属性的 Display 特性中的 Name 值。
    /// 如果 Display 特性或其 Name 属性未设置，则返回属性的原始名称。
    /// </summary>
    /// <param name="propertyName">属性名称</param>
    /// <returns></returns>
    public static string GetDisplayName(Type componentType, string propertyName)
    {
        string displayName = propertyName;

        // The indexer gives null for an unknown name, so a misspelled property simply returns the
        // name that was passed in.
        PropertyDescriptor? prop = TypeDescriptor.GetProperties(componentType)[propertyName];

        if (prop != null)
        {
            // 检查是否存在 DisplayAttribute
            var attribute = prop.Attributes[typeof(DisplayAttribute)];
            if (attribute != null)
            {
                // Any non-null Name is used here, even an empty one, whereas the dictionary method
                // below falls back to the property name when Name is blank.
                displayName = (attribute as DisplayAttribute)?.Name ?? displayName;
            }
        }

        return displayName;
    }

    /// <summary>
    /// 获取实体属性与其对应的显示名称映射。
    /// 如果属性未设置 DisplayAttribute 或其 Name 部分，则使用属性的原始名称。
    /// </summary>
    /// <param name="componentType"></param>
    /// <returns>返回一个将属性名映射到显示名称的字典</returns>
    public static Dictionary<string, string> GetDisplayNameDictionary(Type componentType)
    {
        Dictionary<string, string> nameHash = new Dictionary<string, string>();

        // 获取该组件的所有属性描述符
        PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(componentType);

        foreach (PropertyDescriptor prop in properties)
        {
            string propertyName = prop.Name;
            string displayName = propertyName; // 默认显示名称为属性名称

            // 检查是否存在 DisplayAttribute
            if (prop.Attributes[typeof(DisplayAttribute)] is DisplayAttribute displayAttribute &&
                !string.IsNullOrWhiteSpace(displayAttribute.Name))
            {
                displayName = displayAttribute.Name;
            }

            nameHash[propertyName] = displayName;
        }

        return nameHash;
    }
}
