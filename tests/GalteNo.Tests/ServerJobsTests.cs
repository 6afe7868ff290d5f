using System.Data;
using GalteNo.Auth.Providers;
using GalteNo.Helpers.Orders;
using GalteNo.Models.Extensions;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Shared.Dtos.Customers;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Sections;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Dtos.Specifics;
using GalteNo.Shared.Mappers;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace GalteNo.Tests;

/// <summary>The server-backed jobs, run through the app's own services (MauiProgram's DI) against stubs/Server.</summary>
[Collection("Server")]
public class ServerJobsTests(ServerFixture server)
{
    const string Section = "sec-1";

    /// <summary>The app signed in as the login page and the loading screen do it, with its cashier opened.</summary>
    sealed class SignedIn
    {
        public IServiceProvider Services = null!;
        public InitialDataDto Init = null!;
        public string Cashier = null!;

        public async Task<ResponseResult<T>> Send<T>(string operation, params object?[] args) =>
            await Services.GetRequiredService<IPylonWebService<T>>().ServerRequest(
                new ServerRequestDto { Logic = "PDAServer", Operation = operation, Args = args! }, default, false, false);

        public async Task<T> Call<T>(string operation, params object?[] args)
        {
            var result = await Send<T>(operation, args);
            Assert.True(result.Success, $"{operation}: {result.ErrorMessage}");
            return result.Data;
        }

        public async Task<PDAOrderEntryViewModel> Order(string operation, params object?[] args) =>
            (await Call<PDAOrderEntryDto>(operation, args)).ToPDAOrderEntrySingleViewModel();

        public async Task<PDAOrderEntryViewModel> OpenTable(string tableId) =>
            await Order("CreateNewOrderSelection", Init, tableId, Cashier, Section);

        public async Task<PDAOrderEntryViewModel> Reload(PDAOrderEntryViewModel order) =>
            await Order("OrderSelectionAction", Init, order.ID, Cashier, Section);

        /// <summary>Adds an item the way the items page does, priced from the menu the server sent.</summary>
        public async Task<PDAOrderLineEntryViewModel> Add(PDAOrderEntryViewModel order, string itemId, int seat = 0)
        {
            var item = (await Call<PDAItemDto>("GetPDASingleItemItem", itemId, "bu-1", Section, order.PricelistID, false, "dst-1", null)).ToItemSingleViewModel();
            ItemViewModel last = null!;
            ItemHelper.ItemAdd(item, order, ref last, seat);
            return order.OrderLines!.Last();
        }

        /// <summary>Saves the order as leaving the order page does, and reads it back.</summary>
        public async Task<PDAOrderEntryViewModel> Save(PDAOrderEntryViewModel order)
        {
            Assert.Equal(order.ID, await Call<string>("GetOrCreateRetEntry", order.ToPDAOrderEntrySingleDto(), Init, Section, Cashier, true));
            return await Reload(order);
        }

        public object[] Line(PDAOrderEntryViewModel order, string itemId) =>
            [new List<PDAOrderLineEntryDto> { order.OrderLines!.First(l => l.ItemID == itemId).ToSinglePDAOrderLineEntryDto() }];

        public async Task<List<TablesPerSectionDto>> Tables() => await Call<List<TablesPerSectionDto>>("GetTablesForSection", Section);
    }

    async Task<(ExternalAuthStateProvider auth, IServiceProvider services)> App()
    {
        var services = MauiProgram.CreateMauiApp().Services.CreateScope().ServiceProvider;
        var saved = await services.GetRequiredService<ILoginSettingsService>().SaveLoginSettingsAsync(new LoginSettingsDto
        {
            IpAddress = server.Host, Port = server.Port, StationName = "PDA1", ApplicationName = "Hercules.Restaurant.Start", DatabaseAlias = "main",
            Company = "ΕΤΑΙ-001", Branch = "000001", Warehouse = "000001", HubIpAddress = server.Host, HubPort = 13777,
        });
        Assert.True(saved.Success, saved.ErrorMessage);
        return ((ExternalAuthStateProvider)services.GetRequiredService<AuthenticationStateProvider>(), services);
    }

