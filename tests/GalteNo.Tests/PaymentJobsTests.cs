/*
 * Tests for sending, printing and paying orders, driven through a till helper that wraps one
 * signed-in app scope. SignIn builds that scope, fetches the station's initial data, opens the
 * cashier when the server asks for it, and copies the results into global data. Operations go
 * through Send or Call as PDAServer requests. Order builds an order with items, and Pay sends
 * AddPDAPayment. Print hands documents to the printer service, which writes them to a printouts
 * folder that Printed searches by text. Some tests also render payment pages in a bUnit context on
 * the till's services, with navigation recorded.
 */
using System.Data;
using Bunit;
using GalteNo.Helpers.Orders;
using GalteNo.Models.Extensions;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Server;
using GalteNo.Shared.Dtos.Eft;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Room;
using GalteNo.Shared.Dtos.Sections;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Models.Viva;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.Services.Contracts.Eft;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.Extensions.DependencyInjection;

namespace GalteNo.Tests;

/// <summary>The sending, printing and paying jobs: the operations the app's pages send, through the app's
/// own services (MauiProgram's DI), against stubs/Server; printed documents are read back from the printouts folder.</summary>
[Collection("Server")]
public class PaymentJobsTests
{
    /// <summary>
    /// The shared server fixture; it supplies sign-in, station settings and the data directory.
    /// </summary>
    readonly ServerFixture server;

    public PaymentJobsTests(ServerFixture server)
    {
        this.server = server;
        // Set in the constructor, which xUnit runs for each test, so the printouts folder is in
        // place before anything prints.
        Environment.SetEnvironmentVariable("GALTENO_PRINTOUTS", Path.Combine(server.DataDir, "printouts"));
    }

    /// <summary>The app signed in on a station and a section, with its cashier open, as the pages before the order page leave it.</summary>
    sealed class Till(IServiceProvider services, string section)
    {
        /// <summary>
        /// Init and Cashier stay unset until SignIn fills them after construction, so a Till is
        /// used only as SignIn returns it.
        /// </summary>
        public IServiceProvider Services = services;
        public string Section = section;
        public InitialDataDto Init = null!;
        public string Cashier = null!;
        public T Get<T>() where T : notnull => Services.GetRequiredService<T>();

        /// <summary>
        /// Every request uses the PDAServer logic with the given operation and arguments.
        /// </summary>
        public async Task<ResponseResult<T>> Send<T>(string operation, params object?[] args) =>
            await Get<IPylonWebService<T>>().ServerRequest(new ServerRequestDto { Logic = "PDAServer", Operation = operation, Args = args! }, default, false, false);

        public async Task<T> Call<T>(string operation, params object?[] args)
        {
            // Call stops the test on the first failing step and names the operation in the
            // message; tests that expect a refusal use Send instead.
            var result = await Send<T>(operation, args);
            Assert.True(result.Success, $"{operation}: {result.ErrorMessage}");
            return result.Data;
        }

        /// <summary>A new order on the table with the items added as the items page adds them.</summary>
        public async Task<PDAOrderEntryViewModel> Order(string tableId, params string[] itemIds)
        {
            // Creates the order on the table with this till's cashier and section, then turns the
            // reply into the page view model.
            var order = (await Call<PDAOrderEntryDto>("CreateNewOrderSelection", Init, tableId, Cashier, Section)).ToPDAOrderEntrySingleViewModel();
            // ItemAdd updates this through ref, so each added item sees the one added before it.
            ItemViewModel last = null!;
            // Each item is fetched with the order's price list, with bu-1 and dst-1 as fixed
            // arguments, and added to the returned model the way the items page adds it.
            foreach (var id in itemIds)
                ItemHelper.ItemAdd((await Call<PDAItemDto>("GetPDASingleItemItem", id, "bu-1", Section, order.PricelistID, false, "dst-1", null)).ToItemSingleViewModel(), order, ref last, 0);
            return order;
        }

