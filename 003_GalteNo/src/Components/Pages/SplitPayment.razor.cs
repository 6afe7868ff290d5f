/*
 * A Blazor page that splits an order's payment into numbered steps and takes each payment in turn,
 * either directly through the server, through a card terminal or as a phone payment.
 * OnInitializedAsync reads the order and a transfer value from IGlobalDataService and builds a
 * list of SplitPaymentViewModel entries from them. The render tree shows one step and one Payment
 * panel for each entry. A clicked payment method reaches OnPaymentMethodClicked, which does one of
 * three things: it opens EFTPosModal, whose callbacks drive PerformEftOperation and
 * EftDialogConfirmationClicked; it starts a phone sale whose result arrives on the
 * OnPaymentReceived event; or it calls DoAddPayment. Each successful payment prints its documents,
 * lowers _unpaidAmount, spreads the remainder over the later entries and advances the steps, and
 * after the last entry the page leaves for the tables page. The order view model, the split list
 * and the EFT and signature fields are state that these paths read and update in turn.
 */
#region

using System.Data;
using Blazorise;
using GalteNo.Components.Modals;
using GalteNo.Models.Extensions.Eft;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Models.Extensions.Payments;
using GalteNo.Shared.Dtos.Eft;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Models.Viva;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.Services.Contracts.Eft;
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

#endregion

namespace GalteNo.Components.Pages;

/// <summary>
/// The page is reached at /splitPayment by authorized users only. It takes no route parameters and
/// gets all of its input from IGlobalDataService, so the current order and the transfer data must
/// be set before anything navigates here.
/// </summary>
[Authorize]
[Route("/splitPayment")]
public class SplitPayment : ComponentBase, IDisposable
{
    [Inject]
    protected IGlobalDataService DataTransferService { get; set; }

    [Inject]
    protected IMessageNotificationService NotificationService { get; set; }

    [Inject]
    private IPrinterService _printerService { get; set; }

    [Inject]
    private ILoginSettingsService _loginSettingsService { get; set; }

    /// <summary>
    /// The IPylonWebService instances differ only in the type of Data they return. Each server
    /// request below goes through the instance whose type argument matches what its operation sends
    /// back.
    /// </summary>
    [Inject]
    private IPylonWebService<string> _pylonStringWebService { get; set; }

    [Inject]
    private IPylonWebService<
        Tuple<PDAOrderEntryDto, string, List<PrepCentersResultDto>>
    > _pylonTransformWebService { get; set; }

    [Inject]
    private IPylonWebService<bool> _pylonBoolWebService { get; set; }

    [Inject]
    private IPylonWebService<EIPPaymentResponse> _pylonClassWebService { get; set; }

    [Inject]
    private IPylonWebService<Tuple<List<PrintServerWebResultDto>, List<PrepCentersResultDto>>> _pylonWebService { get; set; }

    [Inject]
    private IPylonWebService<PDAOrderEntryDto> _pylonOrderWebService { get; set; }

    [Inject]
    private IServiceProvider _serviceProvider { get; set; }

    [Inject]
    private IVivaNotificationHandler _vivaNotificationHandler { get; set; }

    [Inject]
    protected IEftService EftService { get; set; }

    [Inject]
    private IPylonWebService<
        Tuple<
            string,
            Dictionary<string, object>,
            PDAOrderEntryDto,
            string,
            List<PrepCentersResultDto>
        >
    > _pylonEftWebService { get; set; }

    [Inject]
    protected ICustomNavigationManager Navigation { get; set; }

    /// <summary>
    /// The number of equal splits asked for; it is set only when the transfer data is an int.
    /// </summary>
    private int _splitNo = 0;
    /// <summary>
    /// The name of the active step. Steps and StepPanel names are PaymentNo rendered as a string,
    /// so this holds such a value, for example "2" for the second payment.
    /// </summary>
    private string _selectedStep;
    /// <summary>
    /// Holds one entry per payment step, in PaymentNo order starting at 1.
    /// CalculateAmountToPayPerPayment indexes the list by PaymentNo, so each entry's position must
    /// stay PaymentNo minus one.
    /// </summary>
    private List<SplitPaymentViewModel> _splitPaymentViewModelList = [];
    private string _tableNo;
    private List<PaymentMethodViewModel> _paymentMethodViewModelList;

    private EFTPosModal _eftPosModal;
    private List<EftPosDeviceViewModel> _eftDevicesList = [];
    private string _eftTerminalID { get; set; }
    /// <summary>
    /// Holds the id returned by SaveSuccessfulEftPosTrans for the last card transaction. It is sent
    /// by the next EFT operation and by AddPDAPayment, and DoAddPayment empties it after every
    /// attempt.
    /// </summary>
    private string _eftPosTransId = string.Empty;
    private string _sourceTransId = string.Empty;
    /// <summary>
    /// These hold the signature, timestamp and device id from the RequestPaymentFromEIP reply. They
    /// are kept between starting a phone sale and receiving its result, because the event handler
    /// and AddVivaPayment send them back to the server.
    /// </summary>
    private string _aadeEIPSignature = string.Empty;
    private string _aadeTimeStamp = string.Empty;
    private string _deviceId = string.Empty;

    private IVivaPayment _vivaPayment;
    private PaymentMethodViewModel _selectedPaymentMethod;
    private InitialDataDto _initialDataDto;
    private Steps _stepsRef;
    private PDAOrderEntryViewModel _pDAOrderEntryViewModel { get; set; }
    /// <summary>
    /// The amount still owed. It stays null until OnInitializedAsync copies RunTotal, and nullable
    /// arithmetic keeps it null if RunTotal is null.
    /// </summary>
    private decimal? _unpaidAmount = null;
    /// <summary>
    /// The gate for StepNavigationAllowed. Only MoveToNextStepOrFinish sets it, and only for the
    /// length of one programmatic step change, so taps on the step headers do not switch steps.
    /// </summary>
    private bool _allowNavigation = false;
    private string _stationName;
    /// <summary>
    /// The session key returned in the EFT data. It is passed back with the next EFT request and
    /// with its save, and it is emptied after a void.
    /// </summary>
    private string _ecrSessionKey;

