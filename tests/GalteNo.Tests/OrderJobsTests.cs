/*
 * Drives the app's pages with bUnit and then asks the server, through the same PDAServer
 * operations the pages call, what it stored. SignIn builds one Waiter per test: a fresh app from
 * MauiProgram, a render context that falls back to that app's services, a sign-in to the shared
 * server fixture, and the terrace's initial data, menu, actions and cashier written into
 * GlobalData. Seat opens orders straight on the server, so a test can start on a page other than
 * the tables page. The static helpers find elements by CSS class, exact text or position, and wait
 * or poll, because navigation and some handlers finish after the click returns.
 */
using AngleSharp.Dom;
using Bunit;
using GalteNo.Components.Layout;
using GalteNo.Components.Pages;
using GalteNo.Helpers.Orders;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Sections;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Actions;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using GalteNo.Services.Implementations;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using System.Data;

namespace GalteNo.Tests;

/// <summary>The ordering jobs as the pages run them, rendered with bUnit on the app's own services
/// (MauiProgram's DI), against stubs/Server; each checks what the server then holds.</summary>
[Collection("Server")]
public class OrderJobsTests(ServerFixture server)
{
    /// <summary>The terrace: its tables are this class's alone (the main hall's are shared with other tests).</summary>
    const string Section = "sec-2";

    /// <summary>
    /// Collects error messages so a test can count them; success and warning messages are dropped.
    /// </summary>
    sealed class Notes : IMessageNotificationService
    {
        /// <summary>
        /// Only ShowErrorMessage appends, in the order the pages raised the errors.
        /// </summary>
        public readonly List<string> Errors = [];
        public Task ShowSuccessMessage(string message) => Task.CompletedTask;
        public Task ShowErrorMessage(string errorMessage) { Errors.Add(errorMessage); return Task.CompletedTask; }
        public Task ShowWarningMessage(string message) => Task.CompletedTask;
    }

    /// <summary>A waiter signed in, with the section chosen and the cashier open, as the login, loading and
    /// sections pages leave the app; pages are rendered on its services.</summary>
    sealed class Waiter
    {
        /// <summary>
        /// The bUnit context that renders pages; its services include navigation and Notes, and
        /// fall back to App for the rest.
        /// </summary>
        public BunitContext Ctx = null!;
        /// <summary>
        /// The provider MauiProgram built; Data and Global read its IGlobalDataService, which pages
        /// get through the fallback because Ctx does not register its own.
        /// </summary>
        public IServiceProvider App = null!;
        /// <summary>
        /// Resolved on each access rather than cached.
        /// </summary>
        public IGlobalDataService Data => App.GetRequiredService<IGlobalDataService>();
        public GlobalData Global => Data.GetGlobalData();
        /// <summary>
        /// The order the pages hold on the device, unsaved changes included; Stored gives the
        /// server's copy.
        /// </summary>
        public PDAOrderEntryViewModel Order => Data.GetCurrentOrderEntryViewModel();
        /// <summary>
        /// Read by Went to see where the pages have navigated.
        /// </summary>
        public string Uri => Ctx.Services.GetRequiredService<NavigationManager>().Uri;

        /// <summary>
        /// Posts a Hercules/PDAServer operation through the app's IPylonWebService&lt;T&gt;, fails
        /// the test with the server's message when Success is false, and otherwise returns Data.
        /// </summary>
        public async Task<T> Call<T>(string operation, params object?[] args)
        {
            // The null-forgiving mark only silences the nullable warning for args; null arguments
            // are still sent.
            var result = await App.GetRequiredService<IPylonWebService<T>>().ServerRequest(
                new ServerRequestDto { Domain = "Hercules", Logic = "PDAServer", Operation = operation, Args = args! });
            Assert.True(result.Success, $"{operation}: {result.ErrorMessage}");
            return result.Data;
        }

        /// <summary>The current order as the server holds it (what reopening the table shows).</summary>
        public async Task<PDAOrderEntryViewModel> Stored(string? orderId = null) =>
            (await Call<PDAOrderEntryDto>("OrderSelectionAction", Global.InitialDataDto, orderId ?? Order.ID, Global.CashierId, Section)).ToPDAOrderEntrySingleViewModel();

        /// <summary>
        /// One entry per open order, so a table holding two orders appears twice, as the new-order
        /// test counts.
        /// </summary>
        public async Task<List<TablesPerSectionDto>> Tables() => await Call<List<TablesPerSectionDto>>("GetTablesForSection", Section);