    async Task<SignedIn> SignIn()
    {
        var (auth, services) = await App();
        var (state, error) = await auth.LogInAsync(new LoginModelDto("waiter", "1234"));
        Assert.Equal("", error);
        Assert.True(state.User.Identity!.IsAuthenticated);
        var app = new SignedIn { Services = services };
        // Kept as the loading screen keeps it: stored in SQLite's shape and read back.
        app.Init = (await app.Call<InitialDataDto>("GetInitialData", "ΕΤΑΙ-001", "000001", "PDA1", "")).ToInitialDataModel().ToInitialDataDto();
        var cashier = await app.Call<Tuple<DataTable, bool, string>>("PDAShouldOpenCashier", app.Init, Section);
        if (cashier.Item2) await app.Call<string>("PDAOpenCashier", app.Init, Section, 50m, null, cashier.Item3);
        app.Cashier = cashier.Item3;
        return app;
    }

    [Fact]
    public async Task Login_checks_the_user_and_initial_data_sets_up_the_station()
    {
        var (auth, _) = await App();
        var (_, error) = await auth.LogInAsync(new LoginModelDto("waiter", "wrong"));
        Assert.Equal("Wrong user name or password", error);

        var app = await SignIn();
        Assert.Equal(["sec-1", "sec-2"], app.Init.SectionIDList);
        var setup = app.Init.SectionsSetupList!.Single(s => s.SectionId == Section);
        Assert.Equal(("127.0.0.1", server.Port.ToString()), (setup.DeviceManagerIPAddress, setup.DeviceManagerPort));
        Assert.Contains(app.Init.PdaRestActionsList, a => a.PdaAction == ActionDto.PDARestActionsEnum.OrderDiscount && a.ParamData!.ContainsKey("DiscCat1"));
        Assert.Equal("240413", await app.Call<string>("GetAppServerVersion"));
    }

    [Fact]
    public async Task Sync_stores_every_master_data_table()
    {
        var app = await SignIn();
        var sync = app.Services.GetRequiredService<ISyncService>();
        var data = await sync.GetDataForSync();
        Assert.True(data.Success, data.ErrorMessage);
        Assert.Equal(9, data.Data.Tables.Count);
        foreach (DataTable table in data.Data.Tables)
        {
            var stored = await sync.InsertSyncedTableToDB(table);
            Assert.True(stored.Success, $"{table.TableName}: {stored.ErrorMessage}");
        }
        Assert.Equal(16, data.Data.Tables["TablesPerSection"]!.Rows.Count);
    }

    [Fact]
    public async Task Section_shows_its_menu_and_the_cashier_opens_once()
    {
        var app = await SignIn();
        var sections = await app.Call<List<SectionDto>>("GetSections", app.Init.SectionIDList);
        Assert.Equal(10, sections.Single(s => s.Id == Section).TotalTables);
        var menu = await app.Call<List<PDACategoryDto>>("GetCategoriesAndItems", Section, app.Init.PDARoleId, "bu-1", "cat-root", "pl-2", false, false, "dst-1");
        Assert.Equal(3.50m, menu.Single(c => c.Id == "cat-drinks").Items.Single(i => i.Id == "it-beer").Price);
        var again = await app.Call<Tuple<DataTable, bool, string>>("PDAShouldOpenCashier", app.Init, Section);
        Assert.False(again.Item2);
        Assert.Equal(app.Cashier, again.Item3);
    }

    [Fact]
    public async Task Opening_a_table_with_covers_and_items_shows_on_the_tables_page()
    {
        var app = await SignIn();
        var order = await app.OpenTable("t-1");
        Assert.Equal(("Retail customer", "pl-1"), (order.CustomerStr, order.PricelistID));
        var row = (await app.Tables()).Single(t => t.OrderID == order.ID);
        Assert.Equal("t-1", row.TableId);
        Assert.NotNull(row.OpenTime);

        Assert.Equal(2, await app.Call<int>("UpdateResCoversPDANew", order.ID, 2));
        order.ResCovers = 2;
        (await app.Add(order, "it-cover")).AQty = 2;
        await app.Add(order, "it-steak");
        await app.Add(order, "it-beer");
        order = await app.Save(order);
        Assert.Equal(26.00m, order.RunTotal);
        Assert.All(order.OrderLines!, l => Assert.False(l.IsNewLine));
        row = (await app.Tables()).Single(t => t.OrderID == order.ID);
        Assert.Equal(((short)2, (decimal?)26.00m), (row.Covers, row.RunTotal));

        var empty = await app.OpenTable("t-2");
        Assert.True(await app.Call<bool>("DeleteEmptyOrderPDANew", empty, app.Init, Section, app.Cashier));
        Assert.Null((await app.Tables()).Single(t => t.TableId == "t-2").OpenTime);
    }

