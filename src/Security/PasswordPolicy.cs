/*
 * Checks a login password against one fixed rule and reports at most one message. Callers can show
 * the list directly, or use IsValid for a yes/no answer.
 */
namespace Oblalix.Net.Core.Security;

/// <summary>
/// 登录密码复杂度规则（10～20 位，含字母、数字和特殊字符）。
/// </summary>
public static class PasswordPolicy
{
    /// <summary>最小长度。</summary>
    public const int MinLength = 10;

    /// <summary>最大长度。</summary>
    public const int MaxLength = 20;

    /// <summary>用户可读的规则说明。</summary>
    public const string Description = "请设置 10-20 位，同时包含字母、数字、特殊字符的新密码。";

    /// <summary>校验密码是否符合系统登录策略。</summary>
    public static IReadOnlyList<string> Validate(string? password)
    {
        var errors = new List<string>();
        if (string.IsNullOrWhiteSpace(password))
        {
            errors.Add("请输入新密码。");
            return errors;
        }

        // Length counts UTF-16 characters, 10 to 20 inclusive. For example, "abc123!@#x" passes,
        // while nine characters or any space fails. Non-ASCII characters are allowed but count as
        // neither letter, digit nor special character.
        var isValid = password.Length is >= MinLength and <= MaxLength
                      && !password.Any(char.IsWhiteSpace)
                      && password.Any(HasLetter)
                      && password.Any(HasDigit)
                      && password.Any(HasSpecialCharacter);
        if (!isValid)
        {
            errors.Add(Description);
        }

        return errors;
    }

    /// <summary>判断密码是否符合系统登录策略。</summary>
    public static bool IsValid(string? password) => Validate(password).Count == 0;

    private static bool HasLetter(char value) => char.IsAsciiLetter(value);

    private static bool HasDigit(char value) => char.IsAsciiDigit(value);

    /// <summary>
    /// Any ASCII punctuation or symbol counts as special.
    /// </summary>
    private static bool HasSpecialCharacter(char value) =>
        char.IsAscii(value) && !char.IsAsciiLetterOrDigit(value) && !char.IsWhiteSpace(value);
}