        /// <summary>Opens a free table and adds items, saved as leaving the items page saves them.</summary>
        public async Task<PDAOrderEntryViewModel> Seat(string tableId, params string[] itemIds)
        {
            // The new order on the table comes back as a DTO and is turned into the view model the
            // pages use.
            var order = (await Call<PDAOrderEntryDto>("CreateNewOrderSelection", Global.InitialDataDto, tableId, Global.CashierId, Section)).ToPDAOrderEntrySingleViewModel();
            // Every item of every category of the terrace, from the PDACategories that SignIn
            // cached on its setup; Single throws if an id is not on that menu.
            var menu = Global.InitialDataDto.SectionsSetupList!.Single(s => s.SectionId == Section).PDACategories!.SelectMany(c => c.Items).ToList();
            // ItemAdd takes the last added item by ref; it starts as null before the first add.
            ItemViewModel last = null!;
            foreach (var id in itemIds) ItemHelper.ItemAdd(menu.Single(i => i.Id == id).ToItemSingleViewModel(), order, ref last, 0);
            // Only an order that received items is saved; an empty one is left as created, which
            // lets the first test check that leaving an empty order deletes it. GlobalData then
            // gets the order, the table, a table number cut from the id ("t-25" gives "25") and
            // zero covers.
            if (itemIds.Length > 0) await Call<string>("GetOrCreateRetEntry", order.ToPDAOrderEntrySingleDto(), Global.InitialDataDto, Section, Global.CashierId, true);
            (Global.OrderId, Global.TableId, Global.TableNo, Global.Covers) = (order.ID, tableId, tableId[2..], 0);
            (Global.CurrentPricelistId, Global.CurrentDocSeriesId) = (order.PricelistID, order.DcsrID);
            // After a save, the current order is reloaded from the server, so its lines are the
            // saved ones rather than the local copies.
            Data.SetCurrentOrderEntryViewModel(itemIds.Length > 0 ? await Stored(order.ID) : order);
            return Order;
        }

        /// <summary>
        /// With no parameters an empty builder is passed.
        /// </summary>
        public IRenderedComponent<T> Render<T>(Action<ComponentParameterCollectionBuilder<T>>? parameters = null) where T : IComponent =>
            Ctx.Render(parameters ?? (_ => { }));

        /// <summary>Waits for the page to navigate (some handlers are async void, so this awaits, not blocks).</summary>
        public async Task Went(string to)
        {
            // Polls every 50 ms, at most 200 times (about 10 seconds), then asserts, so a page
            // that never navigates fails with the expected and actual URI. EndsWith lets routes
            // with an argument, such as removeOrderItem/it-beer, match.
            for (var i = 0; i < 200 && !Uri.EndsWith(to); i++) await Task.Delay(50);
            Assert.EndsWith(to, Uri);
        }
    }

    /// <summary>
    /// Repeats what the login, loading and sections pages do, with each Waiter on its own freshly
    /// built app.
    /// </summary>
    async Task<Waiter> SignIn()
    {
        var w = new Waiter { App = MauiProgram.CreateMauiApp().Services, Ctx = new BunitContext() };
        // JS interop calls made by the components get default results instead of failing the
        // render.
        w.Ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        // Registered on Ctx so pages get this Notes; the price test casts it back to read Errors.
        w.Ctx.Services.AddSingleton<IMessageNotificationService>(new Notes());
        // Initialized with a bare MainLayout, since no layout is rendered around the pages.
        w.Ctx.Services.AddScoped<ICustomNavigationManager, CustomNavigationManager>();
        // These instances are registered in Ctx, so pages get the app provider's own objects; the
        // action manager below is initialized on the same instance the pages use.
        w.Ctx.Services.AddSingleton(w.App.GetRequiredService<AuthenticationStateProvider>());
        w.Ctx.Services.AddSingleton(w.App.GetRequiredService<Blazorise.BlazoriseOptions>());
        w.Ctx.Services.AddSingleton(w.App.GetRequiredService<IPdaActionManagerService>());
        // Any service Ctx does not register is resolved from the app's provider.
        w.Ctx.Services.AddFallbackServiceProvider(w.App);
        w.Ctx.Services.GetRequiredService<ICustomNavigationManager>().Initialize(new MainLayout());
        // Signs the app in to the fixture's server with the settings server.Settings builds.
        await server.SignIn(w.App, server.Settings(hubPort: 1));
        // The initial data holds the sections setup, role, actions and price lists that the other
        // calls here take.
        var init = await w.Call<InitialDataDto>("GetInitialData", "ΕΤΑΙ-001", "000001", "PDA1", "");
        // As Sections.CardClicked: the section's menu cached on its setup, its actions, the cashier.
        var setup = init.SectionsSetupList!.Single(s => s.SectionId == Section);
        // Seat looks items up in this cached menu, so it must be filled before any order is
        // seated.
        setup.PDACategories = await w.Call<List<PDACategoryDto>>("GetCategoriesAndItems", Section, init.PDARoleId, setup.BUId, setup.CategoryId, setup.DefaultPriceListId, setup.RequiredBU, false, setup.DefaultRestDcsrTypeId);
        // Only the actions whose RsssID is the terrace are loaded.
        w.Ctx.Services.GetRequiredService<IPdaActionManagerService>().InitializeActions(init.PdaRestActionsList!.Where(a => a.RsssID == Section).ToList());
        // Item2 tells whether a cashier must be opened; Item3 is the cashier id kept in GlobalData
        // either way.
        var cashier = await w.Call<Tuple<DataTable, bool, string>>("PDAShouldOpenCashier", init, Section);
        if (cashier.Item2) await w.Call<string>("PDAOpenCashier", init, Section, 0m, null, cashier.Item3);
        (w.Global.InitialDataDto, w.Global.SectionId, w.Global.CashierId) = (init, Section, cashier.Item3);
        // Returned with GlobalData holding the initial data, section and cashier, as the sections
        // page leaves it.
        return w;
    }