    [Fact]
    public async Task Specifics_add_notes_and_priced_add_ons_to_a_line()
    {
        var app = await SignIn();
        var order = await app.OpenTable("t-3");
        (await app.Add(order, "it-steak")).AQty = 2;
        order = await app.Save(order);
        var specifics = await app.Call<List<OrderSpecificsDto>>("GetPDAItemSpecifics", "it-steak", order.DcsrID, order.PricelistID);
        Assert.Equal(["Cooking", "Extras"], specifics.Select(s => s.ResOrderSpecificsName).Distinct());

        var steak = order.OrderLines!.Single();
        var bacon = specifics.Single(s => s.SpecificsDescription == "Bacon");
        steak.LinkedLines.Add(new PDAOrderLineEntryViewModel { ID = Guid.NewGuid().ToString(), ItemID = bacon.SpecificsItemID, Price = bacon.Price, AQty = steak.AQty, LinkedLineID = steak.ID, Color = 0 });
        steak.SpecificsPerEntryLines.Add(new PDASpecificsPerEntryLineViewModel { ID = Guid.NewGuid().ToString(), RtelID = steak.ID, RocsID = "opt-rare", Notes = "Rare" });
        order = (await app.Call<PDAOrderEntryDto>("SetOrderSpecificsPDANew", order, app.Init, Section, app.Cashier, steak.ToSinglePDAOrderLineEntryDto())).ToPDAOrderEntrySingleViewModel();
        steak = order.OrderLines!.Single();
        Assert.Equal(("Rare", "5.00"), (steak.GetComments(), steak.LinkedLines.Single().TTotalVal));
        Assert.Equal(41.00m, order.CalculateOrderTotal());
    }

    [Fact]
    public async Task Quantity_price_and_line_discount_are_recomputed_by_the_server()
    {
        var app = await SignIn();
        var order = await app.OpenTable("t-4");
        await app.Add(order, "it-steak");
        await app.Add(order, "it-esp");
        order = await app.Save(order);

        order = await app.Order("ChangeLinesQtyPDANew", 2m, order, app.Init, Section, app.Cashier, app.Line(order, "it-steak")[0]);
        Assert.Equal("36.00", order.OrderLines!.Single(l => l.ItemID == "it-steak").TTotalVal);
        order = await app.Order("ChangeLinesPricePDANew", "20.", order, app.Init, Section, app.Cashier, app.Line(order, "it-steak")[0]);
        Assert.Equal("40.00", order.OrderLines!.Single(l => l.ItemID == "it-steak").TTotalVal);
        order = await app.Order("SetItemDiscountPDANew", true, 10m, order, app.Init, Section, app.Cashier, app.Line(order, "it-steak")[0]);
        Assert.Equal(("36.00", 38.50m, 4.00m), (order.OrderLines!.Single(l => l.ItemID == "it-steak").TTotalVal, order.CalculateOrderTotal(), order.TotalDiscount));

        Assert.False(await app.Call<bool>("AllowItemChangePrice", "it-esp"));
        var refused = await app.Send<PDAOrderEntryDto>("ChangeLinesPricePDANew", "1", order, app.Init, Section, app.Cashier, app.Line(order, "it-esp")[0]);
        Assert.False(refused.Success);
    }

    [Fact]
    public async Task Order_discount_is_spread_over_the_lines()
    {
        var app = await SignIn();
        var order = await app.OpenTable("t-5");
        await app.Add(order, "it-salad");
        await app.Add(order, "it-moussaka");
        order = await app.Save(order);
        order = await app.Order("SetOrderDiscountPDANew", 5m, false, order, app.Init, Section, app.Cashier);
        Assert.Equal((14.50m, 5.00m), (order.CalculateOrderTotal(), order.TotalDiscount));
        order = await app.Order("SetOrderDiscountPDANew", 0m, true, order, app.Init, Section, app.Cashier);
        Assert.Equal(19.50m, order.CalculateOrderTotal());
        Assert.False((await app.Send<PDAOrderEntryDto>("SetOrderDiscountPDANew", 101m, true, order, app.Init, Section, app.Cashier)).Success);
    }