        /// <summary>AddPDAPayment as the payment page (amount null) or a split step (amount) sends it.</summary>
        public Task<ResponseResult<Tuple<List<PrintServerWebResultDto>, List<PrepCentersResultDto>>>> Pay(PDAOrderEntryViewModel order, string method,
            bool close, decimal? amount = null, string? eftTransId = null, bool last = true) =>
            Send<Tuple<List<PrintServerWebResultDto>, List<PrepCentersResultDto>>>("AddPDAPayment", order, Init, method, Section, Cashier, "PDA", last, close, amount, eftTransId, amount != null);

        /// <summary>
        /// Both Print overloads assert that the printer service succeeded, so a failed print stops
        /// the test there.
        /// </summary>
        public async Task Print(List<PrintServerWebResultDto> docs, PrintEnumModel kind) => Assert.True((await Get<IPrinterService>().PrintDocument(docs, kind, default, false)).Success);
        public async Task Print(List<PrepCentersResultDto> tickets) => Assert.True((await Get<IPrinterService>().PrintPaso(tickets, default, false)).Success);
        /// <summary>
        /// An order counts as open while any table of the till's section lists its ID.
        /// </summary>
        public async Task<bool> IsOpen(PDAOrderEntryViewModel order) => (await Call<List<TablesPerSectionDto>>("GetTablesForSection", Section)).Any(t => t.OrderID == order.ID);
    }

    async Task<Till> SignIn(string station = "PDA1", string section = "sec-1", IServiceProvider? services = null)
    {
        // Without a given provider each till gets a new app; passing one lets a till sit on an
        // already started host.
        services ??= MauiProgram.CreateMauiApp().Services;
        // Each till gets its own scope, so scoped services are not shared between two tills built
        // on the same provider.
        services = services.CreateScope().ServiceProvider;
        await server.SignIn(services, server.Settings(station));
        var till = new Till(services, section);
        till.Init = await till.Call<InitialDataDto>("GetInitialData", "ΕΤΑΙ-001", "000001", station, "");
        // Item2 says whether a cashier must be opened first, and Item3 is the cashier ID used from
        // then on in either case.
        var cashier = await till.Call<Tuple<DataTable, bool, string>>("PDAShouldOpenCashier", till.Init, section);
        // Opens the cashier with 50 as the amount passed to PDAOpenCashier.
        if (cashier.Item2) await till.Call<string>("PDAOpenCashier", till.Init, section, 50m, null, cashier.Item3);
        till.Cashier = cashier.Item3;
        var globalData = till.Get<IGlobalDataService>().GetGlobalData();
        (globalData.InitialDataDto, globalData.SectionId, globalData.CashierId) = (till.Init, section, till.Cashier);
        return till;
    }

    /// <summary>The printed document whose text holds all the given pieces.</summary>
    static string Printed(params string[] pieces) =>
        Assert.Single(Directory.GetFiles(DeviceManager.Printouts).Select(File.ReadAllText), t => pieces.All(t.Contains));

    /// <summary>
    /// Head(order, "T4") for order 17 gives "table T4 · order 17\n"; the trailing newline stops "3"
    /// from also matching "31".
    /// </summary>
    static string Head(PDAOrderEntryViewModel order, string table) => $"table {table} · order {order.OrderNo}\n";

    [Fact]
    public async Task Kitchen_gets_a_ticket_per_prep_centre_once_and_a_fired_course_later()
    {
        // Default station PDA1 and section sec-1.
        var till = await SignIn();
        var order = await till.Order("t-1", "it-steak", "it-beer");
        // Produces one ticket per preparation centre for the new lines; below, the kitchen gets
        // the steak and the bar the beer.
        var tickets = await till.Call<List<PrepCentersResultDto>>("PrintPrepCenterPDANew", order, till.Init, till.Section, till.Cashier, "", true);
        await till.Print(tickets);
        Assert.Contains("-- Mains --\n1 x Steak", Printed($"KITCHEN\nTable 1 · order {order.OrderNo} ·"));
        Assert.Contains("-- Drinks --\n1 x Beer", Printed($"BAR\nTable 1 · order {order.OrderNo} ·"));
        // Reloads the order from the server so the model carries the sent state; a second request
        // on it then returns no tickets, because nothing new is left to send.
        order = (await till.Call<PDAOrderEntryDto>("RestoreOrderPDANew", order.ID, null, till.Init)).ToPDAOrderEntrySingleViewModel();
        Assert.Empty(await till.Call<List<PrepCentersResultDto>>("PrintPrepCenterPDANew", order, till.Init, till.Section, till.Cashier, "", true));

        // Fires the Mains course by its course ID; the returned tickets are printed and read back
        // as a fire-course ticket.
        var fired = await till.Call<Tuple<PDAOrderEntryDto, List<PrepCentersResultDto>>>("PrintPasoPDANew", order, till.Init, till.Section, till.Cashier, "crs-main");
        await till.Print(fired.Item2);
        Assert.Contains("1 x Steak", Printed($"FIRE COURSE: Mains\nTable 1 · order {order.OrderNo}\n"));
        // Send rather than Call, because firing crs-dessert on this order is expected to be
        // refused.
        Assert.False((await till.Send<Tuple<PDAOrderEntryDto, List<PrepCentersResultDto>>>("PrintPasoPDANew", order, till.Init, till.Section, till.Cashier, "crs-dessert")).Success);
    }