    /// <summary>
    /// Builds the split list from the kind of transfer data, then loads the section's payment
    /// methods, may refresh the order from the server and, on Android, hooks the phone payment
    /// event. _unpaidAmount must be set from RunTotal before any branch subtracts from it.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _pDAOrderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();

        object transferData = DataTransferService.GetTransferData();

        _unpaidAmount = _pDAOrderEntryViewModel.RunTotal;

        // Only the station name is used from these settings; when Data is null, _stationName stays
        // null.
        ResponseResult<LoginSettingsDto> loginSettingsResult = await _loginSettingsService.GetLoginSettingsAsync();

        _stationName = loginSettingsResult.Data?.StationName;

        // An int starts a fresh even split. Example: RunTotal 100 with 3 splits gives 33.333...,
        // which is rounded to 33.33 for every entry, the last included, and step "1" is selected.
        if (transferData is int intVal)
        {
            _splitNo = Convert.ToInt32(transferData);

            _splitPaymentViewModelList.Clear();
            decimal? amountPerPayment = _unpaidAmount / (decimal)_splitNo;
            CreatePayments(_splitNo, Math.Round(Convert.ToDecimal(amountPerPayment), 2));
            _selectedStep = "1";
        }
        else if (transferData is decimal decimalVal)
        {
            // A decimal is an amount chosen for the current payment. The list stored by
            // SelectLines is read back, and the amount owed is reduced by what its entries have
            // already paid.
            _splitPaymentViewModelList = DataTransferService.GetSplitPaymentList();

            decimal? paidAmount = _splitPaymentViewModelList.Sum(x => x.AmountPaid);

            _unpaidAmount -= paidAmount;

            // First throws InvalidOperationException if no entry is flagged as current;
            // SelectLines sets that flag through SetSelectedPayment before it stores the list.
            SplitPaymentViewModel currentStepSplitPayment = _splitPaymentViewModelList.First(x => x.IsCurrentPayment);
            _selectedStep = currentStepSplitPayment.PaymentNo.ToString();

            int currentStep = Convert.ToInt32(_selectedStep);
            decimal? amount = Convert.ToDecimal(transferData);

            // The chosen amount is capped at what is still owed. Example: RunTotal 100 with 60
            // paid leaves 40, so a transfer of 50 sets AmountToPay to 40, while a transfer of 25
            // keeps 25. A null on either side makes the comparison false, so the cap is applied.
            if (amount < _unpaidAmount)
            {
                currentStepSplitPayment.AmountToPay = Convert.ToDecimal(transferData);
            }
            else
            {
                currentStepSplitPayment.AmountToPay = _unpaidAmount;
            }
        }
        else if (transferData is DataTable dataTable)
        {
            //By Category or Items
            int paymentIndex = 1;
            // A DataTable holds payments already made, one row per payment, with the amount in the
            // HEPAYAMOUNT column. Each row becomes a completed entry, and a DBNull amount makes
            // Convert.ToDecimal throw.
            decimal paidAmount = 0;

            foreach (DataRow dataRow in dataTable.Rows)
            {
                //Extract total amount
                paidAmount += Convert.ToDecimal(dataRow["HEPAYAMOUNT"]);

                _splitPaymentViewModelList.Add(
                    new SplitPaymentViewModel
                    {
                        PaymentNo = paymentIndex,
                        AmountPaid = Convert.ToDecimal(dataRow["HEPAYAMOUNT"]),
                        CloseOrder = false,
                        IsPaymentSuccess = true
                    }
                );
                paymentIndex++;
            }

            // Example: RunTotal 50 with rows of 20 and 10 creates entries 1 and 2 as paid, then
            // entry 3 with AmountToPay 20. Entry 3 becomes the selected step because paymentIndex
            // has already moved past the last row.
            decimal? newAmountLeft = _pDAOrderEntryViewModel.RunTotal - paidAmount;

            newAmountLeft = Math.Round(Convert.ToDecimal(newAmountLeft), 2);

            _unpaidAmount = newAmountLeft;

            _selectedStep = paymentIndex.ToString();

            _splitPaymentViewModelList.Add(
                new SplitPaymentViewModel
                {
                    PaymentNo = paymentIndex,
                    AmountToPay = newAmountLeft,
                    IsLastPayment = true,
                    CloseOrder = true
                }
            );
        }
        else
        {
            // Any other transfer value, including the string checked below, restores the stored
            // list as it was and reduces the amount owed by what its entries have paid.
            _splitPaymentViewModelList = DataTransferService.GetSplitPaymentList();

            SplitPaymentViewModel currentStepSplitPayment = _splitPaymentViewModelList.First(x => x.IsCurrentPayment);
            _selectedStep = currentStepSplitPayment.PaymentNo.ToString();

            decimal? unpaidAmount = _splitPaymentViewModelList.Sum(x => x.AmountPaid);
            _unpaidAmount -= unpaidAmount;
        }

        GlobalData globalData = DataTransferService.GetGlobalData();

        _tableNo = globalData.TableNo;
        _initialDataDto = globalData.InitialDataDto;