    /// <summary>
    /// Waits until a button whose trimmed text is exactly the given text appears.
    /// </summary>
    static IElement Button<T>(IRenderedComponent<T> page, string text) where T : IComponent => ByText(page, "button", text);

    /// <summary>Presses Numpad keys: digits, "." and "C" by their text, "✓" the confirm key, "⌫" backspace.</summary>
    static async Task Keys<T>(IRenderedComponent<T> page, string keys) where T : IComponent
    {
        // Each character is one key press: "C0..5✓" presses clear, 0, ".", ".", 5 and confirm.
        foreach (var key in keys)
        {
            // Found again for each key, because a press re-renders the numpad.
            var buttons = page.FindAll(".numpad button");
            // Confirm and backspace are taken by position, the last button and the tenth; any
            // other key is matched by its text, and First throws if it is absent.
            await (key == '✓' ? buttons[^1] : key == '⌫' ? buttons[9] : buttons.First(b => b.TextContent.Trim() == key.ToString())).ClickAsync(new MouseEventArgs());
        }
    }

    /// <summary>The order page's line actions, in their order on screen.</summary>
    enum LineAction { Specifics, Course, Unit, Price, Discount, Quantity, Duplicate, Return }

    /// <summary>
    /// Waits until the line exists, taps it to select it, then taps the line action by its index
    /// among the green buttons, seat icons excluded, so the enum must keep the on-screen order.
    /// </summary>
    static async Task Select(IRenderedComponent<TableOrder> order, int line, LineAction action)
    {
        // The page may still be loading the order when it is first rendered.
        order.WaitForAssertion(() => Assert.True(order.FindAll(".order-item__click").Count > line));
        await order.FindAll(".order-item__click")[line].ClickAsync(new MouseEventArgs());
        await order.FindAll("button.text-success.bg-light:not(.seat-icon)")[(int)action].ClickAsync(new MouseEventArgs());
    }

    /// <summary>
    /// Picks the first dropdown item whose text contains the label.
    /// </summary>
    static async Task InfoBarAction<T>(IRenderedComponent<T> page, string label) where T : IComponent =>
        await page.FindAll(".dropdown-item").First(i => i.TextContent.Contains(label)).ClickAsync(new MouseEventArgs());

    /// <summary>
    /// Find throws while no modal is shown, so inside WaitForAssertion it waits for one to open.
    /// </summary>
    static IElement Shown<T>(IRenderedComponent<T> page) where T : IComponent => page.Find(".modal.show");

    static Task Tap(IElement element) => element.ClickAsync(new MouseEventArgs());

    /// <summary>
    /// Linked lines, such as an extra added as specifics, carry a LinkedLineID, so only the item's
    /// own line is found.
    /// </summary>
    static PDAOrderLineEntryViewModel Line(PDAOrderEntryViewModel order, string itemId) => order.OrderLines!.First(l => l.ItemID == itemId && l.LinkedLineID == null);

    /// <summary>
    /// Waits for a table card whose text contains the code and returns the first such card.
    /// </summary>
    static IElement Table(IRenderedComponent<SectionTables> tables, string code)
    {
        tables.WaitForAssertion(() => Assert.Contains(tables.FindAll(".section-tables__container"), c => c.TextContent.Contains(code)));
        return tables.FindAll(".section-tables__container").First(c => c.TextContent.Contains(code));
    }

    /// <summary>
    /// Matching is on the whole trimmed text, not a part of it.
    /// </summary>
    static IElement ByText<T>(IRenderedComponent<T> page, string selector, string text) where T : IComponent
    {
        page.WaitForAssertion(() => Assert.Contains(page.FindAll(selector), e => e.TextContent.Trim() == text));
        return page.FindAll(selector).First(e => e.TextContent.Trim() == text);
    }

    /// <summary>
    /// The last card that shows the item, then its plus or minus key; a missing key gives null,
    /// which fails at the tap.
    /// </summary>
    static IElement ItemKey<T>(IRenderedComponent<T> page, string item, string key) where T : IComponent =>
        page.FindAll(".card").Last(c => c.TextContent.Contains(item)).QuerySelector($".product-item--{key}")!;

    /// <summary>The innermost element with a click handler that shows the text.</summary>
    static IElement Tappable<T>(IRenderedComponent<T> page, string text) where T : IComponent =>
        page.FindAll("*").Last(e => e.HasAttribute("blazor:onclick") && e.TextContent.Contains(text));

    /// <summary>
    /// Same polling as Went, for a condition set by handlers that finish after the tap.
    /// </summary>
    static async Task Until(Func<bool> done)
    {
        for (var i = 0; i < 200 && !done(); i++) await Task.Delay(50);
        Assert.True(done());
    }

    /// <summary>
    /// Buttons of the open modal only, matched by exact trimmed text.
    /// </summary>
    static IElement InShown<T>(IRenderedComponent<T> page, string text) where T : IComponent
    {
        page.WaitForAssertion(() => Assert.Contains(page.FindAll(".modal.show button"), b => b.TextContent.Trim() == text));
        return page.FindAll(".modal.show button").First(b => b.TextContent.Trim() == text);
    }