    [Fact]
    public async Task Send_order_documents_the_new_lines_and_send_receipt_pays_and_frees_the_table()
    {
        var till = await SignIn();
        var order = await till.Order("t-3", "it-moussaka", "it-water");
        // The fifth argument false asks for an order document rather than a receipt; the reply
        // carries the updated order, the documents and the tickets.
        var sent = await till.Call<Tuple<PDAOrderEntryDto, List<PrintServerWebResultDto>, List<PrepCentersResultDto>>>("TransformPDAOrder", order, till.Cashier, till.Section, till.Init, false, "PDA", false, false, null);
        await till.Print(sent.Item3);
        await till.Print(sent.Item2, PrintEnumModel.Order);
        Assert.Contains("TOTAL                                          12.50", Printed("ORDER ORDER-", Head(order, "3")));
        // An order document leaves the table open.
        Assert.True(await till.IsOpen(order));

        // The receipt is built from the order the send step returned, not from the local model.
        order = sent.Item1.ToPDAOrderEntrySingleViewModel();
        // The same operation with true produces a receipt, which pays the balance and frees the
        // table.
        var receipt = await till.Call<Tuple<PDAOrderEntryDto, List<PrintServerWebResultDto>, List<PrepCentersResultDto>>>("TransformPDAOrder", order, till.Cashier, till.Section, till.Init, true, "PDA", false, false, null);
        Assert.Equal(0, receipt.Item1.BalanceDue);
        await till.Print(receipt.Item2, PrintEnumModel.Receipt);
        // The VAT row splits 12.50 at 13% into 11.06 net and 1.44 VAT; 11.06 × 0.13 rounds to
        // 1.44.
        Assert.Contains(" 13%    11.06     1.44\nPaid Cash 12.50", Printed("RECEIPT RCPT-", Head(order, "3")));
        Assert.False(await till.IsOpen(order));
    }

    [Fact]
    public async Task Documents_print_in_each_authentication_mode_of_the_section()
    {
        // e-invoicing section: transmitted (UID) and marked printed; a customer whose TIN fails is kept as a failed document.
        var eip = await SignIn("PDA2", "sec-3");
        // Station PDA2 in sec-3, the e-invoicing section.
        var order = await eip.Order("t-31", "it-beer");
        var docs = (await eip.Call<Tuple<PDAOrderEntryDto, List<PrintServerWebResultDto>, List<PrepCentersResultDto>>>("TransformPDAOrder", order, eip.Cashier, eip.Section, eip.Init, false, "PDA", false, false, null)).Item2;
        // The section's mode shows on the single document it produced.
        Assert.Equal(AuthModeEnum.EIP, Assert.Single(docs).AuthenticationMode);
        await eip.Print(docs, PrintEnumModel.Order);
        // The printout must carry the UID the transmission result holds.
        Assert.Contains("UID: " + docs[0].FiscalDataForWeb!.FiscalData!.EIPResult!.UID, Printed(Head(order, "31")));

        // fiscal-signature section: signed by the device, the signature embedded by the server before printing.
        var signed = await SignIn("PDA2", "sec-4");
        order = await signed.Order("t-41", "it-salad");
        docs = (await signed.Call<Tuple<PDAOrderEntryDto, List<PrintServerWebResultDto>, List<PrepCentersResultDto>>>("TransformPDAOrder", order, signed.Cashier, signed.Section, signed.Init, false, "PDA", false, false, null)).Item2;
        Assert.Equal(AuthModeEnum.FiscalSignature, Assert.Single(docs).AuthenticationMode);
        await signed.Print(docs, PrintEnumModel.Order);
        var text = Printed(Head(order, "41"));
        // The signature is matched as 64 uppercase hexadecimal characters on its own line.
        Assert.Matches("\nSignature [0-9A-F]{64}\n", text);
        Assert.Contains("099999999;ser-order-fs;ORDER-FS-", text);
    }

