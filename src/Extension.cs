using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Oblalix.Net.Core;

public static class Extension
{
    /// <summary>
    /// 将实体列表转换为 DataTable。
    /// 如果传入的列表为空，则返回一个空的 DataTable。
    /// </summary>
    /// <typeparam name="T">列表中实体的类型，必须为引用类型。</typeparam>
    /// <param name="items">实体列表。</param>
    /// <returns>转换后的 DataTable。</returns>
    public static DataTable ToDataTable<T>(this List<T> items) where T : class
    {
        // Null or empty input gives an unnamed table with no columns, not a table with the columns
        // of T.
        if (items == null || items.Count == 0)
        {
            return new DataTable();
        }

        DataTable dataTable = new DataTable(typeof(T).Name);
        PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

        // 构建列结构
        dataTable.Columns.AddRange(
            properties.Select(p => new DataColumn(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType)).ToArray()
        );

        // 填充数据行
        foreach (T item in items)
        {
            // Values are placed in property order, which is the same order as the columns built
            // above.
            object[] rowValues = new object[properties.Length];
            for (int i = 0; i < properties.Length; i++)
            {
                rowValues[i] = properties[i].GetValue(item) ?? DBNull.Value;
            }
            dataTable.Rows.Add(rowValues);
        }

        return dataTable;
    }

    /// <summary>
    /// 将 DataTable 转换为实体列表。
    /// 仅当 DataRow 中存在且不为 NULL 的值对应实体属性名时，才进行赋值。
    /// </summary>
    /// <typeparam name="T">目标实体类型，必须具有公共的无参构造函数。</typeparam>
    /// <param name="table">要转换的 DataTable。</param>
    /// <returns>转换后的实体列表。</returns>
    public static List<T> ToEntities<T>(this DataTable table) where T : new()
    {
        if (table == null || table.Rows.Count == 0)
        {
            return new List<T>();
        }

        List<T> entities = new List<T>();
        PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

        foreach (DataRow row in table.Rows)
        {
            T entity = new T();
            foreach (PropertyInfo prop in properties)
            {
                // 检查列是否存在且该字段值不为 NULL
                if (table.Columns.Contains(prop.Name) && row[prop.Name] != DBNull.Value)
                {
                    // 获取属性类型，如果为可空类型则取其基础类型
                    Type targetType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                    try
                    {
                        // A failed conversion leaves the property at its earlier value with no
                        // error, e.g. "abc" into an int property.
                        object value = Convert.ChangeType(row[prop.Name], targetType);
                        prop.SetValue(entity, value);
                    }
                    catch
                    {
                        // 转换失败时忽略该属性
                    }
                }
            }
            entities.Add(entity);
        }

        return entities;
    }

    /// <summary>
    /// 使用不区分大小写的当前区域性比较操作，比较两个Unicode字符串。
    /// </summary>
    /// <param name="source"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool CaseInsensitiveEquals(this string? source, string? value)
    {
        // Two nulls are equal; a null never equals a string.
        if (source == null && value == null)
        {
            return true;
        }

        if (source == null || value == null)
        {
            return false;
        }

        // The comparison depends on the current culture, so the same pair can compare differently
        // under another culture, e.g. Turkish i.
        return CultureInfo.CurrentCulture.CompareInfo.Compare(source, value, CompareOptions.IgnoreCase) == 0;
    }

