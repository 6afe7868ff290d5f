/*
 * Builds a two-table DataSet by hand and checks that MapDocEntries groups each line under the head
 * whose heID its heRtdeID names, keeping the lines' order. It also checks that int and long
 * columns come back as long and int values, with DBNull becoming null.
 */
using System.Data;
using GalteNo.Shared.Helpers;

namespace GalteNo.Tests;

public class SharedMappingTests
{
    [Fact]
    public void MapDocEntries_attaches_lines_to_their_head_and_converts_column_types()
    {
        var set = new DataSet();
        var heads = set.Tables.Add("HERETDOCENTRIES");
        heads.Columns.Add("heID");
        heads.Columns.Add("heRefNumber", typeof(int));
        heads.Rows.Add("D1", 17);
        heads.Rows.Add("D2", DBNull.Value);
        var lines = set.Tables.Add("HERETAILENTRYLINES");
        lines.Columns.Add("heID");
        lines.Columns.Add("heRtdeID");
        lines.Columns.Add("heLineNum", typeof(long));
        lines.Rows.Add("L1", "D1", 1L);
        lines.Rows.Add("L2", "D2", 2L);
        lines.Rows.Add("L3", "D1", 3L);

        var docs = PylonMapHelper.MapDocEntries(set).RetDocEntries;

        // 17, stored as an int, comes back as a long, and D2's DBNull gives null.
        Assert.Equal(17L, docs[0].RefNumber);
        Assert.Null(docs[1].RefNumber);
        Assert.Equal(new[] { "L1", "L3" }, docs[0].RetailEntryLines.Select(l => l.ID));
        Assert.Equal(new int?[] { 1, 3 }, docs[0].RetailEntryLines.Select(l => l.LineNum));
        Assert.Equal("L2", Assert.Single(docs[1].RetailEntryLines).ID);
    }
}