    [Fact]
    public async Task Unofficial_check_lists_the_order_with_its_vat()
    {
        var till = await SignIn();
        var order = await till.Order("t-4", "it-salad", "it-beer");
        // The unofficial check returns the order and its documents but does not pay or close it.
        var check = await till.Call<Tuple<PDAOrderEntryDto, List<PrintServerWebResultDto>>>("PrintUnofficialPDANew", order, till.Cashier, till.Init, till.Section);
        await till.Print(check.Item2, PrintEnumModel.Unofficial);
        var text = Printed("CHECK (not a receipt)", Head(order, "4"));
        Assert.Contains("TOTAL                                          13.00", text);
        // Two VAT rows: 4.03 + 0.97 = 5.00 at 24% and 7.08 + 0.92 = 8.00 at 13%, together the
        // 13.00 total.
        Assert.Contains(" 24%     4.03     0.97\n 13%     7.08     0.92", text);
        Assert.True(await till.IsOpen(order));
    }

    [Fact]
    public async Task Cash_pays_the_balance_with_a_tip_line_and_closes_only_when_asked()
    {
        var till = await SignIn();
        var order = await till.Order("t-5", "it-beer");
        // The tip comes as an item and is added like any other line.
        var tip = (await till.Call<PDAItemDto>("GetTipPDAItem", "it-tip", till.Section, false)).ToItemSingleViewModel();
        ItemViewModel last = null!;
        ItemHelper.ItemAdd(tip, order, ref last, 0);
        // The price is set after the add, on the line just appended, so the tip is 2.00.
        order.OrderLines!.Last().Price = 2.00m;
        Assert.False((await till.Pay(order, "pm-card", false, 20m)).Success); // a card never pays more than is due

        // A null amount pays the whole balance, and close false leaves the order open.
        var paid = await till.Pay(order, "pm-cash", false);
        Assert.True(paid.Success, paid.ErrorMessage);
        await till.Print(paid.Data.Item1, PrintEnumModel.Receipt);
        Assert.Contains("1 x Tip                          2.00      2.00  0%", Printed("RECEIPT", Head(order, "5")));
        // The payments add up to 7: the beer plus the 2.00 tip line.
        Assert.Equal(7m, (await till.Call<DataTable>("GetResOrderPayments", order.ID)).Rows.Cast<DataRow>().Sum(r => (decimal)r["HEPAYAMOUNT"]));
        Assert.True(await till.IsOpen(order));
        Assert.Empty((await till.Pay(order, "pm-cash", true)).Data.Item1); // paid before: closing prints nothing new
        Assert.False(await till.IsOpen(order));
    }