    /// <summary>
    /// Table T1 is t-21 in the server's data.
    /// </summary>
    [Fact]
    public async Task Tapping_a_free_table_opens_an_order_covers_are_added_and_leaving_saves_or_deletes_it()
    {
        var w = await SignIn();
        var tables = w.Render<SectionTables>();
        await Tap(Table(tables, "T1"));
        await w.Went("/tableItems");
        // GlobalData now holds the tapped table.
        Assert.Equal(("t-21", "T1"), (w.Global.TableId, w.Global.TableNo));

        // Leaving the items page saves the order; the table then shows it open.
        var items = w.Render<TableItems>();
        await Tap(ByText(items, ".nav-link", "Drinks"));
        await Tap(ItemKey(items, "Beer", "plus"));
        await Tap(items.Find(".button-back"));
        await w.Went("/sectionTables");
        // One beer at 3.50 is the whole order.
        Assert.Equal(3.50m, (await w.Stored()).RunTotal);
        Assert.NotNull((await w.Tables()).Single(t => t.TableId == "t-21").OpenTime);

        // Reopened, it goes straight to the order; covers add a cover line.
        tables = w.Render<SectionTables>();
        // A table with an open order goes to the order page, not the items page.
        await Tap(Table(tables, "T1"));
        await w.Went("/tableOrder");
        var order = w.Render<TableOrder>();
        // The first small button opens the covers page.
        await Tap(order.FindAll("button.min-width")[0]);
        await w.Went("/covers");
        var covers = w.Render<Covers>();
        await Keys(covers, "2✓");
        await w.Went("/tableOrder");
        var cover = w.Order.OrderLines!.Last();
        // Two covers at 1.50 each give the 3.00 cover line.
        Assert.Equal(("it-cover", 2m, "3.00"), (cover.ItemID, cover.AQty, cover.TTotalVal));
        Assert.Equal((short)2, (await w.Stored()).ResCovers);
        order = w.Render<TableOrder>();
        await Tap(order.Find(".button-back"));
        await w.Went("/sectionTables");
        // 3.50 of beer plus 3.00 of covers.
        Assert.Equal(6.50m, (await w.Stored()).RunTotal);

        // An order left empty is deleted on the way out.
        var empty = await w.Seat("t-22");
        // The empty order on t-22 from Seat is now the current one.
        order = w.Render<TableOrder>();
        await Tap(order.Find(".button-back"));
        await w.Went("/sectionTables");
        // No table still lists the empty order's id.
        Assert.DoesNotContain(await w.Tables(), t => t.OrderID == empty.ID);
    }

