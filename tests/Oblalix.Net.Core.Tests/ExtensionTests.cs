/*
 * Exercises the core extension methods on sample data. These cover DataTable conversion in both
 * directions, case-insensitive string checks, date formatting that turns null into empty strings,
 * enum descriptions, JSON cloning and round-trips, and inlining of SQL parameters. Each test
 * builds its input inline, so no state is shared between them.
 */
using System.ComponentModel;
using System.Data;

namespace Oblalix.Net.Core.Tests;

public class ExtensionTests
{
    /// <summary>
    /// Mixes a reference, a nullable value and a list property to cover the unwrapping, DBNull and
    /// deep-copy cases.
    /// </summary>
    public class Row
    {
        public string? Name { get; set; }
        public int? Age { get; set; }
        public List<int> Scores { get; set; } = [];
    }

    public enum Color
    {
        /// <summary>
        /// Only Red carries a Description, so Blue shows the empty-string fallback.
        /// </summary>
        [Description("红色")] Red = 1,
        Blue = 2,
    }

    [Fact]
    public void ToDataTable_KeepsPropertyOrderUnwrapsNullableAndWritesDbNull()
    {
        // The second row has every property unset, which becomes DBNull in the table.
        DataTable table = new List<Row> { new() { Name = "a", Age = 3 }, new() }.ToDataTable();

        Assert.Equal(["Name", "Age", "Scores"], table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        // The column type is the underlying int, not Nullable<int>, because DataTable columns
        // cannot hold nullable types.
        Assert.Equal(typeof(int), table.Columns["Age"]!.DataType);
        Assert.Equal(3, table.Rows[0]["Age"]);
        Assert.Equal(DBNull.Value, table.Rows[1]["Name"]);
        // An empty list produces no columns even though the element type is known.
        Assert.Empty(new List<Row>().ToDataTable().Columns);
    }

    [Fact]
    public void ToEntities_SetsOnlyMatchingNonNullConvertibleColumns()
    {
        DataTable table = new();
        table.Columns.Add("Name", typeof(string));
        // Age is an object column, so the string "7" must be converted to int during mapping.
        table.Columns.Add("Age", typeof(object));
        table.Columns.Add("Other", typeof(string));
        table.Rows.Add("a", "7", "x");
        // DBNull leaves Name null, and "abc" cannot convert to int, so Age stays null without an
        // exception. The extra Other column matches no property and is ignored.
        table.Rows.Add(DBNull.Value, "abc", "y");

        List<Row> rows = table.ToEntities<Row>();

        Assert.Equal(("a", (int?)7), (rows[0].Name, rows[0].Age));
        Assert.Equal((null, (int?)null), (rows[1].Name, rows[1].Age));
    }

    [Fact]
    public void CaseInsensitiveCompare_HandlesNullAndEmpty()
    {
        Assert.True("Oblalix".CaseInsensitiveEquals("OBLALIX"));
        Assert.True(((string?)null).CaseInsensitiveEquals(null));
        Assert.False("a".CaseInsensitiveEquals(null));
        Assert.True("Hello".CaseInsensitiveContains("eLL"));
        // An empty search text returns false, unlike string.Contains, which returns true.
        Assert.False("Hello".CaseInsensitiveContains(""));
    }

    [Fact]
    public void DateStrings_UseStandardFormatsAndNullGivesEmpty()
    {
        // 1234560 ticks are 123.456 ms, so the compact string ends in the six fractional digits
        // 123456.
        DateTime? dt = new DateTime(2024, 3, 5, 7, 8, 9).AddTicks(1234560);

        Assert.Equal(new DateOnly(2024, 3, 5), dt.ToDateOnly());
        Assert.Equal("2024-03-05", dt.ToStandardDateString());
        Assert.Equal("2024-03-05 07:08", dt.ToStandardMinuteString());
        Assert.Equal("2024-03-05 07:08", dt.Value.ToStandardMinuteString());
        Assert.Equal("2024-03-05 07:08:09", dt.ToStandardTimeString());
        Assert.Equal("20240305070809123456", dt.ToMillisecondString());

        DateTime? none = null;
        Assert.Null(none.ToDateOnly());
        Assert.Equal("", none.ToStandardDateString());
        Assert.Equal("", none.ToStandardMinuteString());
        Assert.Equal("", none.ToStandardTimeString());
        Assert.Equal("", none.ToMillisecondString());
    }

    [Fact]
    public void GetDescription_ReadsDescriptionElseEmpty()
    {
        Assert.Equal("红色", typeof(Color).GetDescription(Color.Red));
        Assert.Equal("", typeof(Color).GetDescription(Color.Blue));
        // A value with no matching enum member falls back to empty, as a member without a
        // description does.
        Assert.Equal("", typeof(Color).GetDescription(9));
    }

    [Fact]
    public void DeepCloneJson_CopiesNestedValuesAndRejectsNull()
    {
        Row source = new() { Name = "a", Scores = [1, 2] };

        Row copy = source.DeepCloneJson();
        // Adding to the copy's list must leave the source untouched, which shows the nested list
        // was copied rather than shared.
        copy.Scores.Add(3);

        Assert.Equal("a", copy.Name);
        Assert.Equal([1, 2], source.Scores);
        Assert.Throws<ArgumentNullException>(() => ((Row?)null).DeepCloneJson());
    }

    [Fact]
    public void InlineEfParameters_DropsSetLinesAndReplacesLongerKeysFirst()
    {
        // The ten SET lines make @p1 a prefix of @p10, and the SET for @late comes after the
        // SELECT that uses it.
        string sql = string.Concat(Enumerable.Range(1, 10).Select(i => $"SET @p{i} = 'v{i}';\n"))
                     + "SELECT * FROM t WHERE a = @p1 AND b = @p10 AND c = @late;\nSET @late = 3;\n";

        // The expected text shows @p10 becomes 'v10' rather than 'v1'0, so longer names are
        // replaced first. It also shows a SET after its use still applies, and that SET lines are
        // removed.
        Assert.Equal("SELECT * FROM t WHERE a = 'v1' AND b = 'v10' AND c = 3;" + Environment.NewLine, sql.InlineEfParameters());
    }

    [Fact]
    public void Json_RoundTripsAndFailsSoftly()
    {
        string json = new Row { Name = "a", Age = 2 }.JsonSerialize();

        Assert.Equal("a", json.JsonDeserialize<Row>()!.Name);
        // A null object serializes to an empty string rather than "null".
        Assert.Equal("", ((Row?)null).JsonSerialize());
        Assert.Null(" ".JsonDeserialize<Row>());
        // Blank or malformed JSON yields null instead of throwing.
        Assert.Null("{bad".JsonDeserialize<Row>());
    }

    [Fact]
    public void StringJoin_JoinsWithSeparator()
    {
        Assert.Equal("a,b,c", new[] { "a", "b", "c" }.StringJoin(","));
    }
}