    [Fact]
    public async Task Course_unit_and_seat_of_a_line_change_on_the_server()
    {
        var app = await SignIn();
        var order = await app.OpenTable("t-6");
        await app.Add(order, "it-wine");
        order = await app.Save(order);
        order = await app.Order("SetLineCoursePDANew", "crs-main", order, app.Init, Section, app.Cashier, app.Line(order, "it-wine")[0]);
        Assert.Equal("crs-main", order.OrderLines!.Single().RsmcID);

        var units = new PylonPropertyMapper<AlterMUVIewModel>().MapTable(await app.Call<DataTable>("GetItemAlterInfos", "it-wine")).ToList();
        var glass = units.Single(u => u.Name == "Glass");
        order = await app.Order("SetLineAlterMUPDANew", "it-wine", "bu-1", "pl-1", "dst-1", glass.MsntID, order, app.Init, Section, app.Cashier, app.Line(order, "it-wine")[0]);
        Assert.Equal((4.50m, "mu-glass"), (order.OrderLines!.Single().Price, order.OrderLines!.Single().AlterMsntID));

        Assert.Equal(1, await app.Call<int>("ChangeLineSeatPDANew", order.OrderLines!.Single().ID, (short)2));
        Assert.Equal(2, (await app.Reload(order)).OrderLines!.Single().Seat);
    }

    [Fact]
    public async Task Customer_price_list_and_remarks_of_an_order()
    {
        var app = await SignIn();
        var order = await app.OpenTable("t-7");
        await app.Add(order, "it-beer");
        order = await app.Save(order);

        var customers = new PylonPropertyMapper<OrderCustomerDto>().MapTable(await app.Call<DataTable>("GetCustomersPDANew", "acme", 50)).ToList();
        order = await app.Order("ChangeOrderCustomerPDANew", order, app.Init, Section, customers.Single().Id, app.Cashier);
        Assert.Equal("ACME SA", order.CustomerStr);

        var lists = await app.Call<DataTable>("GetPriceListsPDANew", app.Init.CompId, order.PricelistID, new List<string> { "pl-1", "pl-2" });
        Assert.Equal(2, lists.Rows.Count);
        order = await app.Order("ChangeOrderPriceListPDANew", order, app.Init, Section, app.Cashier, "pl-2");
        Assert.Equal(("Happy hour", 3.50m), (order.PricelistName, order.CalculateOrderTotal()));

        Assert.True(await app.Call<bool>("UpdateOrderRemarksPDANew", "no ice", order.ID));
        Assert.Equal("no ice", (await app.Reload(order)).Remarks);
    }

    [Fact]
    public async Task New_order_transfer_and_merge_of_tables()
    {
        var app = await SignIn();
        var first = await app.OpenTable("t-8");
        await app.Add(first, "it-beer");
        var second = await app.Order("OpenNewOrderPDANew", first, app.Init, Section, "t-8", app.Cashier);
        Assert.Equal(2, (await app.Tables()).Count(t => t.TableId == "t-8" && t.OrderID != null));

        await app.Add(second, "it-water");
        Assert.True(await app.Call<bool>("ChangeOrderTablePDANew", second, app.Init, Section, app.Cashier, "t-9"));
        Assert.Equal(second.ID, (await app.Tables()).Single(t => t.TableId == "t-9").OrderID);

        Assert.True(await app.Call<bool>("MergeOrdersPDANew", await app.Reload(second), app.Init, Section, app.Cashier, second.ID, first.ID));
        var tables = await app.Tables();
        Assert.Null(tables.Single(t => t.TableId == "t-9").OrderID);
        Assert.Equal(6.00m, tables.Single(t => t.TableId == "t-8").RunTotal);
        Assert.Equal("it-beer it-water", string.Join(" ", (await app.Reload(first)).OrderLines!.Select(l => l.ItemID)));
    }

    [Fact]
    public async Task Restore_discards_what_the_device_did_not_save()
    {
        var app = await SignIn();
        var order = await app.OpenTable("t-10");
        await app.Add(order, "it-baklava");
        order = await app.Save(order);
        await app.Add(order, "it-baklava");
        var restored = await app.Order("RestoreOrderPDANew", order.ID, app.Init.SectionsSetupList![0], app.Init);
        Assert.Single(restored.OrderLines!);
        restored = await app.Order("GetOrCreateRetEntryAndRestore", order.ToPDAOrderEntrySingleDto(), app.Init, Section, app.Cashier);
        Assert.Equal(10.00m, restored.CalculateOrderTotal());
    }
}
