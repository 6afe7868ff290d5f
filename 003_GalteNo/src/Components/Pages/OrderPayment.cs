/*
 * Takes payment for the current table's order, posts it to the server, prints the result and
 * returns to the table list. Initialization sorts the section's payment methods into cash, card
 * and bank groups and sets the amount due, minus any earlier payments passed in as a DataTable. A
 * clicked method goes one of four ways: to room billing, to the EFT terminal modal
 * (PerformEftOperation, then confirmation into DoAddPayment), to an EIP transform plus
 * IVivaPayment sale whose result returns through OnPaymentReceived, or straight to DoAddPayment.
 * The order view model is shared with IGlobalDataService and refreshed from server responses, and
 * the EIP fields must be set before the sale starts.
 */
using GalteNo.Shared.ViewModels.Eft;
using GalteNo.Shared.ViewModels.Orders;
using GalteNo.Shared.ViewModels.Payments;
using PaymentMethodType = GalteNo.Shared.ViewModels.Payments.PaymentMethodType;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using System.Data;
using System.Linq.Expressions;
using GalteNo.Shared.Models;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Components.Modals;
using GalteNo.Shared.Services.Contracts.Eft;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Models.Extensions.Eft;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Models.Extensions.Payments;
using Polly;
using GalteNo.Shared.Models.Viva;
using GalteNo.Shared.Dtos.Login;
using Blazorise;

namespace GalteNo.Components.Pages
{
    /// <summary>
    /// Both routes open the same page. TableId gets a value only when the URL has the extra
    /// segment, and [Authorize] keeps the page behind sign-in.
    /// </summary>
    [Authorize]
    [Route("/orderPayment")]
    [Route("/orderPayment/{TableId}")]
    public class OrderPayment : ComponentBase, IDisposable
    {
        #region Route Parameters

        [Parameter]
        public string TableId { get; set; }

        #endregion

        /// <summary>
        /// Terminal picked in the EFT modal through EftDeviceClicked. While it is null or empty,
        /// PerformEftOperation returns at once and EftModalNavigationAllowed blocks leaving step 1.
        /// </summary>
        private string? _eftTerminalID { get; set; }
        /// <summary>
        /// Method being paid with. PaymentMethodClicked sets it, or after a room-billing round trip
        /// it comes from the second transfer slot. DoAllowRoomChargePayment, DoAddPayment and
        /// AddVivaPayment all read it, so it must be set before any of them runs.
        /// </summary>
        private PaymentMethodViewModel _selectedPaymentMethod = default!;
        /// <summary>
        /// Signature from the RequestPaymentFromEIP response. It is stored before the sale starts
        /// because the notification handler reads it later, both to cancel a failed payment and,
        /// through AddVivaPayment, to record a successful one.
        /// </summary>
        private string _aadeEIPSignature = default!;
        /// <summary>
        /// Timestamp from the same EIP response, sent with the payment in AddVivaPayment.
        /// </summary>
        private string _aadeTimeStamp = default!;
        /// <summary>
        /// Device id from the same EIP response, also sent in AddVivaPayment.
        /// </summary>
        private string _deviceId = default!;
        /// <summary>
        /// Resolved in OnInitializedAsync on Android only and null on other platforms. SaleRequest
        /// is called only behind the same platform check.
        /// </summary>
        private IVivaPayment? _vivaPayment;
        /// <summary>
        /// Bound to the close-order switch and passed to AddPDAPayment in DoAddPayment. It starts
        /// off.
        /// </summary>
        private bool _closeOrder = false;
        /// <summary>
        /// Devices offered by the EFT modal. The same list object is passed to the modal on each
        /// render, so PaymentMethodClicked refills it in place with Clear and Add.
        /// </summary>
        List<EftPosDeviceViewModel> _eftDevicesList = [];
        /// <summary>
        /// Null until the first SaveSuccessfulEftPosTrans succeeds, then the id the server
        /// returned. It goes back to the server with each later EFT request, including a void, and
        /// with AddPDAPayment.
        /// </summary>
        private string? _eftPosTransId;
        /// <summary>
        /// Fourth item of the GetDataToSendOnEftPosDevice result, sent back unchanged in the save
        /// request.
        /// </summary>
        private string _sourceTransId = default!;
        /// <summary>
        /// Filled by the reference capture at the end of BuildRenderTree, so it can be used only
        /// after the first render.
        /// </summary>
        private EFTPosModal _eftPosModal = default!;
        /// <summary>
        /// Session key carried between EFT calls. It is sent with each request, replaced by the
        /// SessionKey the server returns, and emptied when a void reaches the end of
        /// PerformEftOperation.
        /// </summary>
        string _ecrSessionKey = default!;
        /// <summary>
        /// Setup of the section that matches the global SectionId. When none matches,
        /// initialization stops after an error message.
        /// </summary>
        private SectionsSetupDto? _sectionSetupDto;
        private InitialDataDto _initialDataDto = default!;
        /// <summary>
        /// All of the section's methods as view models. ChangeActivePayments sets IsDisabled on
        /// these objects.
        /// </summary>
        private List<PaymentMethodViewModel>? _paymentMethodViewModelList;
        /// <summary>
        /// Filtered by Type from the full list. PaymentMethodViewModel is a reference type, so
        /// these lists hold the same objects and see the IsDisabled flags. A method of any other
        /// Type gets no button.
        /// </summary>
        private List<PaymentMethodViewModel> _bankAccountPaymentMethods = default!;
        private List<PaymentMethodViewModel> _cashPaymentMethods = default!;
        private List<PaymentMethodViewModel> _cardPaymentMethods = default!;
        /// <summary>
        /// Quick-tender denominations. BuildRenderTree shows a button only for those above the
        /// current payment.
        /// </summary>
        private decimal[] _euroValues = default!;

        #region Injected Services

        [Inject]
        protected IMessageNotificationService NotificationService { get; set; }

        [Inject]
        protected IEftService EftService { get; set; }

        [Inject]
        protected IGlobalDataService DataTransferService { get; set; }

        /// <summary>
        /// Restores an order for ReloadCurrentEntry. The type argument is the Data type of the
        /// response.
        /// </summary>
        [Inject]
        private IPylonWebService<PDAOrderEntryDto> _pylonNewOrderWebService { get; set; }

        /// <summary>
        /// GetDataToSendOnEftPosDevice result, in order: error text, terminal parameters, updated
        /// order, source transaction id and a PrepCentersResultDto list.
        /// </summary>
        [Inject]
        private IPylonWebService<Tuple<string, Dictionary<string, object>, PDAOrderEntryDto, string, List<PrepCentersResultDto>>> _pylonEftWebService { get; set; }

        /// <summary>
        /// Used by AddPDAPayment and AddPDAPaymentNoTransform. Item1 goes to PrintDocument and
        /// Item2 to PrintPaso.
        /// </summary>
        [Inject]
        private IPylonWebService<Tuple<List<PrintServerWebResultDto>, List<PrepCentersResultDto>>> _pylonWebService { get; set; }

