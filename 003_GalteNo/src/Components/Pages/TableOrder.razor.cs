/*
 * Code-behind for the authorized `/tableOrder` page, which shows and edits the current order of
 * one table. On init it reads the shared global data (section, cashier, covers, table) and the
 * current order view model from `DataTransferService`, and filters the PDA actions to the section.
 * Line actions (course, alternate measurement unit, room disconnect) each send a
 * `ServerRequestDto` to the `Hercules`/`PDAServer` backend, replace the local order with the
 * returned one, and store it back in `DataTransferService` so other pages see the same order. Line
 * selection flags decide which action bar is shown. Payment, covers and kitchen actions hand data
 * over through the transfer service and navigate away.
 */
using Blazorise;
using GalteNo.Models;
using GalteNo.Models.Extensions;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Shared;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Mappers;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Actions;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System.Data;
using static GalteNo.Shared.Dtos.Server.ActionDto;

namespace GalteNo.Components.Pages
{
    [Authorize]
    [Route("/tableOrder")]
    public partial class TableOrder : ComponentBase
    {
        /// <summary>
        /// Shared page state: this page reads global data and the current order from it, and writes
        /// the order back after each successful server change.
        /// </summary>
        [Inject]
        protected IGlobalDataService DataTransferService { get; set; }
        [Inject]
        protected ICustomNavigationManager Navigation { get; set; }
        /// <summary>
        /// Each `IPylonWebService&lt;T&gt;` is injected per result type, and `T` fixes the type of
        /// `Data` that `ServerRequest` returns for that call.
        /// </summary>
        [Inject]
        private IPylonWebService<Tuple<PDAOrderEntryDto, List<PrintServerWebResultDto>, List<PrepCentersResultDto>>> _pylonWebService { get; set; }
        [Inject]
        private IPylonWebService<List<PrepCentersResultDto>> _pylonPrepCenterWebService { get; set; }
        [Inject]
        private IPylonWebService<int> _pylonSeatWebService { get; set; }
        [Inject]
        private IPylonWebService<DataTable> _pylonTableWebService { get; set; }
        [Inject]
        private IPylonWebService<PDAOrderEntryDto> _pylonNewOrderWebService { get; set; }
        [Inject]
        private IPylonWebService<DataTable> _pylonDataTableWebService { get; set; }
        [Inject]
        private IPylonWebService<Tuple<PDAOrderEntryDto, List<PrintServerWebResultDto>>> _pylonTupleWebService { get; set; }
        [Inject]
        private IPylonWebService<Tuple<PDAOrderEntryDto,List<PrepCentersResultDto>>> _pylonPasoWebService { get; set; }
        [Inject]
        private IPylonWebService<bool> _pylonBoolWebService { get; set; }
        [Inject]
        private IPylonWebService<string> _pyloSaveOrderWebService { get; set; }
        [Inject]
        private IPylonWebService<PDAItemDto> _pylonTipItemWebService { get; set; }
        [Inject]
        private ILoginSettingsService _loginSettingsService { get; set; }
        [Inject]
        protected IMessageNotificationService NotificationService { get; set; }
        [Inject]
        private IPrinterService _printerService { get; set; }
        [Inject]
        private IPdaActionManagerService PdaActionManagerService { get; set; }

        /// <summary>
        /// Set on init from `SectionsSetupList` by section id; it stays null when no entry matches,
        /// and init then stops with an error.
        /// </summary>
        private SectionsSetupDto _sectionSetupDto;
        private bool _itemsBtnDisabled = false;
        private bool _payBtnDisabled = false;
        /// <summary>
        /// True when at most one of `SendKitchen`, `SendOrder` and `SendReceipt` is enabled,
        /// including none.
        /// </summary>
        private bool _hasOnlyOneSendOption = false;
        private int _covers;
        private string _tableNo;

        private Modal _seatModalRef;
        private Modal _orderRemarksModalRef;
        private Modal _priceListModal;
        private Modal _printPasoModal;
        private PDAOrderLineEntryViewModel _lineToUpdateSeat;
        private Modal _coursesModalRef;
        private Modal _alterMUModalRef;
        private Modal _modalDiscCatRef;
        private Offcanvas _offcanvasRef;
        /// <summary>
        /// True when `LineDiscount` has `IsVisible` 0 or is absent from `_actionVisibilityDict`; it
        /// stays false when the dictionary is empty.
        /// </summary>
        private bool _lineDiscountNoVisible = false;
        private Tuple<bool, List<decimal>> _discountParams;
        private bool isOrderDiscount;