    [Fact]
    public async Task Card_on_an_eft_terminal_needs_an_approved_sale_carries_the_tip_and_can_be_voided()
    {
        // The EFT test uses the fiscal-signature section sec-4.
        var till = await SignIn("PDA2", "sec-4");
        var order = await till.Order("t-42", "it-beer");
        // Picks the single EFT device whose channel matches the EftChannels set for the till's
        // section.
        var device = Assert.Single((await till.Get<IEftService>().GetAvailableDevices()).Where(d => till.Init.SectionsSetupList!.Single(s => s.SectionId == till.Section).EftChannels == d.Channel.ToString()));
        // One terminal round trip: the server builds the terminal data for a 5.00 sale or a void,
        // the terminal answers, and the server saves the answer. It returns the saved transaction
        // ID, or null if saving failed.
        async Task<string?> Terminal(bool isVoid, string? transId, decimal tip)
        {
            var data = await till.Call<Tuple<string, Dictionary<string, object>, PDAOrderEntryDto, string, List<PrepCentersResultDto>>>(
                "GetDataToSendOnEftPosDevice", device, order, till.Init, till.Section, till.Cashier, isVoid, transId, 5.00m, tip, null);
            // A null first item means the server found nothing to stop the send.
            Assert.Null(data.Item1);
            var result = await till.Get<IEftService>().SendTransactionToEftPos(data.Item2);
            var ecr = data.Item2;
            // Save arguments are read back from the same ECR data that went to the terminal, so
            // the saved record matches what was sent.
            var saved = await till.Send<string>("SaveSuccessfulEftPosTrans", device, transId, result, Convert.ToDecimal(ecr["TotalAmount"]), Convert.ToString(ecr["DentID"]),
                Convert.ToString(ecr["Signature"]), Convert.ToInt16(ecr["EftTransType"]), Convert.ToInt16(ecr["EFTPosChannel"]), data.Item4, tip, Convert.ToString(ecr["SessionKey"]));
            return saved.Success ? saved.Data : null;
        }
        // A card payment with no EFT transaction is refused.
        Assert.False((await till.Pay(order, "pm-card", true)).Success);
        var voided = await Terminal(false, null, 0m);
        // Voiding the sale must also save and return an ID.
        Assert.NotNull(await Terminal(true, voided, 0m));
        // The voided transaction cannot pay the order.
        Assert.False((await till.Pay(order, "pm-card", true, eftTransId: voided)).Success);

        // A new sale with a 1.50 tip; its ID is what pays the order and appears on the receipt.
        var sale = await Terminal(false, null, 1.50m);
        var paid = await till.Pay(order, "pm-card", true, eftTransId: sale);
        Assert.True(paid.Success, paid.ErrorMessage);
        await till.Print(paid.Data.Item1, PrintEnumModel.Receipt);
        Assert.Contains("Paid Card 5.00 · tip 1.50 · card ", Printed("RECEIPT RCPT-FS-", Head(order, "42")));
        Assert.False(await till.IsOpen(order));
    }

    [Fact]
    public async Task Phone_payment_app_approves_or_declines_the_signed_payment_request()
    {
        // The app started as on the phone: its MainActivity is running to receive the payment app's callback.
        using var app = GalteNo.Host.Launcher.Start("--urls", "http://127.0.0.1:0");
        // The till is built on the launched host's services, so the payment app's callback reaches
        // the same handlers the till subscribes to.
        var till = await SignIn(services: app.Services);
        async Task<(ResponsePayment, EIPPaymentResponse)> Sale(PDAOrderEntryViewModel order)
        {
            // Creates the receipt without printing it; Item2 is the document ID sent to the
            // payment app as the Uuid and returned as DocEntryId.
            var receipt = await till.Call<Tuple<PDAOrderEntryDto, string, List<PrepCentersResultDto>>>("TransformReceiptWithoutPrint", order, till.Section, till.Cashier, till.Init, till.Init.SectionsSetupList![0], true);
            var eip = await till.Call<EIPPaymentResponse>("RequestPaymentFromEIP", receipt.Item2, "eft-viva");
            var answer = new TaskCompletionSource<ResponsePayment>();
            // Subscribes before the sale request, so a callback that arrives immediately is not
            // missed.
            till.Get<IVivaNotificationHandler>().OnPaymentReceived += answer.SetResult;
            // An empty result from SaleRequest is taken as the request being accepted for sending.
            Assert.Empty(till.Get<IVivaPayment>().SaleRequest(new RequestPayment
            {
                Uuid = receipt.Item2, Amount = eip.TotalValue, TipAmount = 0, AadeProviderSignature = eip.Signature,
                AadeProviderSignatureData = $"{eip.Uuid};;{eip.TimeStamp};{eip.TotalValue};{eip.NetValue};{eip.VatAmount};{eip.TotalValue};{eip.TerminalId}",
            }));
            var response = await answer.Task.WaitAsync(TimeSpan.FromSeconds(10));
            // Unsubscribes so the next sale's callback does not reach this completion source,
            // which is already completed.
            till.Get<IVivaNotificationHandler>().OnPaymentReceived -= answer.SetResult;
            Assert.Equal(receipt.Item2, response.DocEntryId);
            return (response, eip);
        }

        var order = await till.Order("t-6", "it-beer");
        var (approved, request) = await Sale(order);
        Assert.True(approved.Success);
        // A payment already approved by the phone app is booked without creating another receipt,
        // using the approval's IDs and the signature from the request.
        var paid = await till.Call<Tuple<List<PrintServerWebResultDto>, List<PrepCentersResultDto>>>("AddPDAPaymentNoTransform", order, till.Init, "pm-viva", till.Section,
            till.Cashier, approved.DocEntryId, request.Signature, approved.AadeTransactionId, request.TimeStamp, request.DeviceId, null, true);
        await till.Print(paid.Item1, PrintEnumModel.Receipt);
        Assert.Contains($"Card (phone app) transaction {approved.AadeTransactionId}\nPaid Card (phone) 5.00", Printed("RECEIPT", Head(order, "6")));
        Assert.False(await till.IsOpen(order));

        order = await till.Order("t-7", "it-beer");
        order.OrderLines!.Last().Price = 5.51m; // the app declines cents 51
        var (declined, request2) = await Sale(order);
        // A declined sale reports its message, and the test cancels the payment request on the
        // server.
        Assert.Equal((false, "Insufficient funds"), (declined.Success, declined.Message));
        Assert.True(await till.Call<bool>("CancelPaymentFromEIP", declined.DocEntryId, request2.Signature));
        // After the cancel no payment rows exist and the table stays open.
        Assert.Equal(0, (await till.Call<DataTable>("GetResOrderPayments", order.ID)).Rows.Count);
        Assert.True(await till.IsOpen(order));
    }