    [Fact]
    public async Task Items_page_adds_by_category_and_search_edits_the_last_item_and_removes_a_line()
    {
        var w = await SignIn();
        // Seated with no items so the items page starts on an empty order.
        await w.Seat("t-22");
        // Two covers, so the seat panel offers seat 2.
        w.Global.Covers = 2;
        var items = w.Render<TableItems>();
        // A right-to-left swipe over the items shows the next category.
        items.WaitForAssertion(() => Assert.Contains("Espresso", items.Find(".swipe-area").TextContent));
        // A 240 px leftward swipe with 10 px of vertical drift counts as a swipe to the next
        // category.
        await items.Find(".swipe-area").TouchStartAsync(new TouchEventArgs { ChangedTouches = [new TouchPoint { ClientX = 300, ClientY = 200 }] });
        await items.Find(".swipe-area").TouchEndAsync(new TouchEventArgs { ChangedTouches = [new TouchPoint { ClientX = 60, ClientY = 210 }] });
        // The category change shows after the touch handlers run, hence the poll.
        await Until(() => items.Find(".swipe-area").TextContent.Contains("Beer"));
        await Tap(ItemKey(items, "Beer", "plus"));
        await Tap(ByText(items, ".nav-link", "Drinks"));
        // These two Beer additions end up on two separate lines, which the minus-key step below
        // relies on.
        await Tap(ItemKey(items, "Beer", "plus"));

        // A search lists the matches of every category: Baklava from Desserts and Bacon from Extras; none clears it.
        items.Find(".search-filter-input").Change("ba");
        await Tap(items.Find(".search-filter-input__container .search-filter-search-icon"));
        // Two matches across categories means the search is not limited to the open category.
        Assert.Equal(2, items.FindAll(".product-item--plus").Count);
        items.Find(".search-filter-input").Change("zzz");
        await Tap(items.Find(".search-filter-input__container .search-filter-search-icon"));
        Assert.Empty(items.FindAll(".product-item--plus"));
        items.Find(".search-filter-input").Change("moussa");
        await Tap(items.Find(".search-filter-input__container .search-filter-search-icon"));
        Assert.Single(items.FindAll(".product-item--plus"));
        await Tap(ItemKey(items, "Moussaka", "plus"));
        // The last item: one more, and served as a starter.
        await Tap(items.Find(".modal--up .button-plus"));
        // Sets the course of that last item; the stored Moussaka line has crs-start.
        await Tap(Button(items, "Starters"));
        // New lines go to the seat picked in the seat panel.
        await Tap(items.Find(".fa-users"));
        // Picks seat 2 for the lines added after it.
        await Tap(ByText(items, ".offcanvas button", "2"));
        await Tap(ByText(items, ".nav-link", "Drinks"));
        await Tap(ItemKey(items, "Water", "plus"));
        // House wine by the glass.
        await Tap(ItemKey(items, "House wine", "plus"));
        // Opens the unit list of the last added item, House wine.
        await Tap(Button(items, "ALT M.U."));
        await Tap(InShown(items, "Glass"));
        // The unit change arrives after the tap, so the test waits for it on the device order.
        await Until(() => w.Order.OrderLines!.Last().AlterMsntID == "mu-glass");
        Assert.Contains("Order Total: 34.50", items.Markup);

        // Beer is on two lines: the minus key asks which one goes.
        await Tap(ItemKey(items, "Beer", "minus"));
        // Beer has two lines, so the minus key leads to the page listing them.
        await w.Went("removeOrderItem/it-beer");
        var remove = w.Render<RemoveOrderItem>(p => p.Add(r => r.ItemId, "it-beer"));
        // Deletes the first Beer line: 34.50 minus one beer at 3.50 leaves 31.00.
        await Tap(remove.FindAll("button").First(b => b.QuerySelector(".fa-trash") != null));
        await Tap(remove.Find(".button-back"));
        // A fresh render shows the order after the removal.
        items = w.Render<TableItems>();
        Assert.Contains("Order Total: 31.00", items.Markup);

        // An item added and taken off again leaves no last item: the footer then opens no actions.
        await Tap(ByText(items, ".nav-link", "Desserts"));
        await Tap(ItemKey(items, "Baklava", "plus"));
        await Tap(ItemKey(items, "Baklava", "minus"));
        // With Baklava taken off again there is no last item, so tapping the footer must open no
        // modal.
        await Tap(items.Find(".order-single-item"));
        Assert.Empty(items.FindAll(".modal.show"));

        await Tap(items.Find(".button-back"));
        await w.Went("/sectionTables");
        var stored = await w.Stored();
        // Leaving saved the order with the same 31.00 total the page showed.
        Assert.Equal(31.00m, stored.RunTotal);
        Assert.Equal((2m, "crs-start"), (Line(stored, "it-moussaka").AQty, Line(stored, "it-moussaka").RsmcID));
        Assert.Equal((1m, 2), (Line(stored, "it-beer").AQty, Line(stored, "it-water").Seat));
        Assert.Equal((3.50m, "mu-glass"), (Line(stored, "it-wine").Price, Line(stored, "it-wine").AlterMsntID));
    }

    [Fact]
    public async Task Order_page_sets_specifics_quantity_return_and_price_of_saved_lines()
    {
        var w = await SignIn();
        // The lines are in this order: 0 steak, 1 beer, 2 espresso.
        await w.Seat("t-23", "it-steak", "it-beer", "it-esp");
        var order = w.Render<TableOrder>();
        await Select(order, 0, LineAction.Specifics);
        await w.Went("/itemSpecifics/it-steak");
        var specifics = w.Render<ItemSpecifics>(p => p.Add(s => s.ItemId, "it-steak"));
        // The page loads its options after rendering; Bacon showing means they arrived.
        specifics.WaitForAssertion(() => Assert.Contains("Bacon", specifics.Markup));
        await Tap(ByText(specifics, "label", "Medium"));
        await Tap(ByText(specifics, "label", "Bacon"));
        await Tap(Button(specifics, "Save"));
        await w.Went("/tableOrder");
        var steak = Line(await w.Stored(), "it-steak");
        // The chosen option is kept as the line's comment and the extra as a linked line.
        Assert.Equal(("Medium", "Bacon"), (steak.GetComments(), steak.LinkedLines.Single().ItemDescription));

        // A key pressed and then left with back keeps the quantity; 0.5 is taken as typed, without a second ".".
        order = w.Render<TableOrder>();
        await Select(order, 1, LineAction.Quantity);
        var quantity = w.Render<ChangeItemQuantity>();
        await Keys(quantity, "2");
        await Tap(quantity.Find(".button-back"));
        // Leaving with back discards the typed 2.
        Assert.Equal(1m, Line(w.Order, "it-beer").AQty);
        order = w.Render<TableOrder>();
        await Select(order, 1, LineAction.Quantity);
        quantity = w.Render<ChangeItemQuantity>();
        // Clear, 0, ".", then the second "." is ignored and 5 follows: 0.5 × 3.50 = 1.75.
        await Keys(quantity, "C0..5✓");
        await w.Went("/tableOrder");
        Assert.Equal("1.75", Line(await w.Stored(), "it-beer").TTotalVal);
        order = w.Render<TableOrder>();
        await Select(order, 1, LineAction.Quantity);
        quantity = w.Render<ChangeItemQuantity>();
        // 3 × 3.50 = 10.50.
        await Keys(quantity, "C3✓");
        await w.Went("/tableOrder");
        Assert.Equal("10.50", Line(await w.Stored(), "it-beer").TTotalVal);

        // A return is a copy of the line with a negative quantity, kept when the order is saved.
        order = w.Render<TableOrder>();
        // Return on the beer line, with 1 as the quantity to return.
        await Select(order, 1, LineAction.Return);
        quantity = w.Render<ChangeItemQuantity>();
        await Keys(quantity, "C1✓");
        order = w.Render<TableOrder>();
        await Tap(order.Find(".button-back"));
        await w.Went("/sectionTables");
        // The original line keeps 3 and its copy has -1.
        Assert.Equal([3m, -1m], (await w.Stored()).OrderLines!.Where(l => l.ItemID == "it-beer").Select(l => l.AQty));

        // Reloads the saved order so the page holds the return line too.
        w.Data.SetCurrentOrderEntryViewModel(await w.Stored());
        order = w.Render<TableOrder>();
        await Select(order, 1, LineAction.Price);
        await w.Went("/changeItemPrice");
        var price = w.Render<ChangeItemPrice>();
        // A lone "." is no price: the page stays.
        await Keys(price, "C.✓");
        // The page did not navigate, so the lone "." was refused.
        Assert.EndsWith("/changeItemPrice", w.Uri);
        // 4.50 × 3 = 13.50.
        await Keys(price, "C4.5✓");
        await w.Went("/tableOrder");
        Assert.Equal("13.50", Line(await w.Stored(), "it-beer").TTotalVal);

        // Espresso's price is fixed: the page says so and stays.
        var notes = (Notes)w.Ctx.Services.GetRequiredService<IMessageNotificationService>();
        order = w.Render<TableOrder>();
        await Select(order, 2, LineAction.Price);
        // Exactly one error was shown for the fixed price.
        Assert.Single(notes.Errors);
        Assert.EndsWith("/tableOrder", w.Uri);
    }