        /// <summary>
        /// SaveSuccessfulEftPosTrans returns the new EFT transaction id as a string.
        /// </summary>
        [Inject]
        private IPylonWebService<string> _pylonStringWebService { get; set; }

        /// <summary>
        /// TransformReceiptWithoutPrint returns the updated order, the document entry id and a
        /// PrepCentersResultDto list.
        /// </summary>
        [Inject]
        private IPylonWebService<Tuple<PDAOrderEntryDto, string, List<PrepCentersResultDto>>> _pylonTransformWebService { get; set; }

        /// <summary>
        /// Used for CancelPaymentFromEIP in the failure path of the notification handler.
        /// </summary>
        [Inject]
        private IPylonWebService<bool> _pylonBoolWebService { get; set; }

        /// <summary>
        /// RequestPaymentFromEIP returns the signature data for the sale.
        /// </summary>
        [Inject]
        private IPylonWebService<EIPPaymentResponse> _pylonClassWebService { get; set; }

        [Inject]
        protected ICustomNavigationManager Navigation { get; set; }

        [Inject]
        private IPrinterService _printerService { get; set; }

        /// <summary>
        /// Provides the station name sent with AddPDAPayment.
        /// </summary>
        [Inject]
        private ILoginSettingsService _loginSettingsService { get; set; }

        /// <summary>
        /// Raises OnPaymentReceived with the sale result. The page subscribes on Android only.
        /// </summary>
        [Inject]
        private IVivaNotificationHandler _vivaNotificationHandler { get; set; }

        /// <summary>
        /// Used to resolve IVivaPayment on Android only, so other platforms never ask for it.
        /// </summary>
        [Inject]
        private IServiceProvider _serviceProvider { get; set; }

        #endregion

        /// <summary>
        /// Order being paid. Several methods replace it from server responses and copy it into
        /// DataTransferService. DoAddPayment reads it back from the service first, so the service
        /// copy is the one that gets paid.
        /// </summary>
        PDAOrderEntryViewModel _pDAOrderEntryViewModel { get; set; }

        /// <summary>
        /// Amount tendered. It starts at RunTotal minus earlier payments and is replaced by the
        /// picker or a quick-tender button.
        /// </summary>
        decimal? _currentPayment { get; set; }
        /// <summary>
        /// Change owed, recalculated in OnPaymentValueChanged and never below zero.
        /// </summary>
        decimal? _change { get; set; }

        /// <summary>
        /// Sum of earlier payments from an incoming DataTable, null when the page was not given
        /// one.
        /// </summary>
        private decimal? _sumPayments;

        /// <summary>
        /// Table number from global data, shown in the page title.
        /// </summary>
        private string? _tableNo;
        /// <summary>
        /// The order of steps matters. The section lookup comes first and ends the method if it
        /// fails. The order must be loaded before the amount due is set. The transfer data is read
        /// last because the room-billing branch posts a payment right away.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Console.WriteLine("OnInitializedAsync called!");

            // Set before the first await, so the quick-tender buttons exist on the first render.
            _euroValues = new decimal[] { 1.00M, 2.00M, 5.00M, 10.00M, 20.00M, 50.00M };

            // initialize viva handler
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // Dispose removes the subscription under the same platform check, so each
                // subscribe has a matching unsubscribe.
                _vivaPayment = _serviceProvider.GetRequiredService<IVivaPayment>();
                _vivaNotificationHandler.OnPaymentReceived += _vivaNotificationHandler_OnPaymentReceived;
            }

            // Global data supplies the initial data, the table number, and the section and cashier
            // ids used throughout this page.
            var globalData = DataTransferService.GetGlobalData();
            _initialDataDto = globalData.InitialDataDto;
            _tableNo = globalData.TableNo;