    [Fact]
    public async Task Room_charge_and_billing_on_account_post_to_the_attached_folio()
    {
        var till = await SignIn();
        var order = await till.Order("t-3", "it-beer");
        Assert.False((await till.Pay(order, "pm-room", false)).Success); // nothing attached yet
        // Rooms are looked up for the company with "10" as the search text; two rooms come back.
        var rooms = await till.Call<List<RoomInfoDto>>("GetRoomInfoPDANew", till.Init.CmbrId, "10");
        Assert.Equal(["101", "102"], rooms.Select(r => r.RoomCode));
        (order.RoomCode, order.RsrvID, order.CurrentCustomerId) = ("102", rooms[1].ResId, rooms[1].CustomerId);
        order = (await till.Call<PDAOrderEntryDto>("UpdateRoomInfoPDANew", order, till.Init, till.Section, till.Cashier)).ToPDAOrderEntrySingleViewModel();
        Assert.False((await till.Pay(order, "pm-room", false)).Success); // room 102 pays cash only
        (order.RoomCode, order.RsrvID, order.CurrentCustomerId) = ("101", rooms[0].ResId, rooms[0].CustomerId);
        order = (await till.Call<PDAOrderEntryDto>("UpdateRoomInfoPDANew", order, till.Init, till.Section, till.Cashier)).ToPDAOrderEntrySingleViewModel();
        var paid = await till.Pay(order, "pm-room", true);
        await till.Print(paid.Data.Item1, PrintEnumModel.Receipt);
        // The receipt is a room-charge document naming the room and the reservation.
        Assert.Contains("Paid Room charge 5.00\nCharged to room 101 · reservation res-1", Printed("ROOM CHARGE ROOM-", Head(order, "3"), "Papadopoulos Nikos"));

        order = await till.Order("t-4", "it-salad");
        (order.RoomCode, order.RsrvID) = ("101", "res-1");
        order = (await till.Call<PDAOrderEntryDto>("UpdateRoomInfoPDANew", order, till.Init, till.Section, till.Cashier)).ToPDAOrderEntrySingleViewModel();
        (order.RoomCode, order.RsrvID) = (null, null);
        Assert.Null((await till.Call<PDAOrderEntryDto>("UpdateRoomInfoPDANew", order, till.Init, till.Section, till.Cashier)).RoomCode); // detached
        // Exactly one bill on account is expected for these arguments.
        var bill = Assert.Single((await till.Call<DataTable>("GeBillingOnAccountInfoPDANew", (short)2, "travel", till.Init.CmbrId)).Rows.Cast<DataRow>());
        (order.RoomCode, order.HlblID, order.CurrentCustomerId) = ((string)bill["Room"], (string)bill["billID"], null);
        order = (await till.Call<PDAOrderEntryDto>("UpdateBillingInfoPDANew", order, till.Init, till.Section, till.Cashier)).ToPDAOrderEntrySingleViewModel();
        Assert.Equal("hl-B-102", order.HlblID);
        paid = await till.Pay(order, "pm-room", true);
        await till.Print(paid.Data.Item1, PrintEnumModel.Receipt);
        Assert.Contains("Charged to bill hl-B-102", Printed("ROOM CHARGE ROOM-", Head(order, "4")));
    }

