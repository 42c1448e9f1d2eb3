/*
 * Checks the password policy's messages and the metadata attributes. Each attribute is applied to
 * the nested Order type, its property and its method. Reflection then reads them back to confirm
 * the constructor arguments and the defaults of properties left unset.
 */
using System.Reflection;
using Oblalix.Net.Core.Security;

namespace Oblalix.Net.Core.Tests;

public class AttributeAndSecurityTests
{
    /// <summary>
    /// Most attributes here are left with default settings, so the second test can assert what
    /// those defaults are.
    /// </summary>
    [ApiCatalog("order/list")]
    [MenuAuthorize("order.view")]
    [LogMetadata("List")]
    [Encryption]
    [Export]
    public class Order
    {
        [Import]
        [FieldMeta(ExampleValue = "A01")]
        public string? Code { get; set; }

        [ApiMetadata("001", Stability = ApiMethodStability.Experimental)]
        public void List() { }
    }

    [Fact]
    public void PasswordPolicy_NeedsLengthLetterDigitSpecialAndNoWhitespace()
    {
        // Ten characters with a letter, a digit and a symbol pass.
        Assert.True(PasswordPolicy.IsValid("Abcdef123!"));
        // Blank input gets the prompt message rather than the policy description.
        Assert.Equal(["请输入新密码。"], PasswordPolicy.Validate(" "));
        // In order, these are too short, too long, missing a digit, missing a letter, missing a
        // symbol and containing a space. Each fails with the single description message, not one
        // message per broken rule.
        foreach (string weak in new[] { "Abc12345!", "Abcdefghi123456789!xy", "Abcdefghij!", "1234567890!", "Abcdef1234", "Abc 12345!" })
        {
            Assert.Equal([PasswordPolicy.Description], PasswordPolicy.Validate(weak));
        }
    }

    [Fact]
    public void Attributes_ReadBackWithDocumentedDefaults()
    {
        Type type = typeof(Order);
        PropertyInfo code = type.GetProperty(nameof(Order.Code))!;

        Assert.Equal("order/list", type.GetCustomAttribute<ApiCatalogAttribute>()!.Path);
        Assert.Equal("order.view", type.GetCustomAttribute<MenuAuthorizeAttribute>()!.PolicyName);
        LogMetadataAttribute log = type.GetCustomAttribute<LogMetadataAttribute>()!;
        // An unset description reads back as an empty string, and logging is on by default.
        Assert.Equal(("List", "", true), (log.ActionName, log.ActionDescription, log.IsEnabled));
        // With no argument, EncryptType defaults to 10.
        Assert.Equal(10, type.GetCustomAttribute<EncryptionAttribute>()!.EncryptType);
        ExportAttribute export = type.GetCustomAttribute<ExportAttribute>()!;
        Assert.True(export.AllowExport);
        Assert.Empty(export.ExportNumbers);
        Assert.Empty(export.FeatureNumbers);
        ImportAttribute import = code.GetCustomAttribute<ImportAttribute>()!;
        Assert.True(import.AllowImport && import.AllowBlank);
        Assert.Equal("A01", code.GetCustomAttribute<FieldMetaAttribute>()!.ExampleValue);
        ApiMetadataAttribute api = type.GetMethod(nameof(Order.List))!.GetCustomAttribute<ApiMetadataAttribute>()!;
        Assert.Equal(("001", ApiMethodStability.Experimental), (api.Number, api.Stability));
        // The number argument is mandatory, so null is rejected at construction.
        Assert.Throws<ArgumentNullException>(() => new ApiMetadataAttribute(null!));
    }
}
