/*
 * Covers the static helpers for name casing, date text and ID codes, file writing, display names
 * and connection strings. The SQLite path tests and the final binding test use a per-instance temp
 * folder that Dispose removes. The binding test follows the same order as the example startup:
 * bind DatabaseOptions, require the connection string, then resolve SQLite paths into the
 * configured folder.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.Extensions.Configuration;

namespace Oblalix.Net.Core.Tests;

public class HelperTests : IDisposable
{
    /// <summary>
    /// A GUID-named folder keeps parallel test instances apart. It is created only when a helper
    /// writes into it.
    /// </summary>
    private readonly string _temp = Path.Combine(Path.GetTempPath(), "oblalix-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        if (Directory.Exists(_temp))
        {
            // The delete is recursive, so the sub folders the write and resolve tests create are
            // removed too.
            Directory.Delete(_temp, true);
        }
    }

    public class Person
    {
        /// <summary>
        /// Only Name has a Display attribute, so Code shows the fallback to the property name.
        /// </summary>
        [Display(Name = "姓名")]
        public string? Name { get; set; }

        public string? Code { get; set; }
    }

    [Fact]
    public void Convertuppercase_JoinsWordsInPascalCase()
    {
        // Leading, trailing and repeated spaces or underscores are dropped, and each remaining
        // word is capitalised and joined.
        Assert.Equal("OrderItem", StringHelper.Convertuppercase(" order  item "));
        Assert.Equal("IdName", StringHelper.Convertuppercase("__id name"));
        Assert.Equal("Id", StringHelper.ToUpper("_id"));
        Assert.Equal("", StringHelper.Convertuppercase("  "));
        Assert.Equal("Order", StringHelper.Convertuppercase("_ order"));
        Assert.Equal("", StringHelper.ToUpper(""));
    }

    [Fact]
    public void ConvertChineseDate_AcceptsMonthAndDayFormsOnly()
    {
        // A month-only form is completed with day 01.
        Assert.Equal("2018-02-01", DateHelper.ConvertChineseDate("2018年02月"));
        Assert.Equal("2018-06-04", DateHelper.ConvertChineseDate("2018年06月4日"));
        // Input without the Chinese year and month markers is rejected with null, even when it is
        // a valid date.
        Assert.Null(DateHelper.ConvertChineseDate("2018-06-04"));
    }

    [Fact]
    public void ConvertStandardDate_GivesChineseDayOrMonth()
    {
        // Unpadded month and day are padded to two digits.
        Assert.Equal("2024年09月05日", DateHelper.ConvertStandardDate("2024-9-5"));
        Assert.Equal("2024年01月", DateHelper.ConvertStandardDate("2024-01-01", "m"));
        Assert.Equal("2024年01月01日", DateHelper.ConvertStandardDate("2024-01-01"));
        // Year-month input gives the month form even without the "m" flag.
        Assert.Equal("2024年11月", DateHelper.ConvertStandardDate("2024-11"));
        Assert.Null(DateHelper.ConvertStandardDate("2024-13-01"));
    }

    [Fact]
    public void GetDateOfBirthByIdCode_ReadsDateAndGender()
    {
        // The 18-digit code carries the date as yyyyMMdd after the first six digits. The 15-digit
        // code carries it as yyMMdd with 19 assumed. Gender comes from the sequence digit's
        // parity: 2 gives 女 and 1 gives 男.
        Assert.Equal((new DateTime(1949, 12, 31), "女"), DateHelper.GetDateOfBirthByIdCode("11010519491231002X"));
        Assert.Equal((new DateTime(1949, 12, 31), "男"), DateHelper.GetDateOfBirthByIdCode("110105491231001"));
        Assert.Throws<ArgumentException>(() => DateHelper.GetDateOfBirthByIdCode("1101051949"));
        // Both a wrong length and an impossible date such as month 13 throw ArgumentException.
        Assert.Throws<ArgumentException>(() => DateHelper.GetDateOfBirthByIdCode("110105194913310021"));
    }

    [Fact]
    public void GetAgeByBirthDate_CountsOneLessBeforeBirthday()
    {
        DateOnly thirtyYearsAgo = DateOnly.FromDateTime(DateTime.Now).AddYears(-30);

        Assert.Equal(30, DateHelper.GetAgeByBirthDate(thirtyYearsAgo));
        // A birthday one day later has not yet arrived this year, so the age is one less.
        Assert.Equal(29, DateHelper.GetAgeByBirthDate(thirtyYearsAgo.AddDays(1)));
    }

    [Fact]
    public void WriteToFile_CreatesFolderOverwritesAndAppends()
    {
        string path = Path.Combine(_temp, "sub", "a.txt");

        // The first write must create the missing sub folder. The second overwrites "old", and the
        // third appends.
        FileHelper.WriteToFile(path, "old");
        FileHelper.WriteToFile(path, "a");
        FileHelper.WriteToFile(path, "b", isCover: false);

        // The line break appears once, after the appended text.
        Assert.Equal("ab" + Environment.NewLine, File.ReadAllText(path));
        Assert.Throws<ArgumentException>(() => FileHelper.WriteToFile(" ", "x"));
        Assert.Throws<ArgumentNullException>(() => FileHelper.WriteToFile(path, null!));
    }

    [Fact]
    public void DisplayNames_UseDisplayAttributeElsePropertyName()
    {
        Assert.Equal("姓名", AttributeHelper.GetDisplayName(typeof(Person), "Name"));
        Assert.Equal("Code", AttributeHelper.GetDisplayName(typeof(Person), "Code"));
        // An unknown property name is returned unchanged instead of failing.
        Assert.Equal("Missing", AttributeHelper.GetDisplayName(typeof(Person), "Missing"));
        Assert.Equal(new Dictionary<string, string> { ["Name"] = "姓名", ["Code"] = "Code" },
            AttributeHelper.GetDisplayNameDictionary(typeof(Person)));
    }

    [Fact]
    public void GetRequired_ReturnsValueOrNamesTheMissingSetting()
    {
        Assert.Equal("Data Source=a.db", ConnectionStringHelper.GetRequired("Data Source=a.db", "Oblalix.DB"));
        // A whitespace-only value counts as missing. The message is the shared template filled
        // with the setting name.
        var ex = Assert.Throws<InvalidOperationException>(() => ConnectionStringHelper.GetRequired(" ", "Oblalix.DB"));
        Assert.Equal(string.Format(ConnectionStringHelper.MissingConnectionStringMessage, "Oblalix.DB"), ex.Message);
    }

    [Fact]
    public void Resolve_PutsRelativeSqlitePathsInTheConfiguredFolder()
    {
        // Spaces around the equals sign are tolerated and dropped in the output. Both Data Source
        // and Filename are rewritten, and other pairs keep their order.
        string resolved = SqliteConnectionStringHelper.Resolve("Data Source = app.db;Mode=ReadWrite;Filename=b.db", _temp);

        Assert.Equal($"Data Source={Path.Combine(_temp, "app.db")};Mode=ReadWrite;Filename={Path.Combine(_temp, "b.db")}", resolved);
        // Resolving creates the target folder, so SQLite can open the file later.
        Assert.True(Directory.Exists(_temp));
        // In-memory, absolute, URI and non-SQLite keys are all returned exactly as given.
        foreach (string kept in new[] { "Data Source=:memory:", "Data Source=/var/a.db", "Data Source=file://a.db", "Host=a.db" })
        {
            Assert.Equal(kept, SqliteConnectionStringHelper.Resolve(kept, _temp));
        }
    }

    [Fact]
    public void ResolveDataDirectory_MakesConfiguredRelativeFolderAbsoluteAndCreatesIt()
    {
        // The relative folder resolves against the app's base directory, not the working
        // directory. It is deleted here because it lies outside the temp folder that Dispose
        // cleans.
        string relative = Path.Combine("data", Guid.NewGuid().ToString("N"));

        string directory = SqliteConnectionStringHelper.ResolveDataDirectory(relative);

        Assert.Equal(Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, relative)), directory);
        Assert.True(Directory.Exists(directory));
        Directory.Delete(directory);
    }

    [Fact]
    public void DatabaseSection_BindsAtStartAndResolvesTheSqliteConnection()
    {
        // The keys match the appsettings layout, so this test binds options the same way the
        // example program does at startup.
        IConfiguration configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["ConnectionStrings:Oblalix.DB"] = "Data Source=oblalix.db",
            [DatabaseOptions.TypeKey] = "SQLITE",
            [DatabaseOptions.SqliteDataDirectoryKey] = _temp,
        }).Build();

        DatabaseOptions options = configuration.GetSection(DatabaseOptions.SectionName).Get<DatabaseOptions>()!;
        string connectionString = ConnectionStringHelper.GetRequired(configuration.GetConnectionString("Oblalix.DB"), "Oblalix.DB");

        Assert.Equal(DatabaseProvider.SQLITE, options.Type);
        Assert.Equal($"Data Source={Path.Combine(_temp, "oblalix.db")}",
            SqliteConnectionStringHelper.Resolve(connectionString, options.SqliteDataDirectory));
    }
}