    /// <summary>
    /// 检查子字符串是否与字符串匹配（不区分大小写，使用当前区域性比较操作）。
    /// </summary>
    /// <param name="source"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool CaseInsensitiveContains(this string? source, string? value)
    {
        // An empty value returns false, although an empty substring would otherwise be found at
        // index 0.
        if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(value))
        {
            return false;
        }
        return CultureInfo.CurrentCulture.CompareInfo.IndexOf(source, value, CompareOptions.IgnoreCase) >= 0;
    }

    /// <summary>
    /// 可空 DateTime，如果为空则返回 null，否则提取日期作为 DateOnly。
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public static DateOnly? ToDateOnly(this DateTime? dt)
    {
        return dt.HasValue ? DateOnly.FromDateTime(dt.Value) : null;
    }

    /// <summary>
    /// 转换为标准格式日期 yyyy-MM-dd。
    /// </summary>
    /// <param name="dt">可为空的日期</param>
    /// <returns>等值的标准格式日期（字符串）。</returns>
    public static string ToStandardDateString(this DateTime? dt)
    {
        return dt.HasValue ? dt.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : string.Empty;
    }

    /// <summary>
    /// 转换为标准格式分钟 yyyy-MM-dd HH:mm。
    /// </summary>
    /// <param name="dt">可为空的日期</param>
    /// <returns>等值的标准格式分钟（字符串）。</returns>
    public static string ToStandardMinuteString(this DateTime? dt)
    {
        return dt.HasValue ? dt.Value.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) : string.Empty;
    }

    /// <summary>
    /// 转换为标准格式分钟 yyyy-MM-dd HH:mm。
    /// </summary>
    /// <param name="dt">日期</param>
    /// <returns>等值的标准格式分钟（字符串）。</returns>
    public static string ToStandardMinuteString(this DateTime dt)
    {
        return dt.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 转换为详细的标准时间格式 yyyy-MM-dd HH:mm:ss。
    /// </summary>
    /// <param name="dt">可为空的日期</param>
    /// <returns>等值的标准格式时间（字符串）。</returns>
    public static string ToStandardTimeString(this DateTime? dt)
    {
        return dt.HasValue ? dt.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : string.Empty;
    }

    /// <summary>
    /// 转换为详细的标准时间格式 yyyyMMddHHmmssffffff。
    /// </summary>
    /// <param name="dt">可为空的日期</param>
    /// <returns>等值的标准格式时间（字符串）。</returns>
    public static string ToMillisecondString(this DateTime? dt)
    {
        // ffffff gives six fractional-second digits, so a four-digit year always yields 20
        // characters: 4 + 10 + 6.
        return dt.HasValue ? dt.Value.ToString("yyyyMMddHHmmssffffff", CultureInfo.InvariantCulture) : string.Empty;
    }

    /// <summary>
    /// 获取枚举值的描述（DescriptionAttribute 特性）
    /// </summary>
    /// <param name="t">枚举对应的类型</param>
    /// <param name="value">枚举的值</param>
    /// <returns>对应的描述</returns>
    public static string GetDescription(this Type t, object value)
    {
        // An undefined value has no enum name, so nothing matches and the result is an empty
        // string. Only the exact DescriptionAttribute type is read; subclasses are skipped.
        MemberInfo[] members = t.GetMembers();
        foreach (MemberInfo mInfo in members)
        {
            if (mInfo.Name == t.GetEnumName(value))
            {
                Attribute[] attrs = Attribute.GetCustomAttributes(mInfo);
                foreach (Attribute attr in attrs)
                {
                    if (attr.GetType() == typeof(DescriptionAttribute))
                    {
                        return ((DescriptionAttribute)attr).Description;
                    }
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// 深拷贝（Deep Copy）实现方式：使用 JsonSerialize
    /// 一种深拷贝实现方式。基于 JSON 序列化和反序列化实现。
    /// 此方法简单高效，适用于可序列化的对象；可能丢失某些特殊类型信息。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public static T DeepCloneJson<T>(this T source)
    {
        // Null throws here instead of returning null. Members the serializer does not write, such
        // as non-public ones, are not carried to the copy.
        if (source == null)
        {
            throw new ArgumentNullException(nameof(source), "Source object cannot be null.");
        }

        // 配置 JSON 序列化选项
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            WriteIndented = false,           // 不缩进（紧凑模式，节省内存）
            PropertyNameCaseInsensitive = true,
            ReferenceHandler = ReferenceHandler.IgnoreCycles, // 忽略循环引用
        };

        // 先序列化，再反序列化
        string json = JsonSerializer.Serialize(source, options);
        return JsonSerializer.Deserialize<T>(json, options)!;
    }

    /// <summary>
    /// 将 SQL 中的 SET @Param = 'Value'; 的声明方式转换为直接内联的方式。
    /// </summary>
    /// <param name="sql"></param>
    /// <returns></returns>
    public static string InlineEfParameters(this string sql)
    {
        using var reader = new StringReader(sql);
        Dictionary<string, string> paramMap = new Dictionary<string, string>();
        StringBuilder cleanedSql = new StringBuilder();

        string? line;
        while ((line = reader.ReadLine()) != null)
        {
            // Only lines beginning with "SET @" are taken as declarations, and they are left out
            // of the output. For example, "SET @p0 = 'a';" maps @p0 to 'a'.
            if (line.StartsWith("SET @", StringComparison.OrdinalIgnoreCase))
            {
                string[] parts = line.Split('=', 2);
                if (parts.Length == 2)
                {
                    // The key keeps its @ sign; only the leading SET is dropped, so a name such as
                    // @offset stays whole. Trailing semicolons are stripped from both key and value.
                    string key = parts[0].Substring(3).Trim().TrimEnd(';');
                    string value = parts[1].Trim().TrimEnd(';').Trim();
                    paramMap[key] = value;
                }
            }
            else
            {
                cleanedSql.AppendLine(line);
            }
        }

        string result = cleanedSql.ToString();
        // Substitution runs after every line is read, so a declaration placed after its use still
        // applies. Each key is replaced as plain ordinal text, longer keys first, so @p1 does not
        // replace the start of @p10.
        foreach (var kvp in paramMap.OrderByDescending(p => p.Key.Length))
        {
            result = result.Replace(kvp.Key, kvp.Value, StringComparison.Ordinal);
        }
        return result;
    }
}