        /// <summary>
        /// Order matters here: `_sectionSetupDto` must be found before `HasOnlyOneSendOption` runs,
        /// and `_pDAOrderEntryViewModel` must be loaded before `CheckForOrderActionsVisibility`
        /// reads its lines.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var globalData = DataTransferService.GetGlobalData();
            _initialDataDto = globalData.InitialDataDto;
            _coursesList = _initialDataDto.CoursesList.ToCoursesListViewModel();
            var loginSettingsResult = await _loginSettingsService.GetLoginSettingsAsync();
            _loginSettingsModel = loginSettingsResult.Data.ToLoginSettingModel();
            _covers = globalData.Covers;
            _tableNo = globalData.TableNo;

            _measurementUnitsDtoList = _initialDataDto.MeasurementUnitList;
            // Keeps only the actions whose `RsssID` equals the current section id.
            _actionDtoList = _initialDataDto.PdaRestActionsList.Where(s => s.RsssID.Equals(globalData.SectionId)).ToList();
            // `ToDictionary` throws if two of the section's actions share the same `PdaAction`
            // value, so each action may appear once per section.
            _actionVisibilityDict = _actionDtoList.Where(s => s.PdaAction != null).ToDictionary(s=>s.PdaAction.Value, s=>(short)s.IsVisible);
             if (_actionVisibilityDict.Count > 0) {
                // If LineDiscount is not in the dictionary, FirstOrDefault returns a default
                // pair whose Value is 0, so a missing entry also counts as hidden.
                _lineDiscountNoVisible = _actionVisibilityDict.FirstOrDefault(s => s.Key.Equals(PDARestActionsEnum.LineDiscount)).Value == 0;
             }
            // `FirstOrDefault` yields null when the section has no setup entry, which the check
            // below handles.
            _sectionSetupDto = _initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(globalData.SectionId));
            _courseListViewModel = _initialDataDto.CoursesList.ToCoursesListViewModel();

            // On this early return the order view model is never loaded and the action bar classes
            // are not computed.
            if (_sectionSetupDto is null)
            {
                await NotificationService.ShowErrorMessage(StringResources.sFailedToGetSEctionSEtup);
                return;
            }

            _pDAOrderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();
            // Only orders with at least one discounted line are re-fetched through
            // `GetOrCreateRetEntryAndRestore`; if that request fails, the local order is kept
            // without a message.
            if (_pDAOrderEntryViewModel.OrderLines.Any(x => x.DiscountType.HasValue))
            {
                var checkOrderResultDto = new ServerRequestDto()
                {
                    Domain = "Hercules",
                    Logic = "PDAServer",
                    Operation = "GetOrCreateRetEntryAndRestore",
                    Args = new object[] { _pDAOrderEntryViewModel.ToPDAOrderEntrySingleDto(),
                    _initialDataDto,globalData.SectionId, globalData.CashierId}
                };
                var result = await _pylonNewOrderWebService.ServerRequest(checkOrderResultDto);
                if (result.Success)
                {
                    _pDAOrderEntryViewModel = result.Data.ToPDAOrderEntrySingleViewModel();
                    DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
                }
            }
            _hasOnlyOneSendOption = HasOnlyOneSendOption();
            CheckForOrderActionsVisibility();