    [Fact]
    public async Task Split_payment_books_the_selected_lines_and_each_share_and_closes_on_the_last()
    {
        var till = await SignIn("PDA1", "sec-2");
        var order = await till.Order("t-24", "it-steak", "it-beer");
        // PaidStatus 2 marks the steak line for this payment while the beer line stays at 0.
        order.OrderLines!.Single(l => l.ItemID == "it-steak").PaidStatus = 2; // the lines selected for this payment
        // A split step that is not the last one books the payment but produces no documents.
        Assert.Empty((await till.Pay(order, "pm-card", false, 18.00m, last: false)).Data.Item1);
        var restored = await till.Call<PDAOrderEntryDto>("RestoreOrderPDANew", order.ID, null, till.Init);
        // After 18.00 on the steak, the beer is unselected and 3.50 remains, so the order totals
        // 21.50.
        Assert.Equal(((short)2, (short)0, 18.00m, 3.50m), (restored.OrderLines.Single(l => l.ItemID == "it-steak").PaidStatus ?? 0,
            restored.OrderLines.Single(l => l.ItemID == "it-beer").PaidStatus ?? 0, restored.TotalPayment ?? 0, restored.BalanceDue ?? 0));

        // The remaining 3.50 split in two gives 1.75 per share.
        Assert.True((await till.Pay(order, "pm-cash", false, 1.75m, last: false)).Success); // two equal shares of the rest
        var payments = await till.Call<DataTable>("GetResOrderPayments", order.ID);
        Assert.Equal([18.00m, 1.75m], payments.Rows.Cast<DataRow>().Select(r => (decimal)r["HEPAYAMOUNT"]));
        // The payment page as the order page opens it now: 1.75 is due, and 2.00 tendered is the payment with 0.25 change.
        till.Get<IGlobalDataService>().SetCurrentOrderEntryViewModel(order);
        // The payment page takes the payments so far as its transfer data.
        till.Get<IGlobalDataService>().SetTransferData(payments);
        using (var context = Pages(till, out _))
        {
            var page = context.Render<GalteNo.Components.Pages.OrderPayment>();
            page.WaitForAssertion(() => Assert.Contains("value=\"€1.75\"", page.Markup));
            page.FindAll("button").First(b => b.TextContent.Trim() == "2.00 €").Click();
            // Tendering 2.00 against 1.75 due shows 2.00 paid and 0.25 change; the selector leaves
            // out the tip and search inputs.
            Assert.Equal(["€2.00", "€0.25"], page.FindAll("input.bg-light:not(.tips-input):not(.search-filter-input)").Select(i => i.GetAttribute("value")));
        }
        // The last share uses the default last flag and closes the order.
        var final = await till.Pay(order, "pm-cash", true, 1.75m);
        await till.Print(final.Data.Item1, PrintEnumModel.Receipt);
        // The closing receipt lists all three payments in the order they were made.
        Assert.Contains("Paid Card 18.00\nPaid Cash 1.75\nPaid Cash 1.75", Printed("RECEIPT", Head(order, "T4")));
        Assert.False(await till.IsOpen(order));
    }

    /// <summary>
    /// Records the page names it is sent to instead of navigating, so tests can assert where a
    /// click leads.
    /// </summary>
    sealed class Navigation : ICustomNavigationManager
    {
        public List<string> Pages { get; } = new();
        public Task NavigateTo(string pageName) { Pages.Add(pageName); return Task.CompletedTask; }
        public Task NavigateToLogin(string pageName) => NavigateTo(pageName);
        public void Initialize(object mainLayout) { }
    }