        // Without the section there are no payment methods, so the page stops with an error.
        // Returning here also skips the server refresh and the Android event hookup below.
        var foundSection = _initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(globalData.SectionId));
        if (foundSection is null)
        {
            await NotificationService.ShowErrorMessage(StringResources.sFailedToGetSEctionSEtup);
            return;
        }

        // The null-conditional leaves the method list null when the section has no payment
        // methods.
        _paymentMethodViewModelList = foundSection.PaymentMethods?.ToPaymentMethodViewModelList();

        bool isFromReturn = false;

        if (transferData is string transferString && transferString == "IsFromSplitPayment")
        {
            isFromReturn = true;
        }

        // The order is fetched or created on the server and restored only on a fresh entry into
        // the page. A decimal transfer or a return from the split flow keeps the order already
        // held, and a failed request also leaves the local order unchanged.
        if (transferData is not decimal && !isFromReturn)
        {
            ServerRequestDto serverRequestDto = new()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetOrCreateRetEntryAndRestore",
                Args = [_pDAOrderEntryViewModel.ToPDAOrderEntrySingleDto(), _initialDataDto, globalData.SectionId, globalData.CashierId]
            };

            ResponseResult<PDAOrderEntryDto> result = await _pylonOrderWebService.ServerRequest(
                serverRequestDto
            );

            if (result.Success)
            {
                _pDAOrderEntryViewModel = result.Data.ToPDAOrderEntrySingleViewModel();
                DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
            }
        }

        // The phone payment service and its result event are used only on Android. Dispose removes
        // the handler under the same platform check, so the two checks must change together.
        if (Microsoft.Maui.Devices.DeviceInfo.Platform == DevicePlatform.Android)
        {
            _vivaPayment = _serviceProvider.GetRequiredService<IVivaPayment>();
            _vivaNotificationHandler.OnPaymentReceived += _vivaNotificationHandler_OnPaymentReceived;
        }
    }

    private async Task ModalCancelClicked()
    {
        await _eftPosModal.HideModal();
    }

    private void EftDeviceClicked(string eftTerminalID)
    {
        _eftTerminalID = eftTerminalID;
    }

    /// <summary>
    /// Runs after a card sale has gone through in the modal. It closes the modal, records the
    /// payment through DoAddPayment with the transaction id saved by PerformEftOperation, and then
    /// clears the modal's data.
    /// </summary>
    private async Task EftDialogConfirmationClicked()
    {
        await _eftPosModal.HideModal();

        var splitPaymentMethod = _selectedPaymentMethod.SplitPaymentViewModel;
        GlobalData globalData = DataTransferService.GetGlobalData();

        await _loginSettingsService.GetLoginSettingsAsync();

        await DoAddPayment(_selectedPaymentMethod, globalData, splitPaymentMethod);

        _eftPosModal.ClearEftData();
    }

    /// <summary>
    /// Records one payment on the server with AddPDAPayment. Args is positional: order, setup data,
    /// method id, section, cashier, station, last-payment flag, close-order flag, amount, EFT
    /// transaction id and a final true.
    /// </summary>
    private async Task DoAddPayment(
        PaymentMethodViewModel selectedPaymentMethod,
        GlobalData globalData,
        SplitPaymentViewModel splitPaymentMethod
    )
    {
        // Read from the order before the request: a negative run total marks the payment as a
        // return and selects the return print forms.
        bool isReturn = _pDAOrderEntryViewModel.RunTotal < 0;

        ServerRequestDto serverRequestDto = new()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "AddPDAPayment",
            Args = [_pDAOrderEntryViewModel, _initialDataDto, selectedPaymentMethod.Id, globalData.SectionId, globalData.CashierId, _stationName, splitPaymentMethod.IsLastPayment, splitPaymentMethod.CloseOrder, splitPaymentMethod.AmountPaid, _eftPosTransId, true]
        };

        ResponseResult<Tuple<List<PrintServerWebResultDto>, List<PrepCentersResultDto>>> result = await _pylonWebService.ServerRequest(
            serverRequestDto
        );

        if (result.Success)
        {
            // After a successful payment the lines are no longer new, so their flag is cleared
            // before the order is saved back to the shared service.
            foreach (var line in _pDAOrderEntryViewModel.OrderLines)
            {
                line.IsNewLine = false;
            }

            DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);

            var data = result.Data;
            if (data is not null && data.Item1 is not null && data.Item2 is not null)
            {
                // Chooses the print form: Receipt by default, SelfCons for a self-consumption
                // method, ReturnReceipt for a return, and ReturnSelfCons when both apply. Printing
                // happens only when the result holds both the document list and the prep center
                // list.
                PrintEnumModel print = PrintEnumModel.Receipt;
                if (_selectedPaymentMethod.IsSelfConsumption)
                {
                    print = PrintEnumModel.SelfCons;
                }
                if (isReturn)
                {
                    print = PrintEnumModel.ReturnReceipt;
                    if (_selectedPaymentMethod.IsSelfConsumption)
                    {
                        print = PrintEnumModel.ReturnSelfCons;
                    }
                }

                await _printerService.PrintDocument(data.Item1, print);
                await _printerService.PrintPaso(data.Item2);
            }

            // Marks the step as paid and lowers the amount owed before the remainder is re-spread,
            // so CalculateAmountToPayPerPayment sees the new value. Example: 100 owed with 30 paid
            // leaves 70 to spread.
            splitPaymentMethod.IsPaymentSuccess = true;
            _unpaidAmount -= splitPaymentMethod.AmountPaid;

            CalculateAmountToPayPerPayment(splitPaymentMethod);
            await MoveToNextStepOrFinish(splitPaymentMethod);
        }
        else
        {
            // On failure the entered amount is dropped and the order is reloaded from the server.
            splitPaymentMethod.AmountPaid = 0;
            await ReloadCurrentEntry();
        }

        // Emptied whether or not the payment succeeded.
        _eftPosTransId = string.Empty;
    }

    /// <summary>
    /// Fills the list with paymentCount entries of the same rounded amount. Entry 1 is flagged as
    /// current, and the last entry is flagged as last and closes the order. With a count of 1, the
    /// single entry takes the last-payment branch and is not flagged as current. Math.Round uses
    /// banker's rounding, so 10.005 becomes 10.00.
    /// </summary>
    private void CreatePayments(int paymentCount, decimal? amountPerPayment)
    {
        amountPerPayment = Math.Round(Convert.ToDecimal(amountPerPayment), 2);

        for (int i = 1; i <= paymentCount; i++)
        {
            if (i == paymentCount)
            {
                _splitPaymentViewModelList.Add(new SplitPaymentViewModel
                {
                    PaymentNo = i,
                    AmountToPay = amountPerPayment,
                    IsLastPayment = true,
                    CloseOrder = true
                });
            }
            else if (i == 1)
            {
                _splitPaymentViewModelList.Add(new SplitPaymentViewModel
                {
                    PaymentNo = i,
                    AmountToPay = amountPerPayment,
                    CloseOrder = false,
                    IsCurrentPayment = true
                });
            }
            else
            {
                _splitPaymentViewModelList.Add(new SplitPaymentViewModel
                {
                    PaymentNo = i,
                    AmountToPay = amountPerPayment,
                    CloseOrder = false,
                });
            }
        }
    }

    /// <summary>
    /// Steps calls this before every step change. A move from index 0 to index 0 happens on the
    /// first load and is always allowed; every other move depends on _allowNavigation.
    /// </summary>
    private bool StepNavigationAllowed(StepNavigationContext context)
    {
        //Means it's initialization load
        if (context.CurrentStepIndex == 0 && context.NextStepIndex == 0)
        {
            return true;
        }

        return _allowNavigation;
    }

    /// <summary>
    /// Spreads _unpaidAmount evenly over the entries after the one just paid, rounding each share
    /// to two decimals. The last entry instead gets RunTotal minus the rounded sum of every
    /// AmountPaid. Nothing changes when the paid entry is the last one.
    /// </summary>
    private void CalculateAmountToPayPerPayment(SplitPaymentViewModel splitPaymentThatGotPaid)
    {
        int fullListCount = _splitPaymentViewModelList.Count;

        int howManySplitsToGo = fullListCount - splitPaymentThatGotPaid.PaymentNo;

        if (howManySplitsToGo == 0)
        {
            return;
        }

        decimal? amountPerPayment = _unpaidAmount / (decimal)howManySplitsToGo;

        // Starting at index PaymentNo skips the paid entry, because PaymentNo is one-based.
        // Example: four entries, RunTotal 100, entry 1 paid 25 and no other AmountPaid recorded.
        // That leaves 75 over 3 entries, so entries 2 and 3 get 25 each and entry 4 gets 100 - 25
        // = 75.
        for (int i = splitPaymentThatGotPaid.PaymentNo; i < _splitPaymentViewModelList.Count; i++)
        {
            if (_splitPaymentViewModelList[i].IsLastPayment)
            {
                _splitPaymentViewModelList[i].AmountToPay = _pDAOrderEntryViewModel.RunTotal - Math.Round(Convert.ToDecimal(_splitPaymentViewModelList.Sum(x => x.AmountPaid)), 2);
                continue;
            }
            _splitPaymentViewModelList[i].AmountToPay = Math.Round(Convert.ToDecimal(amountPerPayment), 2);
        }
    }

    /// <summary>
    /// Restores the order by id with RestoreOrderPDANew and stores it in the shared service; the
    /// page's own _pDAOrderEntryViewModel field is not replaced. First throws if the current
    /// section is missing from the setup list.
    /// </summary>
    private async Task ReloadCurrentEntry()
    {
        GlobalData globalData = DataTransferService.GetGlobalData();
        InitialDataDto initialDataDto = globalData.InitialDataDto;

        SectionsSetupDto section =
            initialDataDto.SectionsSetupList.First(x => x.SectionId.Equals(globalData.SectionId));

        ServerRequestDto serverRequestDto = new()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "RestoreOrderPDANew",
            Args = [_pDAOrderEntryViewModel.ID, section, initialDataDto]
        };

        PDAOrderEntryDto pDAOrderEntryDto = (await _pylonOrderWebService.ServerRequest(
            serverRequestDto
        )).Data;

        var pDAOrderViewModel = pDAOrderEntryDto.ToPDAOrderEntrySingleViewModel();
        DataTransferService.SetCurrentOrderEntryViewModel(pDAOrderViewModel);

        StateHasChanged();
    }

    /// <summary>
    /// Reloads the order before leaving, so the order page gets the server's copy.
    /// </summary>
    private async Task BackButtonPressed()
    {
        await ReloadCurrentEntry();
        await Navigation.NavigateTo("/tableOrder");
    }

    /// <summary>
    /// Appends an entry that becomes the new last payment and takes over closing the order from the
    /// previous last entry. Its AmountToPay is RunTotal divided by the entry count before the
    /// append, without rounding, and earlier entries keep their amounts. Example: RunTotal 90 with
    /// 2 entries gives the new third entry 45.
    /// </summary>
    private void AddPayment()
    {
        SplitPaymentViewModel lastPayment = _splitPaymentViewModelList.Last();
        lastPayment.IsLastPayment = false;
        lastPayment.CloseOrder = false;
        decimal? amountPerPayment = _pDAOrderEntryViewModel.RunTotal / (decimal)_splitPaymentViewModelList.Count;

        _splitPaymentViewModelList.Add(new SplitPaymentViewModel
        {
            PaymentNo = lastPayment.PaymentNo + 1,
            AmountToPay = amountPerPayment,
            IsLastPayment = true,
            CloseOrder = true
        });
    }

    /// <summary>
    /// Marks the selected step's entry as current and stores the list before leaving, because this
    /// page reads the list back from the service when it opens again. First throws if no entry has
    /// that PaymentNo.
    /// </summary>
    private async Task SelectLines()
    {
        int currentStep = Convert.ToInt32(_selectedStep);

        SplitPaymentViewModel currentPayment = _splitPaymentViewModelList.First(x => x.PaymentNo.Equals(currentStep));

        SetSelectedPayment(currentPayment);

        DataTransferService.SetSplitPaymentList(_splitPaymentViewModelList);

        await Navigation.NavigateTo("/selectLinesForPayment");
    }

    /// <summary>
    /// Clears IsCurrentPayment on every entry, then sets it on the entries equal to currentPayment.
    /// </summary>
    private void SetSelectedPayment(SplitPaymentViewModel currentPayment)
    {
        foreach (SplitPaymentViewModel splitPayment in _splitPaymentViewModelList)
        {
            splitPayment.IsCurrentPayment = false;
            if (currentPayment.Equals(splitPayment))
            {
                splitPayment.IsCurrentPayment = true;
            }
        }
    }

    #region Viva Payes

    /// <summary>
    /// Removes the handler added in OnInitializedAsync under the same Android check, so this page's
    /// handler does not stay attached to the handler service's event.
    /// </summary>
    void IDisposable.Dispose()
    {
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            _vivaNotificationHandler.OnPaymentReceived -= _vivaNotificationHandler_OnPaymentReceived;
        }
    }

    /// <summary>
    /// This is async void because it is an event handler, so exceptions here are caught and shown:
    /// the caller would not see them. On failure, the document made for the phone payment is cancelled on the server using
    /// the signature stored when it was requested.
    /// </summary>
    private async void _vivaNotificationHandler_OnPaymentReceived(ResponsePayment message)
    {
        try
        {
            if (!message.Success)
            {
                await NotificationService.ShowErrorMessage(message.Message);

                var serverRequestModel = new ServerRequestDto
                {
                    Domain = "Hercules",
                    Logic = "PDAServer",
                    Operation = "CancelPaymentFromEIP",
                    Args = [message.DocEntryId, _aadeEIPSignature]
                };

                await _pylonBoolWebService.ServerRequest(
                    serverRequestModel
                );

                return;
            }
            // A successful result is recorded against the step of _selectedPaymentMethod, which
            // must still be the method that was clicked when the sale started.
            await AddVivaPayment(message);
        }
        catch (Exception ex)
        {
            await NotificationService.ShowErrorMessage(ex.Message);
        }
    }

    /// <summary>
    /// Records a completed phone payment with AddPDAPaymentNoTransform. It sends the document and
    /// transaction ids from the message, plus the signature, timestamp and device id stored when
    /// the sale was requested. Printing always uses the Receipt form; the success path otherwise
    /// matches DoAddPayment.
    /// </summary>
    private async Task AddVivaPayment(ResponsePayment message)
    {
        GlobalData globalData = DataTransferService.GetGlobalData();

        // The result is discarded, but First throws InvalidOperationException when the section is
        // missing, which stops the method before any server call.
        _initialDataDto.SectionsSetupList.First(x => x.SectionId.Equals(globalData.SectionId));

        var splitPaymentMethod = _selectedPaymentMethod.SplitPaymentViewModel;

        ServerRequestDto serverRequestDto = new()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "AddPDAPaymentNoTransform",
            Args = [_pDAOrderEntryViewModel, _initialDataDto, _selectedPaymentMethod.Id, globalData.SectionId, globalData.CashierId, message.DocEntryId, _aadeEIPSignature, message.AadeTransactionId, _aadeTimeStamp, _deviceId, splitPaymentMethod.AmountPaid, splitPaymentMethod.CloseOrder]
        };

        ResponseResult<Tuple<List<PrintServerWebResultDto>, List<PrepCentersResultDto>>> result = await _pylonWebService.ServerRequest(
            serverRequestDto
        );

        if (result.Success)
        {
            var data = result.Data;
            if (data is not null)
            {
                await _printerService.PrintDocument(data.Item1, PrintEnumModel.Receipt);
                await _printerService.PrintPaso(data.Item2);
            }

            splitPaymentMethod.IsPaymentSuccess = true;
            _unpaidAmount -= splitPaymentMethod.AmountPaid;

            CalculateAmountToPayPerPayment(splitPaymentMethod);
            await MoveToNextStepOrFinish(splitPaymentMethod);
        }
        else
        {
            await ReloadCurrentEntry();
        }
    }

    /// <summary>
    /// Starts payment for the step that owns the clicked method, trying three paths in order. A
    /// card method in a section with EFT channels opens the terminal modal; a method with an EftID
    /// starts a phone sale on Android; anything else is recorded at once through DoAddPayment. The
    /// first two paths finish later through their own callbacks.
    /// </summary>
    private async Task OnPaymentMethodClicked(PaymentMethodViewModel selectedPaymentMethod)
    {
        // Amounts go to the phone sale in hundredths, so 12.34 becomes 1234. Convert.ToInt32
        // rounds a decimal to the nearest even integer, so 12.345 becomes 1234.
        int conversionFactor = 100;

        _selectedPaymentMethod = selectedPaymentMethod;

        var splitPaymentMethod = selectedPaymentMethod.SplitPaymentViewModel;

        GlobalData globalData = DataTransferService.GetGlobalData();

        var foundSection = _initialDataDto.SectionsSetupList.First(x => x.SectionId.Equals(globalData.SectionId));

        // The terminal path applies only when IsCompany1155 is set, the receipt series is EIP or
        // fiscal signature, the method is a card and the section lists EFT channels. Otherwise the
        // code falls through to the checks below.
        if (_initialDataDto.IsCompany1155)
        {
            if (foundSection.IsReceiptSeriesEIP || foundSection.IsReceiptSeriesFiscalSignature)
            {
                if (_selectedPaymentMethod.Type == PaymentMethodType.Card && !string.IsNullOrEmpty(foundSection.EftChannels))
                {
                    List<EftPosDeviceViewModel> connectedDevices = (await EftService.GetAvailableDevices()).ToEftPosDeviceViewModelList();

                    // EftChannels is a semicolon-separated list of channel numbers, so "1;3" gives
                    // [1, 3]; an empty or non-numeric part makes Convert.ToInt16 throw. Only
                    // connected devices on one of those channels are offered.
                    var channelList = foundSection.EftChannels.Split(';').Select(x => Convert.ToInt16(x)).ToList();

                    _eftDevicesList.Clear();
                    foreach (var device in connectedDevices)
                    {
                        if (channelList.Contains(Convert.ToInt16(device.Channel)))
                        {
                            _eftDevicesList.Add(device);
                        }
                    }

                    if (_eftDevicesList.Count > 0)
                    {
                        // More matching devices than MaxEFTPosNumber is treated as a failure; the
                        // list is not trimmed to the limit.
                        if (_eftDevicesList.Count > _initialDataDto.MaxEFTPosNumber)
                        {
                            await NotificationService.ShowErrorMessage(StringResources.sCouldNotRetreiveEft);
                            return;
                        }

                        // The payment continues in the modal: a device click sets _eftTerminalID,
                        // PerformEftOperation runs the sale, and the confirmation calls
                        // DoAddPayment.
                        await _eftPosModal.ShowModal();

                        return;
                    }

                    await NotificationService.ShowErrorMessage(StringResources.sCouldNotFindEftDevices);
                    return;
                }
            }
        }

        // A method with an EftID is paid by phone, which needs Android; on other platforms the
        // amount is dropped and the payment stops.
        if (!string.IsNullOrEmpty(selectedPaymentMethod.EftID))
        {
            if (DeviceInfo.Platform != DevicePlatform.Android)
            {
                await NotificationService.ShowErrorMessage(StringResources.sOperationNotSupported ?? string.Empty);
                splitPaymentMethod.AmountPaid = 0;
                return;
            }

            // TransformReceiptWithoutPrint turns the order into a document on the server. The
            // reply's Item1 is the updated order, Item2 is the new document id used in the payment
            // request, and Item3 is prep center data, printed when present.
            ServerRequestDto serverRequestDto = new()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "TransformReceiptWithoutPrint",
                Args = [_pDAOrderEntryViewModel, globalData.SectionId, globalData.CashierId, _initialDataDto, foundSection, true]
            };

            ResponseResult<Tuple<PDAOrderEntryDto, string, List<PrepCentersResultDto>>> result = await _pylonTransformWebService.ServerRequest(
                serverRequestDto
            );

            string transformedRetDocEntryID = string.Empty;

            if (result.Success)
            {
                transformedRetDocEntryID = result.Data.Item2;

                _pDAOrderEntryViewModel = result.Data.Item1?.ToPDAOrderEntrySingleViewModel();
                DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);

                foreach (var line in _pDAOrderEntryViewModel.OrderLines)
                {
                    line.IsNewLine = false;
                }

                DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);

                var prepData = result.Data.Item3;
                if (prepData is not null)
                {
                    await _printerService.PrintPaso(prepData);
                }

                // RequestPaymentFromEIP returns the values and signature that the phone sale must
                // carry; they are copied into RequestPayment unchanged.
                serverRequestDto = new()
                {
                    Domain = "Hercules",
                    Logic = "PDAServer",
                    Operation = "RequestPaymentFromEIP",
                    Args = [transformedRetDocEntryID, selectedPaymentMethod.EftID, splitPaymentMethod.AmountPaid]
                };

                ResponseResult<EIPPaymentResponse> eipResponse = await _pylonClassWebService.ServerRequest(
                    serverRequestDto
                );

                if (eipResponse.Success)
                {
                    int amountInt = Convert.ToInt32(splitPaymentMethod.AmountPaid * conversionFactor);

                    var outData = eipResponse.Data;

                    RequestPayment requestPayment = new()
                    {
                        Uuid = transformedRetDocEntryID,
                        Amount = amountInt,
                        TipAmount = 0,
                    };

                    // The signature data joins the reply's fields with semicolons in a fixed
                    // order, with one empty field after Uuid. It uses amountInt, the same value
                    // that is sent as Amount.
                    string aadeProviderSignatureData = $"{outData.Uuid};;{outData.TimeStamp};{amountInt};{outData.NetValue};{outData.VatAmount};{outData.TotalValue};{outData.TerminalId}";


                    requestPayment.AadeProviderSignatureData = aadeProviderSignatureData;
                    requestPayment.AadeProviderSignature = outData.Signature;

                    // These are stored in fields because the result arrives later on the event
                    // handler, which cannot see these locals.
                    _aadeEIPSignature = outData.Signature;
                    _aadeTimeStamp = outData.TimeStamp;
                    _deviceId = outData.DeviceId;

                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        // SaleRequest returns an error text, which is empty when the sale was
                        // started. The outcome arrives later on OnPaymentReceived, so nothing is
                        // recorded here.
                        string errorResult = _vivaPayment.SaleRequest(requestPayment);
                        if (!string.IsNullOrEmpty(errorResult))
                        {
                            await NotificationService.ShowErrorMessage(errorResult);
                        }
                    }
                    return;
                }
                else
                {
                    // A failed payment request, like a failed transform below, drops the amount
                    // and reloads the order.
                    splitPaymentMethod.AmountPaid = 0;
                    await ReloadCurrentEntry();
                    return;
                }
            }
            else
            {
                splitPaymentMethod.AmountPaid = 0;
                await ReloadCurrentEntry();
                return;
            }
        }

        await DoAddPayment(_selectedPaymentMethod, globalData, splitPaymentMethod);
    }

    /// <summary>
    /// Runs a sale (isVoid false) or a void (isVoid true) on the chosen terminal. The server
    /// prepares the terminal data, EftService sends it, the server saves the successful result, and
    /// the modal moves on. Nothing happens until a device has been picked.
    /// </summary>
    private async Task PerformEftOperation(bool isVoid)
    {
        if (string.IsNullOrEmpty(_eftTerminalID))
        {
            return;
        }

        await _eftPosModal.SetPaymentTextVisiblle(false);

        var selectedEftDevice = _eftDevicesList.First(x => x.TerminalID.Equals(_eftTerminalID));

        var globalData = DataTransferService.GetGlobalData();

        var tipAmount = _eftPosModal.GetTipAmount();

        // _eftPosTransId is empty for a first sale and holds the saved transaction for a void.
        // _ecrSessionKey carries the key from the previous operation.
        ServerRequestDto serverRequestDto = new()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "GetDataToSendOnEftPosDevice",
            Args = [selectedEftDevice, _pDAOrderEntryViewModel, _initialDataDto, globalData.SectionId, globalData.CashierId, isVoid, _eftPosTransId, _selectedPaymentMethod.SplitPaymentViewModel.AmountPaid, tipAmount, _ecrSessionKey]
        };

        // The reply tuple holds, in order: an error text, the fields for the terminal, the updated
        // order, the source transaction id and prep center data. A non-empty error text stops the
        // operation once it has been shown.
        ResponseResult<Tuple<
            string,
            Dictionary<string, object>,
            PDAOrderEntryDto,
            string,
            List<PrepCentersResultDto>
        >> responseResult = await _pylonEftWebService.ServerRequest(
            serverRequestDto
        );

        if (!responseResult.Success)
        {
            await ReloadCurrentEntry();
            return;
        }

        var data = responseResult.Data;

        if (!string.IsNullOrEmpty(data.Item1))
        {
            await NotificationService.ShowErrorMessage(data.Item1);

            return;
        }
        _pDAOrderEntryViewModel = responseResult.Data.Item3.ToPDAOrderEntrySingleViewModel();
        DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);

        var prepData = responseResult.Data.Item5;
        if (prepData is not null)
        {
            await _printerService.PrintPaso(prepData);
        }

        // The dictionary indexer throws KeyNotFoundException for a missing key, so the reply must
        // hold all six keys read below.
        var eftResult = data.Item2;

        decimal totalAmount = Convert.ToDecimal(eftResult["TotalAmount"]);
        string rtdeId = Convert.ToString(eftResult["DentID"]);
        string signature = Convert.ToString(eftResult["Signature"]);
        short transType = Convert.ToInt16(eftResult["EftTransType"]);
        short channelNo = Convert.ToInt16(eftResult["EFTPosChannel"]);
        _ecrSessionKey = Convert.ToString(eftResult["SessionKey"]);
        _sourceTransId = data.Item4;

        // A null answer from the terminal skips the save and leaves the modal where it is.
        var res = await EftService.SendTransactionToEftPos(eftResult);

        if (res is not null)
        {
            serverRequestDto = new()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "SaveSuccessfulEftPosTrans",
                Args = [selectedEftDevice, _eftPosTransId, res, totalAmount, rtdeId, signature, transType, channelNo, _sourceTransId, tipAmount, _ecrSessionKey]
            };

            ResponseResult<string> result = await _pylonStringWebService.ServerRequest(
                serverRequestDto
            );

            if (!result.Success)
            {
                await ReloadCurrentEntry();
                return;
            }

            if (result.Success)
            {
                // The saved transaction id is kept for DoAddPayment and for a later void. After a
                // sale the payment text is shown so the user can confirm; after a void the modal
                // is closed and cleared.
                _eftPosTransId = Convert.ToString(result.Data);

                await _eftPosModal.NextStep();
                if (!isVoid)
                {
                    await _eftPosModal.SetPaymentTextVisiblle(true);
                }
                else
                {
                    await _eftPosModal.SetPaymentTextVisiblle(false);
                    await _eftPosModal.HideModal();
                    _eftPosModal.ClearEftData();
                }
            }
        }

        // After a void the session key is emptied whether or not the terminal answered, so the
        // next request sends an empty key.
        if (isVoid)
        {
            _ecrSessionKey = string.Empty;
        }
    }

    /// <summary>
    /// After the last payment the page leaves for the tables page. Otherwise the flag is raised
    /// only around NextStep, so StepNavigationAllowed lets this one move through.
    /// </summary>
    private async Task MoveToNextStepOrFinish(SplitPaymentViewModel splitPaymentMethod)
    {
        if (splitPaymentMethod.IsLastPayment)
        {
            await Navigation.NavigateTo("/sectionTables");
        }
        else
        {
            _allowNavigation = true;

            SetSelectedPayment(splitPaymentMethod);
            // _stepsRef is captured during rendering, so this call relies on Steps having rendered
            // at least once.
            await _stepsRef.NextStep();
            _allowNavigation = false;
        }
    }

    #endregion

    /// <summary>
    /// Builds the page in code: an info bar with a back button, a Steps component with one step and
    /// one panel per split entry, the add-payment and select-lines buttons, and the EFT modal. The
    /// integer sequence numbers identify each call site for Blazor's diffing and must stay fixed
    /// literals, unique per site.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InfoBar>(0);
        builder.AddComponentParameter(1, "Title", string.Format(StringResources.sPaymentTableNo, _tableNo));
        builder.AddComponentParameter(2, "IsBackButtonVisible", true);
        builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
        builder.AddComponentParameter(4, "IsSearchButtonVisible", false);
        builder.CloseComponent();
        builder.AddMarkupContent(5, "\n\n");

        builder.OpenComponent<Steps>(6);
        builder.AddComponentParameter(7, "NavigationAllowed", new Func<StepNavigationContext, bool>(StepNavigationAllowed));
        builder.AddComponentParameter(8, "SelectedStep", _selectedStep);
        // Keeps _selectedStep in line with the step that Steps shows.
        builder.AddComponentParameter(9, "SelectedStepChanged", EventCallback.Factory.Create<string>(this, (string value) =>
        {
            _selectedStep = value;
        }));
        builder.AddAttribute(10, "Items", (RenderFragment)(itemsBuilder =>
        {
            foreach (SplitPaymentViewModel splitPaymentVM in _splitPaymentViewModelList)
            {
                itemsBuilder.OpenComponent<Step>(11);
                itemsBuilder.AddComponentParameter(12, "Name", splitPaymentVM.PaymentNo.ToString());
                // A step can show both markers at once: a check when it is paid and a flag when it
                // is the last payment.
                itemsBuilder.AddAttribute(13, "Marker", (RenderFragment)(markerBuilder =>
                {
                    if (splitPaymentVM.IsPaymentSuccess)
                    {
                        markerBuilder.OpenComponent<Icon>(14);
                        markerBuilder.AddComponentParameter(15, "Name", IconName.Check);
                        markerBuilder.CloseComponent();
                    }
                    if (splitPaymentVM.IsLastPayment)
                    {
                        markerBuilder.OpenComponent<Icon>(16);
                        markerBuilder.AddComponentParameter(17, "Name", IconName.Flag);
                        markerBuilder.CloseComponent();
                    }
                }));
                itemsBuilder.AddAttribute(18, "Caption", (RenderFragment)(captionBuilder =>
                {
                    // The caption shows AmountPaid with two decimals and a euro sign; a null
                    // AmountPaid shows only the sign.
                    captionBuilder.AddContent(19, splitPaymentVM.AmountPaid?.ToString("0.00") + "€");
                }));
                itemsBuilder.CloseComponent();
            }
        }));
        builder.AddAttribute(20, "Content", (RenderFragment)(contentBuilder =>
        {
            foreach (SplitPaymentViewModel splitPaymentVM in _splitPaymentViewModelList)
            {
                contentBuilder.OpenComponent<StepPanel>(21);
                contentBuilder.AddComponentParameter(22, "Name", splitPaymentVM.PaymentNo.ToString());
                contentBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(panelBuilder =>
                {
                    // Only the last entry offers the close-order switch. Its change binder writes
                    // CloseOrder back to that entry, and DoAddPayment and AddVivaPayment send that
                    // value to the server.
                    if (splitPaymentVM.IsLastPayment)
                    {
                        panelBuilder.OpenComponent<Div>(24);
                        panelBuilder.AddComponentParameter(25, "Class", "switch-wrapper");
                        panelBuilder.AddComponentParameter(26, "TextColor", TextColor.Primary);
                        panelBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(switchBuilder =>
                        {
                            switchBuilder.OpenElement(28, "div");
                            switchBuilder.AddAttribute(29, "class", "switch-container");
                            switchBuilder.OpenElement(30, "label");
                            switchBuilder.AddAttribute(31, "class", "switch");
                            switchBuilder.OpenElement(32, "input");
                            switchBuilder.AddAttribute(33, "type", "checkbox");
                            switchBuilder.AddAttribute(34, "checked", BindConverter.FormatValue(splitPaymentVM.CloseOrder));
                            switchBuilder.AddAttribute<ChangeEventArgs>(35, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) =>
                            {
                                splitPaymentVM.CloseOrder = value;
                            }, splitPaymentVM.CloseOrder));
                            switchBuilder.SetUpdatesAttributeName("checked");
                            switchBuilder.CloseElement();
                            switchBuilder.AddMarkupContent(36, "\n                                <span class=\"slider\"></span>");
                            switchBuilder.CloseElement();
                            switchBuilder.AddMarkupContent(37, "\n                            ");
                            switchBuilder.OpenElement(38, "span");
                            switchBuilder.AddAttribute(39, "class", "switch--text");
                            switchBuilder.AddContent(40, StringResources.sCloseOrder);
                            switchBuilder.CloseElement();
                            switchBuilder.CloseElement();
                        }));
                        panelBuilder.CloseComponent();
                    }

                    panelBuilder.OpenComponent<Payment>(41);
                    panelBuilder.AddComponentParameter(42, "SplitPaymentViewModel", splitPaymentVM);
                    panelBuilder.AddComponentParameter(43, "PaymentMethodViewModelList", _paymentMethodViewModelList);
                    // Every panel receives the same payment method list and the current amount
                    // owed. OnPaymentMethodClicked takes the step from the clicked method's
                    // SplitPaymentViewModel.
                    panelBuilder.AddComponentParameter(44, "UnpaidAmount", _unpaidAmount);
                    panelBuilder.AddComponentParameter(45, "OnPaymentMethodClicked", EventCallback.Factory.Create<PaymentMethodViewModel>(this, OnPaymentMethodClicked));
                    panelBuilder.CloseComponent();
                }));
                contentBuilder.CloseComponent();
            }
        }));
        // Captures the Steps instance that MoveToNextStepOrFinish advances.
        builder.AddComponentReferenceCapture(46, value => _stepsRef = (Steps)value);
        builder.CloseComponent();
        builder.AddMarkupContent(47, "\n\n");

        builder.OpenComponent<Div>(48);
        builder.AddComponentParameter(49, "Background", Background.Light);
        builder.AddComponentParameter(50, "Class", "split-payment--container fixed-container");
        builder.AddAttribute(51, "ChildContent", (RenderFragment)(buttonsBuilder =>
        {
            buttonsBuilder.OpenComponent<Button>(52);
            buttonsBuilder.AddComponentParameter(53, "TextColor", TextColor.White);
            buttonsBuilder.AddComponentParameter(54, "Background", Background.Success);
            buttonsBuilder.AddComponentParameter(55, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, AddPayment));
            buttonsBuilder.AddComponentParameter(56, "Class", "split-payment__add-payment-btn");
            buttonsBuilder.AddAttribute(57, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.AddContent(58, StringResources.sAddPayment);
            }));
            buttonsBuilder.CloseComponent();
            buttonsBuilder.AddMarkupContent(59, "\n    ");
            buttonsBuilder.OpenComponent<Button>(60);
            buttonsBuilder.AddComponentParameter(61, "Color", Color.Info);
            buttonsBuilder.AddComponentParameter(62, "Outline", true);
            buttonsBuilder.AddComponentParameter(63, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, SelectLines));
            buttonsBuilder.AddComponentParameter(64, "Class", "split-payment_select-lines-btn");
            buttonsBuilder.AddAttribute(65, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.AddContent(66, StringResources.sSelectLines);
            }));
            buttonsBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(67, "\n\n");

        // The modal's callbacks drive the terminal flow: device choice, sale or void, confirmation
        // and cancel. Its instance is captured into _eftPosModal, which OnPaymentMethodClicked and
        // PerformEftOperation call directly.
        builder.OpenComponent<EFTPosModal>(68);
        builder.AddComponentParameter(69, "Title", StringResources.sEftPayment);
        builder.AddComponentParameter(70, "EftDevicesList", _eftDevicesList);
        builder.AddComponentParameter(71, "OnEftDeviceClick", EventCallback.Factory.Create<string>(this, EftDeviceClicked));
        builder.AddComponentParameter(72, "PerformEftOperationClick", EventCallback.Factory.Create<bool>(this, PerformEftOperation));
        builder.AddComponentParameter(73, "EftDialogConfirmationClick", EventCallback.Factory.Create(this, EftDialogConfirmationClicked));
        builder.AddComponentParameter(74, "CancelClick", EventCallback.Factory.Create(this, ModalCancelClicked));
        builder.AddComponentReferenceCapture(75, value => _eftPosModal = (EFTPosModal)value);
        builder.CloseComponent();
    }
}