            await base.OnInitializedAsync();
        }

        private Task HideOffcanvas()
        {
            return _offcanvasRef.Hide();
        }

        private Task ShowOffcanvas()
        {
            return _offcanvasRef.Show();
        }
        
        
        /// <summary>
        /// Acts only on the first selected line, even when several are selected. With no selection
        /// it returns at once and leaves the courses modal open. After the request, success or not,
        /// it hides the modal, clears the selections and recomputes the action bars.
        /// </summary>
        private async Task SetCource(string courseID)
        {
            _selectedLine = _pDAOrderEntryViewModel.OrderLines.FirstOrDefault(x => x.IsLineSelected);
            
            if (_selectedLine is null) {
                return;
            }

            var globalData = DataTransferService.GetGlobalData();
            // Args are positional for the server operation: course id, the whole order, initial
            // data, section, cashier, then a one-item list holding the selected line.
            var setLineCourseResultDto = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "SetLineCoursePDANew",
                Args = new object[] { courseID, _pDAOrderEntryViewModel, _initialDataDto,
                    globalData.SectionId, globalData.CashierId,
                    new List<PDAOrderLineEntryDto>() { _selectedLine.ToSinglePDAOrderLineEntryDto() }}
            };
            var result = await _pylonNewOrderWebService.ServerRequest(setLineCourseResultDto);
            if(result.Success)
            {
                _pDAOrderEntryViewModel = result.Data.ToPDAOrderEntrySingleViewModel();

                // The room info of the returned order is replaced with a fresh empty instance
                // before the order is stored.
                _pDAOrderEntryViewModel.RoomInfo = new();

                DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
                await _offcanvasRef.Hide();
            }

            await _coursesModalRef.Hide();
            // This runs on the order that is current after the request, so on success it clears
            // selections on the returned model.
            _pDAOrderEntryViewModel.ClearSelectedLines();
            CheckForOrderActionsVisibility();
        }

        /// <summary>
        /// Sends the first selected line's item, the section's business unit, price list and
        /// default type, and the chosen unit id, then handles the result the same way as
        /// `SetCource`.
        /// </summary>
        private async Task SetAlterMU(AlterMUVIewModel alterMUViewModel)
        {
            _selectedLine = _pDAOrderEntryViewModel.OrderLines.FirstOrDefault(x => x.IsLineSelected);

            if (_selectedLine is null)
            {
                return;
            }
            string priceListId = string.Empty;
            // The section price list wins unless it is null or empty. For example,
            // `DefaultPriceListId` "" with `DefaultSeriesPriceListId` "S1" sends "S1".
            if (string.IsNullOrEmpty(_sectionSetupDto.DefaultPriceListId))
            {
                priceListId = _sectionSetupDto.DefaultSeriesPriceListId;
            }
            else
            {
                priceListId = _sectionSetupDto.DefaultPriceListId;
            }

            var globalData = DataTransferService.GetGlobalData();
            var serverRequestDto = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "SetLineAlterMUPDANew",
                Args = new object[] { _selectedLine.ItemID, _sectionSetupDto.BUId, priceListId, _sectionSetupDto.DefaultRestDcsrTypeId,
                alterMUViewModel.MsntID,_pDAOrderEntryViewModel, _initialDataDto,globalData.SectionId,globalData.CashierId,
                new List<PDAOrderLineEntryDto>() { _selectedLine.ToSinglePDAOrderLineEntryDto() }}
            };
          
            var result = await _pylonNewOrderWebService.ServerRequest(serverRequestDto);
            if (result.Success)
            {
                _pDAOrderEntryViewModel = result.Data.ToPDAOrderEntrySingleViewModel();

                _pDAOrderEntryViewModel.RoomInfo = new();

                DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
                await _offcanvasRef.Hide();
            }

            await _alterMUModalRef.Hide();
            _pDAOrderEntryViewModel.ClearSelectedLines();
            CheckForOrderActionsVisibility();
        }


        /// <summary>
        /// Keeps the alternate-unit modal open while the selected line has no `AlterMsntID`. For
        /// example, a line with `AlterMsntID` null cancels the close, while "M2" lets it close.
        /// With no selected line, closing is allowed.
        /// </summary>
        private Task OnAlterMUModelClosing(ModalClosingEventArgs e)
        {

            _selectedLine = _pDAOrderEntryViewModel.OrderLines.FirstOrDefault(x => x.IsLineSelected);

            if (_selectedLine is null)
            {
                return Task.CompletedTask;
            }

            if (string.IsNullOrEmpty(_selectedLine?.AlterMsntID) == true)
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }

            return Task.CompletedTask;
        }
        /// <summary>
        /// Loads the alternate units of an item as a `DataTable` and maps its rows to view models
        /// by property name; on failure `_alterMUList` keeps its previous content.
        /// </summary>
        private async Task LoadAlterMU(string itemID)
        {
            ServerRequestDto getAlterMUPylonDto = new()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetItemAlterInfos",
                Args = new object[] { itemID }
            };

            var alterMU = await _pylonDataTableWebService.ServerRequest(getAlterMUPylonDto);
            if (alterMU.Success)
            {
                var propertyMapper = new PylonPropertyMapper<AlterMUVIewModel>();
                _alterMUList = propertyMapper.MapTable(alterMU.Data).ToList();
            }
        }
        /// <summary>
        /// Detaches the order from a room by clearing `RoomCode` and `RsrvID` and setting the
        /// customer to the section default before the request is sent.
        /// </summary>
        private async Task DisconnectRoomClicked()
        {
            var globalData = DataTransferService.GetGlobalData();
            // `First` throws if the current section has no setup entry.
            var sectionSetupDto = _initialDataDto.SectionsSetupList.First(x => x.SectionId.Equals(globalData.SectionId));
            // These changes are made on the local model first, so they stay on it even if the
            // server request fails.
            _pDAOrderEntryViewModel.RoomCode = null;
            _pDAOrderEntryViewModel.RsrvID = null;
            _pDAOrderEntryViewModel.CurrentCustomerId = sectionSetupDto.DefaultCstmId;


            var updateRoomInfoPDAResultDto = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "UpdateRoomInfoPDANew",
                Args = new object[] { _pDAOrderEntryViewModel,
                    _initialDataDto,globalData.SectionId,globalData.CashierId}
            };

            var result = await _pylonNewOrderWebService.ServerRequest(updateRoomInfoPDAResultDto);
            if (result.Success)
            {

                var newPDAOrderEntry = result.Data.ToPDAOrderEntrySingleViewModel();
                _pDAOrderEntryViewModel = newPDAOrderEntry;

                _pDAOrderEntryViewModel.RoomInfo = new();

                DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
                await _offcanvasRef.Hide();
            }
        }
        /// <summary>
        /// Toggles the clicked line's selection, and the action bars follow the new state.
        /// </summary>
        private void OnOrderItemClick(PDAOrderLineEntryViewModel line)
        {
            line.IsLineSelected = !line.IsLineSelected;

            CheckForOrderActionsVisibility();
        }

        /// <summary>
        /// With no line selected, the send bar shows and the line actions hide; with any selection,
        /// the reverse. The values are CSS class strings that add `hidden`.
        /// </summary>
        private void CheckForOrderActionsVisibility()
        {
            if (!_pDAOrderEntryViewModel.OrderLines.Any(x => x.IsLineSelected))
            {
                MakeOrderActionsVisible();
            }
            else
            {
                MakeOrderActionsHidden();

            }
        }

        private void MakeOrderActionsVisible()
        {
            _orderBottomActions = "send-order";
            _orderItemActions = "order-items hidden";
        }

        private void MakeOrderActionsHidden()
        {
            _orderBottomActions = "send-order hidden";
            _orderItemActions = "order-items";
        }

        /// <summary>
        /// Counts the enabled send options. For example, `SendKitchen` and `SendReceipt` true gives
        /// 2, so the result is false. A null setup counts 0 and gives true.
        /// </summary>
        private bool HasOnlyOneSendOption()
        {
            int nOfSendOptions = 0;
            if (_sectionSetupDto?.SendKitchen == true)
                nOfSendOptions++;
            if (_sectionSetupDto?.SendOrder == true)
                nOfSendOptions++;
            if (_sectionSetupDto?.SendReceipt == true)
                nOfSendOptions++;

            if (nOfSendOptions > 1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Loads the order's existing payments by order id and navigates to
        /// `/orderPayment/{TableId}` whenever the request succeeds, rows or not. A failed request
        /// leaves the page as it is.
        /// </summary>
        private async Task PaymentClicked()
        {
            var globalData = DataTransferService.GetGlobalData();
            var dbResultDto = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetResOrderPayments",
                Args = new object[] { _pDAOrderEntryViewModel.ID }
            };

            var result = await _pylonTableWebService.ServerRequest(dbResultDto);
            if (result.Success)
            {
                var dt = result.Data;

                // Payment rows are stored as transfer data only when the table has at least one
                // row.
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataTransferService.SetTransferData(dt);
                }

                await Navigation.NavigateTo($"/orderPayment/{globalData.TableId}");
            }
        }

        /// <summary>
        /// Chooses the split page from the existing payments: with rows it stores them and goes to
        /// `/splitPayment`, with none or a null table it goes to `/splitPaymentNo`. A failed
        /// request does not navigate.
        /// </summary>
        private async Task SplitPaymentClicked()
        {
            var globalData = DataTransferService.GetGlobalData();

            var dbResultDto = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetResOrderPayments",
                Args = new object[] { _pDAOrderEntryViewModel.ID }
            };

            var result = await _pylonTableWebService.ServerRequest(dbResultDto);
            if (result.Success)
            {
                var dt = result.Data;
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataTransferService.SetTransferData(dt);
                    await Navigation.NavigateTo("/splitPayment");
                }
                else
                {
                    await Navigation.NavigateTo("/splitPaymentNo");
                }
            }
        }

        /// <summary>
        /// Stores this page's route as transfer data before opening the covers page.
        /// </summary>
        private async Task CoversClicked()
        {
            DataTransferService.SetTransferData("/tableOrder");
            await Navigation.NavigateTo("/covers");
        }

        /// <summary>
        /// Sends the whole order to `PrintPrepCenterPDANew`, which returns prep-center results.
        /// These are printed through `PrintPaso`, and then the page returns to `/sectionTables`.
        /// </summary>
        private async Task SendToKitchen()
        {
            var globalData = DataTransferService.GetGlobalData();

            var result = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "PrintPrepCenterPDANew",
                Args = new object[]
                {
                    _pDAOrderEntryViewModel,
                    _initialDataDto,
                    globalData.SectionId,
                    globalData.CashierId,
                    string.Empty,
                    true
                }
            };
            var dbResult = await _pylonPrepCenterWebService.ServerRequest(result);
            // On failure nothing is printed and the page stays open, with no message shown.
            if (dbResult.Success)
            {
                var prepCenter = dbResult.Data;
                await _printerService.PrintPaso(prepCenter);
                await Navigation.NavigateTo("/sectionTables");
            }
        }
    }
}