    [Fact]
    public async Task Line_discounts_by_category_and_by_hand_and_order_discounts_reach_the_line_totals()
    {
        var w = await SignIn();
        // The lines are 0 steak, 1 beer, 2 salad.
        await w.Seat("t-24", "it-steak", "it-beer", "it-salad");
        var order = w.Render<TableOrder>();
        await Select(order, 0, LineAction.Discount);
        // 10% off the 18.00 steak gives 16.20.
        await Tap(Button(order, "10%"));
        order.WaitForAssertion(() => Assert.Equal("16.20", Line(w.Order, "it-steak").TTotalVal));

        // "Manual" opens the discount page for the selected line: 2 € off the beer.
        await Select(order, 1, LineAction.Discount);
        await Tap(Button(order, "Manual"));
        await w.Went("/setItemDiscount");
        var discount = w.Render<SetItemDiscount>();
        // With the checkbox cleared the typed value is taken as an amount off: 2 off 3.50 leaves
        // 1.50.
        discount.Find("input[type=checkbox]").Change(false);
        // Backspace works the new total out again; a second "." is not taken.
        await Keys(discount, "1.5⌫");
        Assert.Contains("New Total: 2.50", discount.Markup);
        // The first backspace clears 1, the second has nothing to remove, then 2 and one "." are
        // taken: 3.50 − 2 = 1.50.
        await Keys(discount, "⌫⌫2..✓");
        await w.Went("/tableOrder");
        var stored = await w.Stored();
        // 16.20 + 1.50 + 8.00 for the salad = 25.70.
        Assert.Equal(("16.20", "1.50", 25.70m), (Line(stored, "it-steak").TTotalVal, Line(stored, "it-beer").TTotalVal, stored.RunTotal));

        // The order discount replaces the line discounts: 10 % by category, then 5 € by hand.
        order = w.Render<TableOrder>();
        await InfoBarAction(order, "Add Discount");
        order.WaitForAssertion(() => Shown(order));
        // 10% off the undiscounted 29.50 gives 26.55, so the line discounts no longer count.
        await Tap(Shown(order).QuerySelectorAll("button").First(b => b.TextContent.Trim() == "10%"));
        order.WaitForAssertion(() => Assert.Equal(26.55m, w.Order.RunTotal));
        await InfoBarAction(order, "Add Discount");
        await Tap(Shown(order).QuerySelectorAll("button").First(b => b.TextContent.Trim() == "Manual"));
        await w.Went("/setOrderDiscount");
        var orderDiscount = w.Render<SetOrderDiscount>();
        orderDiscount.Find("input[type=checkbox]").Change(false);
        // Clear, 1, 2, backspace leaves 1: 29.50 − 1 = 28.50.
        await Keys(orderDiscount, "C12⌫");
        Assert.Contains("New Total: 28.50", orderDiscount.Markup);
        // Backspace leaves nothing, 5 follows and the second "." is ignored: 29.50 − 5 = 24.50.
        await Keys(orderDiscount, "⌫5..✓");
        await w.Went("/tableOrder");
        stored = await w.Stored();
        Assert.Equal((24.50m, 5.00m), (stored.RunTotal, stored.TotalDiscount));

        // From the items page, the discount of the item just added: 1 € off the unit price.
        var items = w.Render<TableItems>();
        await Tap(ByText(items, ".nav-link", "Drinks"));
        // The new beer is the fourth line, index 3, and is not saved yet.
        await Tap(ItemKey(items, "Beer", "plus"));
        await Tap(Button(items, "Discount"));
        discount = w.Render<SetItemDiscount>();
        discount.Find("input[type=checkbox]").Change(false);
        await Keys(discount, "1✓");
        await w.Went("/tableItems");
        var added = w.Order.OrderLines!.Last();
        // The item discount is stored on the line as kind 2 with a value of 1.
        Assert.Equal(((short?)2, 1m), (added.DiscKindLine, added.TDiscLineVal));

        // A category discount on that new, unsaved line is kept on it and saved with the order.
        order = w.Render<TableOrder>();
        // The unsaved line is selected by its index, 3.
        await Select(order, 3, LineAction.Discount);
        await Tap(Button(order, "10%"));
        // 10% off 3.50 is 3.15; the 1 off set before is replaced, not added.
        Assert.Equal("3.15", w.Order.OrderLines!.Last().TTotalVal);
        await Tap(order.Find(".button-back"));
        await w.Went("/sectionTables");
        Assert.Equal("3.15", (await w.Stored()).OrderLines!.Last().TTotalVal);
    }