    /// <summary>A page context on the till's services, with the navigation recorded.</summary>
    static BunitContext Pages(Till till, out Navigation navigation)
    {
        var context = new BunitContext();
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        navigation = new Navigation();
        context.Services.AddSingleton<ICustomNavigationManager>(navigation);
        context.Services.AddFallbackServiceProvider(till.Services);
        // The till's payment service is registered directly, so the page gets that same instance.
        context.Services.AddSingleton(till.Get<IVivaPayment>());
        return context;
    }

    [Fact]
    public async Task Split_into_equal_payments_starts_on_the_first_whose_lines_can_be_selected()
    {
        var till = await SignIn("PDA1", "sec-2");
        var order = await till.Order("t-23", "it-salad", "it-beer");
        till.Get<IGlobalDataService>().SetCurrentOrderEntryViewModel(order);
        // The count of equal payments is handed over as transfer data.
        till.Get<IGlobalDataService>().SetTransferData(2); // the count chosen on /splitPaymentNo
        using var context = Pages(till, out var navigation);
        var page = context.Render<GalteNo.Components.Pages.SplitPayment>();
        // €5.75 is one of the two equal shares, so seeing it means the page has built the split.
        page.WaitForAssertion(() => Assert.Contains("€5.75", page.Markup));
        page.FindAll("button").Single(b => b.TextContent.Contains("Select Lines")).Click();
        Assert.Equal(["/selectLinesForPayment"], navigation.Pages);
        // After the click, the current payment is the first one.
        Assert.True(Assert.Single(till.Get<IGlobalDataService>().GetSplitPaymentList(), p => p.IsCurrentPayment).PaymentNo == 1);
    }

    [Fact]
    public async Task Failed_e_invoice_is_listed_until_printed_and_sent_later()
    {
        var till = await SignIn("PDA2", "sec-3");
        var order = await till.Order("t-33", "it-water");
        // Setting customer cust-10 makes the e-invoice fail on the customer's TIN, so the document
        // is kept as failed.
        order = (await till.Call<PDAOrderEntryDto>("ChangeOrderCustomerPDANew", order, till.Init, till.Section, "cust-10", till.Cashier)).ToPDAOrderEntrySingleViewModel();
        var docs = (await till.Call<Tuple<PDAOrderEntryDto, List<PrintServerWebResultDto>, List<PrepCentersResultDto>>>("TransformPDAOrder", order, till.Cashier, till.Section, till.Init, false, "PDA", false, false, null)).Item2;
        await till.Print(docs, PrintEnumModel.Order);
        // Lists the order's failed e-invoices as rows.
        async Task<List<DataRow>> Failed() => (await till.Call<Tuple<PDAOrderEntryDto, DataTable>>("OrderSelectionAndGetFailedEIPDocsAction", till.Init, order.ID, till.Cashier, till.Section)).Item2.Rows.Cast<DataRow>().ToList();
        var doc = Assert.Single(await Failed());
        // The failed document keeps its error message and starts as not printed, 0.
        Assert.Equal(("Invalid counterpart TIN 123456789", (short)0), ((string)doc["HEERRORMESSAGES"], (short)doc["ISPRINTED"]));

        // Reprinting uses the print results stored for the document's HEID.
        var reprint = await till.Call<Dictionary<string, List<PrintServerWebResultDto>>>("GetPrintResultsByDocID", new List<string> { (string)doc["HEID"] });
        await till.Print(reprint[(string)doc["HEID"]], PrintEnumModel.Order);
        // Printing the reprint marks the document as printed, but it stays listed until it is
        // sent.
        Assert.Equal((short)1, (short)Assert.Single(await Failed())["ISPRINTED"]);
        // The force request with flag 1 on the document removes it from the failed list.
        await till.Call<Dictionary<string, List<PrintServerWebResultDto>>>("GetForcePrintResultsByDocID", new List<Tuple<string, short?>> { new((string)doc["HEID"], 1) });
        Assert.Empty(await Failed());
    }
}
