/*
 * Converts between Chinese year/month/day strings and hyphenated numeric dates, and derives birth
 * date, gender and age. The converters try exact patterns in a fixed order and return null when
 * none fits. The identity-number method throws ArgumentException instead.
 */
using System.Globalization;

namespace Oblalix.Net.Core;

public static class DateHelper
{
    /// <summary>
    /// 将中文日期格式（例如 "2018年02月"、"2018年06月4日"）转换为标准日期格式 "yyyy-MM-dd"。
    /// 支持的格式：
    /// 1. "2018年02月"：返回 "2018-02-01"
    /// 2. "2018年06月4日" 或 "2018年02月14日"：返回 "2018-06-04" 或 "2018-02-14"
    /// </summary>
    /// <param name="chineseDate">中文日期字符串</param>
    /// <returns>标准日期格式字符串，若格式不匹配则返回 null</returns>
    public static string? ConvertChineseDate(string chineseDate)
    {
        if (string.IsNullOrWhiteSpace(chineseDate))
        {
            return null;
        }

        // 处理 "yyyy年MM月" 格式
        if (DateTime.TryParseExact(chineseDate, "yyyy年MM月", null, DateTimeStyles.None, out DateTime dateOnlyMonth))
        {
            // Month-only input is padded to the first day, so the result always carries the day
            // 01.
            return dateOnlyMonth.ToString("yyyy-MM-01");
        }

        // 处理 "yyyy年MM月d日" 或 "yyyy年MM月dd日" 格式
        if (DateTime.TryParseExact(chineseDate, "yyyy年MM月d日", null, DateTimeStyles.None, out DateTime fullDate))
        {
            return fullDate.ToString("yyyy-MM-dd");
        }

        // 如果格式不匹配
        return null;
    }

    /// <summary>
    /// 将标准日期格式（如 yyyy-MM、yyyy-MM-dd）转换为中文日期格式：
    /// 1. "yyyy年MM月"：将标准格式的日期（如 "2024-1"、"2024-11" 或 "2024-01-01"）转换为 "2024年01月"、"2024年11月" 二种格式；
    /// 2. "yyyy年MM月dd日"：将标准格式的日期（如 "2024-09-05" 或 "2024-9-5"）转换为 "2024年09月05日"格式；
    /// </summary>
    /// <param name="standardDate">标准格式的日期</param>
    /// <param name="format">格式</param>
    /// <returns>返回中文日期格式，若日期格式不匹配则返回 null。</returns>
    public static string? ConvertStandardDate(string standardDate, string? format = null)
    {
        if (string.IsNullOrWhiteSpace(standardDate))
        {
            return null;
        }

        // 处理 yyyy-MM-dd 格式，例如 "2024-09-05" 或 "2024-9-5"
        if (DateTime.TryParseExact(standardDate, "yyyy-M-d", null, DateTimeStyles.None, out DateTime dateResult))
        {
            // The pattern with a day is tried first. A day-1 date becomes a month value only when
            // the caller passes format "m"; otherwise it keeps the full day.
            if (dateResult.Day == 1)
            {
                if (format == "m")
                {
                    return dateResult.ToString("yyyy年MM月");
                }
                return dateResult.ToString("yyyy年MM月dd日");
            }
            return dateResult.ToString("yyyy年MM月dd日");
        }

        // 处理 yyyy-MM 格式，例如 "2024-01" 或 "2024-1"
        if (DateTime.TryParseExact(standardDate, "yyyy-M", null, DateTimeStyles.None, out DateTime monthResult))
        {
            // This is reached only when no day part is present. M accepts one or two digits, so
            // both forms give the same zero-padded month.
            return monthResult.ToString("yyyy年MM月");
        }
        return null;
    }

    /// <summary>
    /// 通过身份证号 计算出生日期
    /// </summary>
    /// <param name="idCode">身份证号</param>
    /// <returns>返回出生日期与性别（号码无效时抛出异常）</returns>
    public static (DateTime? BirthDate, string Gender) GetDateOfBirthByIdCode(string idCode)
    {
        // Only the 18- and 15-character lengths pass this check. Content is not checked here, so
        // letters in the date or gender positions surface as the second ArgumentException below.
        if (string.IsNullOrWhiteSpace(idCode) ||
           (idCode.Length != 18 && idCode.Length != 15))
        {
            throw new ArgumentException("身份证号格式不正确", nameof(idCode));
        }

        DateTime? birthDate = null;
        string? gender = null;
        try
        {
            if (idCode.Length == 18)
            {
                // In the 18-character form, the eight characters from index 6 are yyyyMMdd and the
                // character at index 16 gives the gender: odd is 男, even is 女.
                string dateStr = idCode.Substring(6, 8);
                birthDate = DateTime.ParseExact(dateStr, "yyyyMMdd", CultureInfo.InvariantCulture);
                gender = (int.Parse(idCode.Substring(16, 1)) % 2 == 1) ? "男" : "女";
            }
            else
            {
                // The 15-character form holds only a two-digit year at index 6, so the century 19
                // is prefixed; its gender digit sits at index 14.
                string dateStr = "19" + idCode.Substring(6, 6);
                birthDate = DateTime.ParseExact(dateStr, "yyyyMMdd", CultureInfo.InvariantCulture);
                gender = (int.Parse(idCode.Substring(14, 1)) % 2 == 1) ? "男" : "女";
            }
        }
        catch
        {
            // Any parse failure, including a non-digit gender character, is rethrown as this one
            // ArgumentException without the inner exception.
            throw new ArgumentException("身份证号中的出生日期无效", nameof(idCode));
        }

        return (birthDate, gender!);
    }

    /// <summary>
    /// 通过出生日期计算年龄
    /// </summary>
    /// <param name="birthDate"></param>
    /// <returns></returns>
    public static int GetAgeByBirthDate(DateOnly birthDate)
    {
        DateOnly today = DateOnly.FromDateTime(DateTime.Now);
        int age = today.Year - birthDate.Year;
        // Subtracting years alone counts one too many while this year's birthday is still ahead.
        // Comparing today with the birthday moved forward by age years corrects that.
        if (today < birthDate.AddYears(age))
        {
            age--;
        }
        return age;
    }
}