    [Fact]
    public async Task Seat_course_and_unit_of_a_line_and_duplicating_and_deleting_lines()
    {
        var w = await SignIn();
        // The lines are 0 wine, 1 beer, 2 water, with two covers so seat 2 can be chosen.
        await w.Seat("t-22", "it-wine", "it-beer", "it-water");
        w.Global.Covers = 2;
        var order = w.Render<TableOrder>();
        // One seat button per line once the order is shown.
        order.WaitForAssertion(() => Assert.Equal(3, order.FindAll("button.seat-icon").Count));
        // The wine's seat button, then seat 2.
        await Tap(order.FindAll("button.seat-icon")[0]);
        await Tap(InShown(order, "2"));
        await Select(order, 0, LineAction.Course);
        // Mains sets the course to crs-main.
        await Tap(InShown(order, "Mains"));
        await Select(order, 0, LineAction.Unit);
        // The glass unit changes the wine's price to 3.50.
        await Tap(InShown(order, "Glass"));
        await Until(() => w.Order.OrderLines![0].AlterMsntID == "mu-glass");
        var wine = Line(await w.Stored(), "it-wine");
        Assert.Equal((2, "crs-main", 3.50m, "mu-glass"), (wine.Seat, wine.RsmcID, wine.Price, wine.AlterMsntID));

        // Duplicating and deleting stay on the device until the order is saved.
        order = w.Render<TableOrder>();
        await Select(order, 1, LineAction.Duplicate);
        await order.FindAll(".order-item__click")[2].ClickAsync(new MouseEventArgs());
        // Deletes the third line, the selected one.
        await Tap(order.Find("button.btn-outline-danger"));
        // The device order already shows the change before any save.
        Assert.Equal("it-wine it-beer it-beer", string.Join(" ", w.Order.OrderLines!.Select(l => l.ItemID)));
        await Tap(order.Find(".button-back"));
        await w.Went("/sectionTables");
        var stored = await w.Stored();
        // Three lines at 3.50 each make 10.50.
        Assert.Equal(("it-wine it-beer it-beer", 10.50m), (string.Join(" ", stored.OrderLines!.Select(l => l.ItemID)), stored.RunTotal));
    }