            // The section is matched by SectionId. Later lookups of the same section use First and
            // expect this match to exist.
            _sectionSetupDto = _initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(globalData.SectionId));

            if (_sectionSetupDto == null)
            {
                await NotificationService.ShowErrorMessage(StringResources.sFailedToGetSEctionSEtup);
                return;
            }
            else
            {
                _paymentMethodViewModelList = _sectionSetupDto.PaymentMethods?.ToPaymentMethodViewModelList();

                _bankAccountPaymentMethods = _paymentMethodViewModelList
                    .Where(paymentMethod => paymentMethod.Type == PaymentMethodType.BankAccount)
                    .ToList();

                _cashPaymentMethods = _paymentMethodViewModelList
                    .Where(paymentMethod => paymentMethod.Type == PaymentMethodType.Cash)
                    .ToList();

                _cardPaymentMethods = _paymentMethodViewModelList
                    .Where(paymentMethod => paymentMethod.Type == PaymentMethodType.Card)
                    .ToList();
            }

            // A null RunTotal converts to 0, so the amount due starts at zero in that case.
            _pDAOrderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();
            _currentPayment = Convert.ToDecimal(_pDAOrderEntryViewModel.RunTotal);

            // The transfer slot tells how the page was reached: the IsFromRoomBilling marker, a
            // DataTable of earlier payments, or anything else, which needs no extra work.
            var incomingData = DataTransferService.GetTransferData();

            if (incomingData != null && incomingData is string && (string)incomingData == "IsFromRoomBilling")
            {
                // The method chosen before the room-billing visit comes back through the second
                // slot, where PaymentMethodClicked stored it.
                _selectedPaymentMethod = DataTransferService.GetTransferSecondData() as PaymentMethodViewModel;

                var isRoomChargeOk = await DoAllowRoomChargePayment();

                if (!isRoomChargeOk) return;

                // On this path the payment is posted during initialization without further input,
                // using the default amount and switch state.
                await DoAddPayment();
            }
            else if (incomingData != null && incomingData is DataTable)
            {
                DataTable incomingDataTable = (DataTable)incomingData;

                // Each row's HEPAYAMOUNT must convert to decimal. For a RunTotal of 40.00 and rows
                // of 10.00 and 5.00, _sumPayments is 15.00 and the payment starts at 25.00.
                _sumPayments = incomingDataTable.Rows.Cast<DataRow>().Sum(x => Convert.ToDecimal(x["HEPAYAMOUNT"]));

                _currentPayment -= _sumPayments;
            }

            await base.OnInitializedAsync();
        }
        #region  Viva

        /// <summary>
        /// Refuses a room-charge method when the room has PosCashOnly equal to 1, and shows an
        /// error. Any other method or room passes, and both callers stop on false. RoomInfo is read
        /// only for room-charge methods, because &amp;&amp; short-circuits.
        /// </summary>
        private async Task<bool> DoAllowRoomChargePayment()
        {
            if (_selectedPaymentMethod.IsRoomCharge && _pDAOrderEntryViewModel.RoomInfo.PosCashOnly == 1)
            {
                await NotificationService.ShowErrorMessage(StringResources.sNotAllowedRoomCharge);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Explicit IDisposable implementation that Blazor calls when the page is removed. It
        /// detaches the handler so later sale results no longer reach this page.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                _vivaNotificationHandler.OnPaymentReceived -= _vivaNotificationHandler_OnPaymentReceived;
            }
        }

        /// <summary>
        /// Step guard for the EFT modal: moving from step 1 to any later step is refused while no
        /// terminal is chosen. For current 1 and next 2 with an empty terminal id it returns false.
        /// Going back, or moving from any other step, is allowed.
        /// </summary>
        private bool EftModalNavigationAllowed(StepNavigationContext context)
        {
            if (context.CurrentStepIndex == 1 && context.NextStepIndex > 1)
            {
                if (string.IsNullOrEmpty(_eftTerminalID))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// async void event handler, so exceptions thrown here are caught and shown: the caller
        /// that raised the event would not see them. The result arrives some time after SaleRequest
        /// in PaymentMethodClicked and depends on the fields set there.
        /// </summary>
        private async void _vivaNotificationHandler_OnPaymentReceived(ResponsePayment message)
        {
            try
            {
                // On failure the server is asked to cancel the EIP payment for the document with
                // the stored signature. The page then returns to the table list, whatever the
                // cancel returns.
                if (!message.Success)
                {
                    await NotificationService.ShowErrorMessage(message.Message);

                    var request = new ServerRequestDto()
                    {
                        Domain = "Hercules",
                        Logic = "PDAServer",
                        Operation = "CancelPaymentFromEIP",
                        Args = [message.DocEntryId, _aadeEIPSignature]
                    };

                    await _pylonBoolWebService.ServerRequest(
                        request: request,
                        cancellationToken: default!,
                        showLoading: true);

                    await Navigation.NavigateTo("/sectionTables");
                    return;
                }

                // Success continues in AddVivaPayment, which needs the signature, timestamp and
                // device id set before the sale.
                await AddVivaPayment(message);
            }
            catch (Exception ex)
            {
                await NotificationService.ShowErrorMessage(ex.Message);
            }
        }
        #endregion

        /// Extracted this piece of code to call it from viva payment handler too. 
        private async Task AddVivaPayment(ResponsePayment message)
        {
            var globalData = DataTransferService.GetGlobalData();

            var foundSection = _initialDataDto.SectionsSetupList
                    .First(x => x.SectionId.Equals(globalData.SectionId));

            // Args is a plain positional array, so moving or dropping an entry shifts every entry
            // after it, including the trailing null and true.
            var request = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "AddPDAPaymentNoTransform",
                Args = [
                    _pDAOrderEntryViewModel,
                    _initialDataDto,
                    _selectedPaymentMethod.Id,
                    globalData.SectionId,
                    globalData.CashierId,
                    message.DocEntryId,
                    _aadeEIPSignature,
                    message.AadeTransactionId,
                    _aadeTimeStamp,
                    _deviceId,
                    null,
                    true
                ]
            };

            var response = await _pylonWebService.ServerRequest(
                request: request,
                cancellationToken: default!,
                showLoading: true);

            if (response.Success)
            {
                var result = response.Data;

                await _printerService.PrintDocument(result.Item1, PrintEnumModel.Receipt);

                await _printerService.PrintPaso(result.Item2);

                await Navigation.NavigateTo("/sectionTables");
                return;
            }

            await NotificationService.ShowErrorMessage(response.ErrorMessage ?? "");
        }

        /// <summary>
        /// async void because the InfoBar callback is built from an Action. It goes back to the
        /// table order page without posting anything.
        /// </summary>
        private async void BackButtonPressed()
        {
            await Navigation.NavigateTo("/tableOrder");
        }

        /// <summary>
        /// Called both by the numeric picker and by the quick-tender buttons. The entered value is
        /// the payment, and the change is what it exceeds the balance left after prior payments by.
        /// </summary>
        private void OnPaymentValueChanged(decimal? newValue)
        {
            _currentPayment = newValue;

            // Change is never negative. For example, 50 entered against a RunTotal of 32.40 with
            // no prior payments gives a change of 17.60. An amount below the balance gives 0.
            var remainder = _currentPayment - (Convert.ToDecimal(_pDAOrderEntryViewModel.RunTotal) - (_sumPayments ?? 0));

            _change = remainder > 0 ? remainder : new decimal(0);

            // Button states follow every new amount, because availability depends on whether the
            // payment exceeds the total.
            ChangeActivePayments();
        }

        /// <summary>
        /// When the amount is above RunTotal, card, bank account, room-charge and self-consumption
        /// methods are disabled and the rest are enabled. Otherwise all are enabled, including when
        /// the amount is null. With a RunTotal of 32.40, entering 50 disables card buttons, while
        /// exactly 32.40 leaves everything enabled.
        /// </summary>
        private void ChangeActivePayments()
        {
            foreach (var paymentMethod in _paymentMethodViewModelList)
            {
                if (_currentPayment > _pDAOrderEntryViewModel.RunTotal)
                {
                    if (paymentMethod.Type == PaymentMethodType.Card ||
                    paymentMethod.Type == PaymentMethodType.BankAccount ||
                    paymentMethod.IsRoomCharge ||
                    paymentMethod.IsSelfConsumption)
                    {
                        paymentMethod.IsDisabled = true;
                    }
                    else
                    {
                        paymentMethod.IsDisabled = false;
                    }
                }
                else
                {
                    paymentMethod.IsDisabled = false;
                }
            }
        }

        /// <summary>
        /// Remembers the terminal chosen in the modal for PerformEftOperation and the step guard.
        /// </summary>
        private void EftDeviceClicked(string terminalID)
        {
            _eftTerminalID = terminalID;
        }

        /// <summary>
        /// Only hides the modal. Terminal, transaction id and session key are left as they are.
        /// </summary>
        private async Task ModalCancelClicked()
        {
            await _eftPosModal.HideModal();
        }

        /// <summary>
        /// Confirmation of a finished EFT sale. The modal closes and the payment is added, carrying
        /// _eftPosTransId from the saved transaction.
        /// </summary>
        private async Task EftDialogConfirmationClicked()
        {
            await _eftPosModal.HideModal();

            await DoAddPayment();
        }

        /// <summary>
        /// Fetches the order again by ID through RestoreOrderPDANew after a failed step. Only the
        /// DataTransferService copy is replaced; this page's field picks it up when DoAddPayment
        /// next reads the service.
        /// </summary>
        private async Task ReloadCurrentEntry()
        {
            var globalData = DataTransferService.GetGlobalData();
            var initialDataDto = globalData.InitialDataDto;
            // First throws if the section is missing from the initial data.
            var foundSection = initialDataDto.SectionsSetupList
                    .First(x => x.SectionId.Equals(globalData.SectionId));

            var request = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "RestoreOrderPDANew",
                Args = [_pDAOrderEntryViewModel.ID, foundSection, initialDataDto]
            };

            var serverResult = await _pylonNewOrderWebService.ServerRequest(
                            request: request,
                            cancellationToken: default!,
                            showLoading: true);

            var pDAOrderEntryDto = serverResult.Data;

            // The ! assumes Data is present. The converted order becomes the shared current order.
            var pDAOrderEntryViewModel = pDAOrderEntryDto!.ToPDAOrderEntrySingleViewModel();

            DataTransferService.SetCurrentOrderEntryViewModel(pDAOrderEntryViewModel);

            // Asks Blazor to re-render with the reloaded data.
            StateHasChanged();
        }

        /// <summary>
        /// Runs one EFT step for the modal: a sale when isVoid is false, a void when true. The
        /// server prepares the terminal parameters and updated order, EftService sends them to the
        /// terminal, and a successful result is saved with SaveSuccessfulEftPosTrans. A sale then
        /// moves the modal to its next step, and a void closes and clears it. Failed server calls
        /// or terminal results reload the order.
        /// </summary>
        private async Task PerformEftOperation(bool isVoid)
        {
            // With no terminal chosen, nothing is sent and no message is shown.
            if (string.IsNullOrEmpty(_eftTerminalID))
            {
                return;
            }

            // The payment text stays hidden while the operation runs and is shown again only after
            // a saved sale.
            await _eftPosModal.SetPaymentTextVisiblle(false);

            // First expects the chosen terminal to be in the list the modal was given.
            var selectedEftDevice = _eftDevicesList.First(x => x.TerminalID.Equals(_eftTerminalID));

            var globalData = DataTransferService.GetGlobalData();

            decimal tipAmount = _eftPosModal.GetTipAmount();

            // The first sale sends a null _eftPosTransId, and a void sends the id saved by the
            // sale. Each request also carries the current amount, the tip and the session key.
            var request = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetDataToSendOnEftPosDevice",
                Args = [
                    selectedEftDevice,
                    _pDAOrderEntryViewModel,
                    _initialDataDto,
                    globalData.SectionId,
                    globalData.CashierId,
                    isVoid,
                    _eftPosTransId,
                    _currentPayment,
                    tipAmount,
                    _ecrSessionKey
                ]
            };

            var result = await _pylonEftWebService.ServerRequest(
                            request: request,
                            cancellationToken: default!,
                            showLoading: true);

            if (result.Success)
            {
                var data = result.Data;

                // A non-empty Item1 is error text from the server, and the method stops before
                // anything reaches the terminal.
                if (!string.IsNullOrEmpty(data.Item1))
                {
                    await NotificationService.ShowErrorMessage(data.Item1);
                    return;
                }

                // The order returned by the server replaces both this page's copy and the shared
                // one.
                _pDAOrderEntryViewModel = result.Data.Item3
                    .ToPDAOrderEntrySingleViewModel();

                DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);

                // The type test also skips a null list.
                if (result.Data.Item5 is List<PrepCentersResultDto> test)
                {
                    await _printerService.PrintPaso(test);
                }

                // Item2 holds the terminal parameters. The Dictionary indexer throws if any key
                // read below is missing.
                var ecrParameters = data.Item2;

                var totalAmount = Convert.ToDecimal(ecrParameters["TotalAmount"]);
                var rtdeId = Convert.ToString(ecrParameters["DentID"]);
                var signature = Convert.ToString(ecrParameters["Signature"]);
                var transType = Convert.ToInt16(ecrParameters["EftTransType"]);
                var channelNo = Convert.ToInt16(ecrParameters["EFTPosChannel"]);
                // The new session key is kept for the next call, for example the void of this
                // sale.
                _ecrSessionKey = Convert.ToString(ecrParameters["SessionKey"]);
                _sourceTransId = data.Item4;

                // A null result skips the save block and falls through to the end of the method.
                var eftTransactionResult = await EftService.SendTransactionToEftPos(ecrParameters);

                if (eftTransactionResult != null)
                {
                    // A refused transaction shows the terminal's message and reloads the order.
                    if (!eftTransactionResult.Success)
                    {
                        await NotificationService.ShowErrorMessage(eftTransactionResult.ResultMessage);
                        await ReloadCurrentEntry();
                        return;
                    }

                    // Records the approved transaction with the terminal result, the amounts and
                    // the ids used for it.
                    var saveEftRequest = new ServerRequestDto()
                    {
                        Domain = "Hercules",
                        Logic = "PDAServer",
                        Operation = "SaveSuccessfulEftPosTrans",
                        Args = [selectedEftDevice, _eftPosTransId, eftTransactionResult, totalAmount,
                        rtdeId, signature, transType, channelNo, _sourceTransId, tipAmount, _ecrSessionKey]
                    };

                    var saveEftResponse = await _pylonStringWebService.ServerRequest(
                        request: saveEftRequest,
                        cancellationToken: default!,
                        showLoading: true);

                    // A failed save reloads the order and stops there.
                    if (!saveEftResponse.Success)
                    {
                        await ReloadCurrentEntry();
                        return;
                    }

                    if (saveEftResponse.Success)
                    {
                        // DoAddPayment uses the saved id after confirmation, and a later void
                        // sends it too.
                        _eftPosTransId = Convert.ToString(saveEftResponse.Data);

                        // A sale advances the modal to its next step. A void hides the modal and
                        // clears its EFT data.
                        if (!isVoid)
                        {
                            await _eftPosModal.SetPaymentTextVisiblle(true);
                            await _eftPosModal.NextStep();
                        }
                        else
                        {
                            await _eftPosModal.SetPaymentTextVisiblle(false);

                            await _eftPosModal.HideModal();

                            _eftPosModal.ClearEftData();
                        }
                    }
                }
            }
            else
            {
                // A failed GetDataToSendOnEftPosDevice request reloads the order, with no message
                // shown here.
                await ReloadCurrentEntry();
            }

            // Only paths without an early return reach this point, so a void that failed at the
            // terminal or on save keeps its session key.
            if (isVoid)
            {
                _ecrSessionKey = string.Empty;
            }
        }

        /// <summary>
        /// Posts AddPDAPayment for the selected method, then prints and returns to the table list.
        /// On failure it reloads the order and stays. It re-reads the order from
        /// DataTransferService first, so what gets paid includes changes made by EFT steps or a
        /// reload.
        /// </summary>
        private async Task DoAddPayment()
        {
            var globalData = DataTransferService.GetGlobalData();
            // When login settings have no Data, a null station name is sent.
            var loginSettingsResult = await _loginSettingsService.GetLoginSettingsAsync();
            _pDAOrderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();

            // A negative RunTotal marks a return.
            bool isReturn = _pDAOrderEntryViewModel.RunTotal < 0;

            var request = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "AddPDAPayment",
                Args = [
                    _pDAOrderEntryViewModel,
                    _initialDataDto,
                    _selectedPaymentMethod.Id,
                    globalData.SectionId,
                    globalData.CashierId,
                    loginSettingsResult.Data?.StationName,
                    true,
                    _closeOrder,
                    null,
                    _eftPosTransId,
                    false
                ]
            };

            var response = await _pylonWebService.ServerRequest(
                            request: request,
                            cancellationToken: default!,
                            showLoading: true);

            if (response.Success)
            {
                var result = response.Data;
                // Print type: a plain payment prints Receipt, self-consumption SelfCons, a return
                // ReturnReceipt, and a return with self-consumption ReturnSelfCons. For a RunTotal
                // of -12.00 with a self-consumption method the result is ReturnSelfCons.
                PrintEnumModel printEnum = PrintEnumModel.Receipt;

                if (_selectedPaymentMethod.IsSelfConsumption)
                {
                    printEnum = PrintEnumModel.SelfCons;
                }

                if (isReturn)
                {
                    printEnum = PrintEnumModel.ReturnReceipt;

                    if (_selectedPaymentMethod.IsSelfConsumption)
                    {
                        printEnum = PrintEnumModel.ReturnSelfCons;
                    }
                }

                // Here the PrintPaso tickets print before the document, the reverse of the order
                // in AddVivaPayment.
                await _printerService.PrintPaso(result.Item2);
                await _printerService.PrintDocument(result.Item1, printEnum);
                await Navigation.NavigateTo("/sectionTables");
            }
            else
            {
                // The reload leaves the user on this page with the server's current order.
                await ReloadCurrentEntry();
            }
        }

        /// <summary>
        /// Entry point for every payment button. After the room-charge checks it picks, in this
        /// order of precedence, the EFT terminal modal, the EIP and sale flow, or a direct
        /// DoAddPayment.
        /// </summary>
        private async Task PaymentMethodClicked(PaymentMethodViewModel selectedPaymentMethod)
        {
            _selectedPaymentMethod = selectedPaymentMethod;

            // A room charge with neither RoomCode nor HlblID first needs a room, so the page goes
            // to room billing with a marker and the method. When this page opens again with the
            // IsFromRoomBilling marker, OnInitializedAsync takes the method from the second slot
            // and posts the payment.
            if (selectedPaymentMethod.IsRoomCharge && string.IsNullOrEmpty(_pDAOrderEntryViewModel.RoomCode) && string.IsNullOrEmpty(_pDAOrderEntryViewModel.HlblID))
            {
                DataTransferService.SetTransferData("IsFromOrderPayment");
                DataTransferService.SetTransferSecondData(_selectedPaymentMethod);

                await Navigation.NavigateTo("/roomBilling");
                return;
            }

            // Runs for every method, though only room charges can fail it.
            var isRoomChargeOk = await DoAllowRoomChargePayment();

            if (!isRoomChargeOk) return;

            var globalData = DataTransferService.GetGlobalData();
            // First throws if the section is missing.
            var foundSection = _initialDataDto.SectionsSetupList.First(x => x.SectionId.Equals(globalData.SectionId));

            /// IsFiscalDevice == IsReceiptSeriesEIP ||  IsReceiptSeriesFiscalSignature

            if (_initialDataDto.IsCompany1155)
            {
                if (foundSection.IsReceiptSeriesEIP || foundSection.IsReceiptSeriesFiscalSignature)
                {
                    if (_selectedPaymentMethod.Type == PaymentMethodType.Card && !string.IsNullOrEmpty(foundSection.EftChannels))
                    {
                        var availableDevices = (await EftService.GetAvailableDevices()).ToEftPosDeviceViewModelList();

                        // EftChannels is a semicolon-separated list of numbers; for example "1;3"
                        // gives [1, 3]. An empty or non-numeric entry makes Convert.ToInt16 throw.
                        var parsedEftChanles = foundSection.EftChannels.Split(';').Select(x => Convert.ToInt16(x)).ToList();

                        // Clearing first keeps repeat clicks from adding the same devices twice.
                        _eftDevicesList.Clear();

                        foreach (var device in availableDevices)
                        {
                            // Only devices on one of the section's channels are offered.
                            if (parsedEftChanles.Contains(Convert.ToInt16(device.Channel)))
                            {
                                _eftDevicesList.Add(device);
                            }
                        }

                        if (_eftDevicesList.Count > 0)
                        {
                            // More matches than MaxEFTPosNumber are refused. With a maximum of 2
                            // and three matching devices, an error is shown and the modal stays
                            // closed.
                            if (_eftDevicesList.Count > _initialDataDto.MaxEFTPosNumber)
                            {
                                await NotificationService.ShowErrorMessage(StringResources.sCouldNotRetreiveEft);
                            }
                            else
                            {
                                await _eftPosModal.ShowModal();
                            }

                            // Both outcomes return, so on this path the payment is added only
                            // later, from the modal's confirmation.
                            return;
                        }
                        else
                        {
                            await NotificationService.ShowErrorMessage(StringResources.sCouldNotFindEftDevices);
                            return;
                        }
                    }
                }
            }

            // A method with an EftID uses the EIP and sale flow, available on Android only. Any
            // other method is added directly.
            if (!string.IsNullOrEmpty(selectedPaymentMethod.EftID))
            {
                if (DeviceInfo.Platform != DevicePlatform.Android)
                {
                    await NotificationService.ShowErrorMessage(StringResources.sOperationNotSupported ?? "");
                    return;
                }

                // Transform receipt without client printer support.
                var transformRequest = new ServerRequestDto
                {
                    Domain = "Hercules",
                    Logic = "PDAServer",
                    Operation = "TransformReceiptWithoutPrint",
                    Args = [_pDAOrderEntryViewModel, globalData.SectionId, globalData.CashierId, _initialDataDto, foundSection, true]
                };

                var transformResponse = await _pylonTransformWebService.ServerRequest(
                    request: transformRequest,
                    cancellationToken: default!,
                    showLoading: true);

                // This stays empty if the transform fails, and then the method ends with no
                // payment request and no message.
                string transformedRetDocEntryID = string.Empty;

                if (transformResponse.Success)
                {
                    // The document entry id becomes both the EIP request key and the Uuid of the
                    // sale.
                    transformedRetDocEntryID = transformResponse.Data.Item2;

                    _pDAOrderEntryViewModel = transformResponse.Data.Item1?
                        .ToPDAOrderEntrySingleViewModel();

                    DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);

                    if (transformResponse.Data.Item3 is List<PrepCentersResultDto> test)
                    {
                        await _printerService.PrintPaso(test);
                    }

                    foreach (var orderLine in _pDAOrderEntryViewModel.OrderLines)
                    {
                        orderLine.IsNewLine = false;
                    }

                    // Asks the server for the EIP payment data of the transformed document, for
                    // this method's EftID.
                    var request = new ServerRequestDto
                    {
                        Domain = "Hercules",
                        Logic = "PDAServer",
                        Operation = "RequestPaymentFromEIP",
                        Args = [transformedRetDocEntryID, selectedPaymentMethod.EftID!]
                    };

                    var response = await _pylonClassWebService.ServerRequest(
                                    request: request,
                                    cancellationToken: default!,
                                    showLoading: true);

                    if (response.Success)
                    {
                        var data = response.Data;

                        // The amount charged is the server's TotalValue rather than the tendered
                        // amount, and no tip is sent.
                        var salesRequest = new RequestPayment
                        {
                            Uuid = transformedRetDocEntryID,
                            Amount = data.TotalValue,
                            TipAmount = 0,
                            AadeProviderSignatureData = $"{data.Uuid};;{data.TimeStamp};{data.TotalValue};{data.NetValue};{data.VatAmount};{data.TotalValue};{data.TerminalId}",
                            AadeProviderSignature = data.Signature,
                        };

                        // These are stored before SaleRequest because the result arrives later
                        // through the notification handler, which reads them then.
                        _aadeEIPSignature = data.Signature;
                        _aadeTimeStamp = data.TimeStamp;
                        _deviceId = data.DeviceId;

                        if (DeviceInfo.Platform == DevicePlatform.Android)
                        {
                            // A non-empty return is shown as an error and nothing else happens. An
                            // empty one leaves the outcome to OnPaymentReceived.
                            var saleRequestError = _vivaPayment.SaleRequest(salesRequest);

                            if (!string.IsNullOrEmpty(saleRequestError))
                            {
                                await NotificationService.ShowErrorMessage(saleRequestError);
                            }
                        }
                    }
                }
            }
            else
            {
                // Methods without an EftID are posted straight away, as are card methods that did
                // not take the modal path.
                await DoAddPayment();
            }
        }

        /// <summary>
        /// Hand-written render tree. Blazor uses the sequence numbers to match frames between
        /// renders, so each must stay a fixed literal and each new frame needs its own. Frames
        /// inside loops reuse one number per position, which is the expected pattern.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InfoBar>(0);
            // The title formats sPaymentTableNo with _tableNo from global data.
            builder.AddComponentParameter(1, "Title", string.Format(StringResources.sPaymentTableNo, _tableNo));
            builder.AddComponentParameter(2, "IsBackButtonVisible", true);
            builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, new Action(BackButtonPressed)));
            builder.AddComponentParameter(4, "IsSearchButtonVisible", false);
            builder.CloseComponent();

            // The heading shows RunTotal with two decimals: the full total, not the remaining
            // balance. A null RunTotal shows only the euro icon.
            builder.OpenComponent<Blazorise.Div>(6);
            builder.AddComponentParameter(7, "Flex", Blazorise.Flex.JustifyContent.Center);
            builder.AddComponentParameter(8, "Margin", Blazorise.Margin.IsAuto.OnX.Is5.FromTop);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(totalBuilder =>
            {
                totalBuilder.OpenComponent<Blazorise.Heading>(10);
                totalBuilder.AddComponentParameter(11, "Size", Blazorise.HeadingSize.Is1);
                totalBuilder.AddComponentParameter(12, "TextColor", Blazorise.TextColor.Primary);
                totalBuilder.AddComponentParameter(13, "TextWeight", Blazorise.TextWeight.Light);
                totalBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(headingBuilder =>
                {
                    headingBuilder.AddContent(15, _pDAOrderEntryViewModel.RunTotal?.ToString("0.00"));
                    headingBuilder.AddContent(16, " ");
                    headingBuilder.OpenComponent<Blazorise.Icon>(17);
                    headingBuilder.AddComponentParameter(18, "Class", "icon-size");
                    headingBuilder.AddComponentParameter(19, "Name", Blazorise.IconName.Euro);
                    headingBuilder.CloseComponent();
                }));
                totalBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Blazorise.Div>(21);
            builder.AddComponentParameter(22, "Flex", Blazorise.Flex.JustifyContent.Center);
            builder.AddComponentParameter(23, "Margin", Blazorise.Margin.IsAuto.OnX);
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(dueBuilder =>
            {
                dueBuilder.OpenComponent<Blazorise.Paragraph>(25);
                dueBuilder.AddComponentParameter(26, "Margin", Blazorise.Margin.Is1.OnY);
                dueBuilder.AddComponentParameter(27, "TextAlignment", Blazorise.TextAlignment.Center);
                dueBuilder.AddComponentParameter(28, "Style", "color:gray;");
                dueBuilder.AddAttribute(29, "ChildContent", (RenderFragment)(paragraphBuilder =>
                {
                    paragraphBuilder.AddContent(30, StringResources.sTotalDuePayment);
                }));
                dueBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Blazorise.Div>(32);
            builder.AddComponentParameter(33, "Flex", Blazorise.Flex.JustifyContent.Start);
            builder.AddComponentParameter(34, "Margin", Blazorise.Margin.Is1.FromTop);
            builder.AddAttribute(35, "ChildContent", (RenderFragment)(amountsBuilder =>
            {
                amountsBuilder.OpenComponent<Blazorise.Div>(36);
                amountsBuilder.AddComponentParameter(37, "Padding", Blazorise.Padding.Is2);
                amountsBuilder.AddComponentParameter(38, "Flex", Blazorise.Flex.Grow.Is1);
                amountsBuilder.AddAttribute(39, "ChildContent", (RenderFragment)(paymentBuilder =>
                {
                    paymentBuilder.OpenComponent<Blazorise.Field>(40);
                    paymentBuilder.AddAttribute(41, "ChildContent", (RenderFragment)(fieldBuilder =>
                    {
                        fieldBuilder.OpenComponent<Blazorise.FieldLabel>(42);
                        fieldBuilder.AddComponentParameter(43, "TextColor", Blazorise.TextColor.Success);
                        fieldBuilder.AddComponentParameter(44, "Class", "field-label--name");
                        fieldBuilder.AddAttribute(45, "ChildContent", (RenderFragment)(labelBuilder =>
                        {
                            labelBuilder.AddContent(46, StringResources.sPayment);
                        }));
                        fieldBuilder.CloseComponent();

                        // Payment picker. Min is the full RunTotal (0 when null), and changes go
                        // through OnPaymentValueChanged rather than a two-way binding.
                        fieldBuilder.OpenComponent<Blazorise.NumericPicker<decimal?>>(48);
                        fieldBuilder.AddComponentParameter(49, "Background", Blazorise.Background.Light);
                        fieldBuilder.AddComponentParameter(50, "TextColor", Blazorise.TextColor.Primary);
                        fieldBuilder.AddComponentParameter(51, "Min", (decimal?)Convert.ToDecimal(_pDAOrderEntryViewModel.RunTotal));
                        fieldBuilder.AddComponentParameter(52, "Value", _currentPayment);
                        // The picker reports the raw entered value, which OnPaymentValueChanged
                        // takes as the payment.
                        fieldBuilder.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, newValue => OnPaymentValueChanged(newValue)));
                        fieldBuilder.AddComponentParameter(54, "CurrencySymbol", "€");
                        fieldBuilder.AddComponentParameter(55, "Decimals", 2);
                        fieldBuilder.CloseComponent();
                    }));
                    paymentBuilder.CloseComponent();
                }));
                amountsBuilder.CloseComponent();

                amountsBuilder.OpenComponent<Blazorise.Div>(57);
                amountsBuilder.AddComponentParameter(58, "Padding", Blazorise.Padding.Is2);
                amountsBuilder.AddComponentParameter(59, "Flex", Blazorise.Flex.Grow.Is1);
                amountsBuilder.AddAttribute(60, "ChildContent", (RenderFragment)(changeBuilder =>
                {
                    changeBuilder.OpenComponent<Blazorise.Field>(61);
                    changeBuilder.AddAttribute(62, "ChildContent", (RenderFragment)(fieldBuilder =>
                    {
                        fieldBuilder.OpenComponent<Blazorise.FieldLabel>(63);
                        fieldBuilder.AddComponentParameter(64, "TextColor", Blazorise.TextColor.Success);
                        fieldBuilder.AddComponentParameter(65, "Class", "field-label--name");
                        fieldBuilder.AddAttribute(66, "ChildContent", (RenderFragment)(labelBuilder =>
                        {
                            labelBuilder.AddContent(67, StringResources.sChange);
                        }));
                        fieldBuilder.CloseComponent();

                        // The change picker is disabled, so it only displays _change as set by
                        // OnPaymentValueChanged.
                        fieldBuilder.OpenComponent<Blazorise.NumericPicker<decimal?>>(69);
                        fieldBuilder.AddComponentParameter(70, "Background", Blazorise.Background.Light);
                        fieldBuilder.AddComponentParameter(71, "TextColor", Blazorise.TextColor.Primary);
                        fieldBuilder.AddComponentParameter(72, "CurrencySymbol", "€");
                        fieldBuilder.AddComponentParameter(73, "Decimals", 2);
                        fieldBuilder.AddComponentParameter(74, "Disabled", true);
                        fieldBuilder.AddComponentParameter(75, "Value", _change);
                        fieldBuilder.AddComponentParameter(76, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => _change = value));
                        fieldBuilder.AddComponentParameter(77, "ValueExpression", (Expression<Func<decimal?>>)(() => _change));
                        fieldBuilder.CloseComponent();
                    }));
                    changeBuilder.CloseComponent();
                }));
                amountsBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            if (_euroValues != null && _euroValues.Length != 0)
            {
                builder.OpenComponent<Blazorise.Div>(78);
                builder.AddComponentParameter(79, "Padding", Blazorise.Padding.Is2);
                builder.AddComponentParameter(80, "Flex", Blazorise.Flex.JustifyContent.Start);
                builder.AddComponentParameter(81, "Gap", Blazorise.Gap.Is1);
                builder.AddComponentParameter(82, "Style", "display: flex; flex-wrap: wrap;");
                builder.AddAttribute(83, "ChildContent", (RenderFragment)(valuesBuilder =>
                {
                    foreach (var value in _euroValues)
                    {
                        // Only denominations strictly above the current payment get a button; with
                        // 7.50 due, 10, 20 and 50 appear. A null payment makes every comparison
                        // false, so none appear.
                        if (value > _currentPayment)
                        {
                            valuesBuilder.OpenComponent<Blazorise.Button>(84);
                            // A tap sets the payment to the denomination rather than adding to it.
                            // Tapping 20 against 12.30 due gives 7.70 change.
                            valuesBuilder.AddComponentParameter(85, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnPaymentValueChanged(value)));
                            valuesBuilder.AddComponentParameter(86, "Class", " field-label--name-price");
                            valuesBuilder.AddAttribute(87, "ChildContent", (RenderFragment)(buttonBuilder =>
                            {
                                // A decimal keeps the scale of its literal, so 5.00M shows as 5.00
                                // in the current culture's format.
                                buttonBuilder.AddContent(88, value);
                                buttonBuilder.AddMarkupContent(89, " €");
                            }));
                            valuesBuilder.CloseComponent();
                        }
                    }
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.AddMarkupContent(90, "<div>Loading euro values...</div>");
            }

            // Close-order switch: a plain checkbox bound to _closeOrder with CreateBinder.
            // SetUpdatesAttributeName lets Blazor treat checked as updated by the browser.
            builder.OpenComponent<Blazorise.Div>(91);
            builder.AddComponentParameter(92, "Class", "switch-wrapper");
            builder.AddComponentParameter(93, "TextColor", Blazorise.TextColor.Primary);
            builder.AddAttribute(94, "ChildContent", (RenderFragment)(switchBuilder =>
            {
                switchBuilder.OpenElement(95, "div");
                switchBuilder.AddAttribute(96, "class", "switch-container");
                switchBuilder.OpenElement(97, "label");
                switchBuilder.AddAttribute(98, "class", "switch");
                switchBuilder.OpenElement(99, "input");
                switchBuilder.AddAttribute(100, "type", "checkbox");
                switchBuilder.AddAttribute(101, "checked", BindConverter.FormatValue(_closeOrder));
                switchBuilder.AddAttribute(102, "onchange", EventCallback.Factory.CreateBinder(this, value => _closeOrder = value, _closeOrder));
                switchBuilder.SetUpdatesAttributeName("checked");
                switchBuilder.CloseElement();
                switchBuilder.AddMarkupContent(103, "<span class=\"slider\"></span>");
                switchBuilder.CloseElement();
                switchBuilder.OpenElement(105, "span");
                switchBuilder.AddAttribute(106, "class", "switch--text");
                switchBuilder.AddContent(107, StringResources.sCloseOrder);
                switchBuilder.CloseElement();
                switchBuilder.CloseElement();
            }));
            builder.CloseComponent();

            // Cash group. The icon appears only when there are cash methods, but the grid is
            // rendered either way.
            builder.OpenComponent<Blazorise.Div>(109);
            builder.AddComponentParameter(110, "Padding", Blazorise.Padding.Is1);
            builder.AddComponentParameter(111, "Margin", Blazorise.Margin.Is3);
            builder.AddAttribute(112, "ChildContent", (RenderFragment)(cashBuilder =>
            {
                if (_cashPaymentMethods.Count > 0)
                {
                    cashBuilder.OpenComponent<Blazorise.Icon>(113);
                    cashBuilder.AddComponentParameter(114, "Name", Blazorise.IconName.Euro);
                    cashBuilder.AddComponentParameter(115, "TextColor", Blazorise.TextColor.Success);
                    cashBuilder.AddComponentParameter(116, "IconSize", (Blazorise.IconSize?)Blazorise.IconSize.Large);
                    cashBuilder.AddComponentParameter(117, "Class", "margin-bottom");
                    cashBuilder.CloseComponent();
                }

                cashBuilder.OpenComponent<Blazorise.Grid>(118);
                cashBuilder.AddComponentParameter(119, "Class", "payment-grid--container");
                cashBuilder.AddComponentParameter(120, "Gap", Blazorise.Gap.Is1);
                cashBuilder.AddAttribute(121, "ChildContent", (RenderFragment)(gridBuilder =>
                {
                    // Each button is disabled by the IsDisabled flag that ChangeActivePayments
                    // sets.
                    foreach (var paymentMethod in _cashPaymentMethods)
                    {
                        gridBuilder.OpenComponent<Blazorise.Button>(122);
                        gridBuilder.AddComponentParameter(123, "TextColor", Blazorise.TextColor.White);
                        gridBuilder.AddComponentParameter(124, "Background", Blazorise.Background.Success);
                        gridBuilder.AddComponentParameter(125, "Disabled", paymentMethod.IsDisabled);
                        // C# gives each foreach iteration its own variable, so each lambda passes
                        // its own method.
                        gridBuilder.AddComponentParameter(126, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => PaymentMethodClicked(paymentMethod))));
                        gridBuilder.AddAttribute(127, "ChildContent", (RenderFragment)(buttonBuilder =>
                        {
                            buttonBuilder.AddContent(128, paymentMethod.Name);
                        }));
                        gridBuilder.CloseComponent();
                    }
                }));
                cashBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Card group. Clicks go through PaymentMethodClicked, which decides between the EFT
            // modal, the EIP and sale flow, or a direct payment.
            builder.OpenComponent<Blazorise.Div>(130);
            builder.AddComponentParameter(131, "Padding", Blazorise.Padding.Is1);
            builder.AddComponentParameter(132, "Margin", Blazorise.Margin.Is3);
            builder.AddAttribute(133, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                if (_cardPaymentMethods.Count > 0)
                {
                    cardBuilder.OpenComponent<Blazorise.Icon>(134);
                    cardBuilder.AddComponentParameter(135, "Name", Blazorise.IconName.CreditCard);
                    cardBuilder.AddComponentParameter(136, "TextColor", Blazorise.TextColor.Success);
                    cardBuilder.AddComponentParameter(137, "IconSize", (Blazorise.IconSize?)Blazorise.IconSize.Large);
                    cardBuilder.AddComponentParameter(138, "Class", "margin-bottom");
                    cardBuilder.CloseComponent();
                }

                cardBuilder.OpenComponent<Blazorise.Grid>(139);
                cardBuilder.AddComponentParameter(140, "Class", "payment-grid--container");
                cardBuilder.AddComponentParameter(141, "Gap", Blazorise.Gap.Is1);
                cardBuilder.AddAttribute(142, "ChildContent", (RenderFragment)(gridBuilder =>
                {
                    foreach (var paymentMethod in _cardPaymentMethods)
                    {
                        gridBuilder.OpenComponent<Blazorise.Button>(143);
                        gridBuilder.AddComponentParameter(144, "TextColor", Blazorise.TextColor.White);
                        gridBuilder.AddComponentParameter(145, "Class", "background-cyan");
                        gridBuilder.AddComponentParameter(146, "Disabled", paymentMethod.IsDisabled);
                        gridBuilder.AddComponentParameter(147, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => PaymentMethodClicked(paymentMethod))));
                        gridBuilder.AddAttribute(148, "ChildContent", (RenderFragment)(buttonBuilder =>
                        {
                            buttonBuilder.AddContent(149, paymentMethod.Name);
                        }));
                        gridBuilder.CloseComponent();
                    }
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Bank account group, laid out like the other two groups.
            builder.OpenComponent<Blazorise.Div>(151);
            builder.AddComponentParameter(152, "Padding", Blazorise.Padding.Is1);
            builder.AddComponentParameter(153, "Margin", Blazorise.Margin.Is3);
            builder.AddAttribute(154, "ChildContent", (RenderFragment)(bankBuilder =>
            {
                if (_bankAccountPaymentMethods.Count > 0)
                {
                    bankBuilder.OpenComponent<Blazorise.Icon>(155);
                    bankBuilder.AddComponentParameter(156, "Name", Blazorise.IconName.Building);
                    bankBuilder.AddComponentParameter(157, "TextColor", Blazorise.TextColor.Success);
                    bankBuilder.AddComponentParameter(158, "IconSize", (Blazorise.IconSize?)Blazorise.IconSize.Large);
                    bankBuilder.AddComponentParameter(159, "Class", "margin-bottom");
                    bankBuilder.CloseComponent();
                }

                bankBuilder.OpenComponent<Blazorise.Grid>(160);
                bankBuilder.AddComponentParameter(161, "Class", "payment-grid--container");
                bankBuilder.AddComponentParameter(162, "Gap", Blazorise.Gap.Is1);
                bankBuilder.AddAttribute(163, "ChildContent", (RenderFragment)(gridBuilder =>
                {
                    foreach (var paymentMethod in _bankAccountPaymentMethods)
                    {
                        gridBuilder.OpenComponent<Blazorise.Button>(164);
                        gridBuilder.AddComponentParameter(165, "TextColor", Blazorise.TextColor.Success);
                        gridBuilder.AddComponentParameter(166, "Disabled", paymentMethod.IsDisabled);
                        gridBuilder.AddComponentParameter(167, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => PaymentMethodClicked(paymentMethod))));
                        gridBuilder.AddAttribute(168, "ChildContent", (RenderFragment)(buttonBuilder =>
                        {
                            buttonBuilder.AddContent(169, paymentMethod.Name);
                        }));
                        gridBuilder.CloseComponent();
                    }
                }));
                bankBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // The modal gets the device list object and this page's handlers. Sale, void,
            // confirmation and cancel all come back through these callbacks.
            builder.OpenComponent<EFTPosModal>(171);
            builder.AddComponentParameter(172, "Title", StringResources.sEftPayment);
            builder.AddComponentParameter(173, "EftDevicesList", _eftDevicesList);
            builder.AddComponentParameter(174, "OnEftDeviceClick", EventCallback.Factory.Create<string>(this, new Action<string>(EftDeviceClicked)));
            builder.AddComponentParameter(175, "PerformEftOperationClick", EventCallback.Factory.Create<bool>(this, new Func<bool, Task>(PerformEftOperation)));
            builder.AddComponentParameter(176, "EftDialogConfirmationClick", EventCallback.Factory.Create(this, new Func<Task>(EftDialogConfirmationClicked)));
            builder.AddComponentParameter(177, "CancelClick", EventCallback.Factory.Create(this, new Func<Task>(ModalCancelClicked)));
            // Sets _eftPosModal once rendered. PaymentMethodClicked, PerformEftOperation and the
            // modal handlers depend on it.
            builder.AddComponentReferenceCapture(178, modal => _eftPosModal = (EFTPosModal)modal);
            builder.CloseComponent();
        }
    }
}
