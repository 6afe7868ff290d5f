/*
 * Checks app rules that need no server. The order view model built from a server order must nest
 * add-on lines under their main line. Action parameters stored by InitializeActions must come back
 * typed through ProcessAction. DataTables must round-trip through JsonHelper. Each test builds its
 * input inline and asserts on what the app code returns.
 */
using System.Data;
using GalteNo.Helpers.JsonConverters;
using GalteNo.Helpers.Orders;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Actions;
using Microsoft.Extensions.DependencyInjection;

namespace GalteNo.Tests;

/// <summary>Rules of the app's own code that the jobs rest on, run without the server.</summary>
public class AppRulesTests
{
    [Fact]
    public void Add_ons_from_the_server_nest_under_their_line_count_in_the_total_and_follow_its_quantity()
    {
        // L2 points to L1 through LinkedLineID but comes first in the list, so the conversion has
        // to find the parent whatever the order is.
        var order = new PDAOrderEntryDto
        {
            ID = "O1",
            OrderLines =
            [
                new() { ID = "L2", LinkedLineID = "L1", AQty = 2, Price = 1.5m, TTotalVal = 3m },
                new() { ID = "L1", LinkedLineID = "", AQty = 2, Price = 5m, TTotalVal = 9m },
                new() { ID = "L3", LinkedLineID = "", AQty = 1, Price = 4m, TTotalVal = 4m },
            ]
        }.ToPDAOrderEntrySingleViewModel();

        var main = order.OrderLines.Single(l => l.ID == "L1");
        Assert.Equal(new[] { "L1", "L3" }, order.OrderLines.Select(l => l.ID).OrderBy(x => x));
        Assert.Equal("L2", Assert.Single(main.LinkedLines).ID);
        // The expected 16 is the sum of the three TTotalVal values, 9 + 3 + 4. The expected
        // discount of 1 is L1's price 5 × quantity 2 = 10, less its total of 9.
        Assert.Equal(16m, order.CalculateOrderTotal());
        Assert.Equal(1m, order.TotalDiscount);

        // This raises the main line from 2 to 3, and the test expects the nested add-on to follow
        // it to 3.
        ItemHelper.QuanityPlus(order, main);
        Assert.Equal(3m, main.AQty);
        Assert.Equal(3m, main.LinkedLines[0].AQty);
    }

    [Fact]
    public void Action_parameters_are_read_under_the_resource_keys()
    {
        // This builds the app's real service container, so the action manager under test is the
        // one the app registers.
        var actions = MauiProgram.CreateMauiApp().Services.CreateScope().ServiceProvider.GetRequiredService<IPdaActionManagerService>();
        ActionDto Action(ActionDto.PDARestActionsEnum kind, params (string key, object value)[] data) =>
            new() { PdaAction = kind, ParamData = data.ToDictionary(d => d.key, d => (object?)d.value) };
        // Every parameter is passed as a string under its key, so the reads below also check the
        // conversion to decimals, lists and booleans.
        actions.InitializeActions(
        [
            Action(ActionDto.PDARestActionsEnum.OrderDiscount, ("DiscCat1", "5"), ("DiscCat2", "0"), ("DiscCat4", "20"), ("DiscountLocker", "1")),
            Action(ActionDto.PDARestActionsEnum.ChangePricelist, ("MultiPricelists", "pl-1;pl-2")),
            Action(ActionDto.PDARestActionsEnum.Transfer, ("SendToPrepCenter", "1")),
            Action(ActionDto.PDARestActionsEnum.Tip, ("TipChargeItem", "it-tip")),
        ]);

        var discounts = (Tuple<bool, List<decimal>>)actions.ProcessAction(ActionDto.PDARestActionsEnum.OrderDiscount)!;
        Assert.True(discounts.Item1);
        // DiscCat2 was given "0" and is missing from the expected list, while "5" and "20" come
        // back as decimals in key order.
        Assert.Equal(new[] { 5m, 20m }, discounts.Item2);
        Assert.Equal(new[] { "pl-1", "pl-2" }, (List<string>)actions.ProcessAction(ActionDto.PDARestActionsEnum.ChangePricelist)!);
        Assert.True((bool?)actions.ProcessAction(ActionDto.PDARestActionsEnum.Transfer));
        Assert.Equal("it-tip", actions.ProcessAction(ActionDto.PDARestActionsEnum.Tip));
        // LineDiscount was never passed to InitializeActions, so null is expected for it.
        Assert.Null(actions.ProcessAction(ActionDto.PDARestActionsEnum.LineDiscount));
    }

    [Fact]
    public void Data_tables_keep_their_column_types_through_the_json_converters()
    {
        var table = new DataTable("HEPAYMENTS");
        table.Columns.Add("heID");
        table.Columns.Add("heAmount", typeof(decimal));
        table.Columns.Add("heDate", typeof(DateTime));
        table.Rows.Add("P1", 12.5m, new DateTime(2026, 1, 2, 10, 30, 0));
        // The second row holds DBNull in the typed columns, to check that empty cells survive next
        // to the typed values.
        table.Rows.Add("P2", DBNull.Value, DBNull.Value);

        var back = JsonHelper.Deserialize<DataTable>(JsonHelper.Serialize(table));

        Assert.Equal(typeof(decimal), back.Columns["heAmount"]!.DataType);
        Assert.Equal(12.5m, back.Rows[0]["heAmount"]);
        Assert.Equal(new DateTime(2026, 1, 2, 10, 30, 0), back.Rows[0]["heDate"]);
        Assert.Equal(DBNull.Value, back.Rows[1]["heAmount"]);
        // The JSON is cut short before its closing brace, and Newtonsoft's serialization exception
        // must surface through JsonHelper.
        Assert.Throws<Newtonsoft.Json.JsonSerializationException>(() => JsonHelper.Deserialize<DataTable>("{\"Columns\":[]"));
    }
}