    [Fact]
    public async Task Customer_price_list_and_remarks_of_an_order_and_its_information_panel()
    {
        var w = await SignIn();
        // The lines are beer and steak; the order starts with the retail customer.
        await w.Seat("t-23", "it-beer", "it-steak");
        var order = w.Render<TableOrder>();
        // The customer button shows the current customer's name.
        await Tap(Button(order, "Retail customer"));
        await w.Went("/changeOrderCustomer");
        var customers = w.Render<ChangeOrderCustomer>();
        customers.WaitForAssertion(() => Assert.Contains("Papadopoulos", customers.Markup));
        customers.Find("input[placeholder='Filter Customers']").Change("acme");
        await Tap(Button(customers, "Search"));
        // The filtered list no longer contains the other customer.
        await Until(() => !customers.Markup.Contains("Papadopoulos"));
        // The innermost clickable element, so the tap reaches the customer row itself.
        await Tap(Tappable(customers, "ACME SA"));
        await Tap(InShown(customers, "Yes, I'm Sure"));
        await w.Went("/tableOrder");
        Assert.Equal("ACME SA", (await w.Stored()).CustomerStr);

        order = w.Render<TableOrder>();
        await InfoBarAction(order, "Change pricelist");
        order.WaitForAssertion(() => Assert.Contains("Main price list", Shown(order).TextContent));
        await Tap(Shown(order).QuerySelectorAll("tr").First(r => r.TextContent.Contains("Main price list")));
        await Tap(InShown(order, "Select"));
        // Waits until the order has taken the main price list, pl-1.
        await Until(() => w.Order.PricelistID == "pl-1");
        // The stored order carries the list's name and the total priced by it.
        Assert.Equal(("Main price list", 23.00m), ((await w.Stored()).PricelistName, (await w.Stored()).RunTotal));

        await InfoBarAction(order, "Remarks");
        order.Find(".modal.show textarea").Change("no ice");
        await Tap(InShown(order, "Ok"));
        // The modal closing means the remarks were saved.
        await Until(() => order.FindAll(".modal.show").Count == 0);
        Assert.Equal("no ice", (await w.Stored()).Remarks);

        // The second small button opens the information panel.
        await Tap(order.FindAll("button.min-width")[1]);
        var panel = order.Find(".offcanvas.show").TextContent;
        Assert.Contains("Main price list", panel);
        Assert.Contains("23.00", panel);

        // The items page reloads the menu at the order's price list; when the server cannot be
        // reached it shows no menu.
        await w.App.GetRequiredService<ILoginSettingsService>().SaveLoginSettingsAsync(server.Settings(hubPort: 1, ipAddress: ""));
        // With the emptied server address the menu request fails while the page loads.
        var items = w.Render<TableItems>();
        // This task completes if the renderer meets an unhandled exception.
        var crash = w.Ctx.Renderer.UnhandledException;
        // Waits at most one second for a crash.
        var settled = await Task.WhenAny(crash, Task.Delay(1000));
        // Settings are restored before the asserts, so this also happens when they fail.
        await w.App.GetRequiredService<ILoginSettingsService>().SaveLoginSettingsAsync(server.Settings(hubPort: 1));
        // The delay finishing first means the page did not crash.
        Assert.NotSame(crash, settled);
        Assert.Empty(items.FindAll(".product-item--plus"));
    }

    [Fact]
    public async Task New_order_on_the_same_table_has_its_own_covers_then_moves_to_another_table_and_merges_back()
    {
        var w = await SignIn();
        // First order on t-25 with one beer; four covers set on the device only.
        var first = await w.Seat("t-25", "it-beer");
        w.Global.Covers = 4;
        var order = w.Render<TableOrder>();
        // Opens a second order on the same table and goes to its items page.
        await InfoBarAction(order, "New Order");
        await w.Went("/tableItems");
        var second = w.Order;
        Assert.NotEqual(first.ID, second.ID);
        // GlobalData now points at the second order.
        Assert.Equal(second.ID, w.Global.OrderId);
        var items = w.Render<TableItems>();
        await Tap(ByText(items, ".nav-link", "Desserts"));
        await Tap(ItemKey(items, "Baklava", "plus"));
        // Tapping the order total moves from the items page to the order page.
        await Tap(Tappable(items, "Order Total"));
        await w.Went("/tableOrder");
        order = w.Render<TableOrder>();
        await Tap(order.FindAll("button.min-width")[0]);
        var covers = w.Render<Covers>();
        await Keys(covers, "2✓");
        await w.Went("/tableOrder");
        // The second order has its own 2 covers.
        Assert.Equal((short)2, (await w.Stored()).ResCovers);
        order = w.Render<TableOrder>();
        await Tap(order.Find(".button-back"));
        await w.Went("/sectionTables");
        // Two open orders on t-25 give two table rows.
        Assert.Equal(2, (await w.Tables()).Count(t => t.TableId == "t-25"));

        // Transfer the new order to table T6.
        w.Data.SetCurrentOrderEntryViewModel(await w.Stored(second.ID));
        // The order page now holds the second order.
        order = w.Render<TableOrder>();
        // Transfer goes back to the tables page in transfer mode.
        await InfoBarAction(order, "Transfer");
        await w.Went("/sectionTables");
        var tables = w.Render<SectionTables>();
        await Tap(Table(tables, "T6"));
        await Tap(InShown(tables, "Yes, I'm Sure"));
        await Until(() => !w.Global.IsInTableTransferMode);
        // The second order now sits on t-26 (T6).
        Assert.Equal(second.ID, (await w.Tables()).Single(t => t.TableId == "t-26").OrderID);

        // Merge it back into the first order of table T5.
        w.Data.SetCurrentOrderEntryViewModel(await w.Stored(second.ID));
        (w.Global.OrderId, w.Global.TableId, w.Global.TableNo) = (second.ID, "t-26", "T6");
        order = w.Render<TableOrder>();
        // Merge opens the tables page in merge mode for picking the target.
        await InfoBarAction(order, "Merge");
        tables = w.Render<SectionTables>();
        // T5 holds the first order, which receives the second.
        await Tap(Table(tables, "T5"));
        await Tap(InShown(tables, "Yes, I'm Sure"));
        await Until(() => !w.Global.IsInTableMergeMode);
        var merged = await w.Stored(first.ID);
        // Baklava and the cover line of the second order follow the first order's beer, and the
        // merged order has the second order's 2 covers.
        Assert.Equal(("it-beer it-baklava it-cover", (short)2), (string.Join(" ", merged.OrderLines!.Select(l => l.ItemID)), merged.ResCovers));
        // T6 has no order once its order is merged away.
        Assert.Null((await w.Tables()).Single(t => t.TableId == "t-26").OrderID);
    }
}
