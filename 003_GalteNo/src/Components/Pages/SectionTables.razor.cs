/*
 * Shows the current restaurant section's tables as a tile grid at /sectionTables, with section
 * switching by header or swipe, all/reserved/empty filters and a text search on table code. Server
 * calls go through IPylonWebService requests named by Domain, Logic and Operation. GlobalData from
 * IGlobalDataService carries section, cashier, table and order IDs to the pages opened from here.
 * A tap normally opens or creates the table's order and navigates on; in transfer or merge mode it
 * asks in a modal, then moves or merges the current order. A SignalR subscription reloads the
 * tables on every hub message.
 */
using Blazorise;

using GalteNo.Auth.Providers;
using GalteNo.Models.Extensions;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Shared.Dtos;
using GalteNo.Shared.Dtos.DocEntries;
using GalteNo.Shared.Dtos.Hub;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Dtos.Sections;
using GalteNo.Shared.Mappers;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services;
using GalteNo.Shared.Services.Actions;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels;
using GalteNo.Shared.ViewModels.Orders;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.Maui.Storage;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace GalteNo.Components.Pages;

/// <summary>
/// Requires an authenticated user. IDisposable lets Dispose detach the hub message handler that
/// ConnectToHubServer attaches.
/// </summary>
[Route("/sectionTables")]
[Authorize]
public class SectionTables : ComponentBase, IDisposable
{
    #region Private & Protected Properties

    [Inject]
    private ISignalRHubService _signalRHubService { get; set; }

    [Inject]
    protected ICustomNavigationManager Navigation { get; set; }

    /// <summary>
    /// Receives the table rows of one section from the GetTablesForSection operation;
    /// GetTablesForSection converts them to view models.
    /// </summary>
    [Inject]
    private IPylonWebService<List<TablesPerSectionDto>> _pylonWebService { get; set; }

    /// <summary>
    /// Typed for the PDAShouldOpenCashier reply. It holds a DataTable passed on to the cashier
    /// page, a flag saying whether that page must open, and the cashier ID to store in GlobalData.
    /// </summary>
    [Inject]
    private IPylonWebService<Tuple<DataTable, bool, string>> _pylonCashierNewWebService { get; set; }

    /// <summary>
    /// Used by both OrderSelectionAction and CreateNewOrderSelection, each of which returns a
    /// single order entry DTO.
    /// </summary>
    [Inject]
    private IPylonWebService<PDAOrderEntryDto> _pylonOrderWebService { get; set; }

    /// <summary>
    /// Used only when InitialDataDto.IsCompany1155 is set. The reply pairs the order entry with a
    /// DataTable of failed EIP documents.
    /// </summary>
    [Inject]
    private IPylonWebService<Tuple<PDAOrderEntryDto, DataTable>> _pylonOrderAndFaliedEIPDocsWebService { get; set; }

    [Inject]
    private IPylonWebService<string> _pylonCashierWebService { get; set; }

    /// <summary>
    /// Shared by ChangeTable and MergeTable, which both send their request through this bool-typed
    /// service.
    /// </summary>
    [Inject]
    private IPylonWebService<bool> _pylonTableChangeWebService { get; set; }

    [Inject]
    protected IMessageNotificationService NotificationService { get; set; }

    /// <summary>
    /// Holds the list the grid draws from. GetTablesForSection may narrow it to the reserved or
    /// empty subset, while the three counters keep the section totals.
    /// </summary>
    List<TablesPerSectionViewModel> _tablesPerSectionList { get; set; } = [];

    List<SectionViewModel> _sections = [];

    /// <summary>
    /// Replaced in OnInitializedAsync with GlobalData.InitialDataDto. Its section setups and
    /// company flags drive cover handling, price lists and the failed-document path, and it is an
    /// argument of most server requests.
    /// </summary>
    InitialDataDto _initialDataDto = new InitialDataDto();

    [Inject]
    private IPdaActionManagerService PdaActionManagerService { get; set; }

    /// <summary>
    /// The order entry picked or created by the last normal table tap. CallTableSelectionAction
    /// sets it to null first, so a failed request leaves nothing to navigate with.
    /// </summary>
    PDAOrderEntryViewModel _selectedPDAOrderEntryViewModel { get; set; } = new();

    public Background BackgroundColor { get; set; } = Background.Primary;

    [Inject]
    protected IGlobalDataService DataTransferService { get; set; }

    [Inject]
    private IJSRuntime _jsRuntime { get; set; }

    [Inject]
    private IPylonWebService<List<PDACategoryDto>> _pylonItemsWebService { get; set; }

    [Inject]
    protected AuthenticationStateProvider AuthenticationStateProvider { get; set; }

    [Inject]
    private IPylonWebService<List<PrepCentersResultDto>> _pylonPrepCenterWebService { get; set; }

    [Inject]
    private IPrinterService _printerService { get; set; }

    /// <summary>
    /// Setup of the current section, looked up by SectionId. CheckForCovers reads its AutoCover
    /// flag, and SectionSelected replaces it on each section change.
    /// </summary>
    private SectionsSetupDto _selectedSectionSetup = new();

    /// <summary>
    /// Filled from the failed-document DataTable in the IsCompany1155 path. A non-empty list sends
    /// the user to /checkEIPDocs instead of /tableOrder.
    /// </summary>
    private List<PDAFailedEIPDocDto> _pDAFailedEIPDocs = [];

    /// <summary>
    /// Holds sSectionTables normally and sMergeTable or sTransferTable while GlobalData is in one
    /// of those modes. DoTransferOrMerge restores the default after a completed move or merge.
    /// </summary>
    string _pageTitle { get; set; } = StringResources.sSectionTables;
    private readonly string _currentSelectedFilterClass = "filter-clicked";
    private Modal _modalRef = new();
    private Modal _questionModalRef;
    private string _questionModalTitle;
    private string _questionModalContent;
    private string _itemFilter = string.Empty;
    /// <summary>
    /// Keyed by _sectionTablesFilter values. After a filter click, the clicked entry holds the
    /// filter-clicked CSS class and the others are null, so their buttons get no extra class.
    /// </summary>
    private Dictionary<Enum, string> _bottomButtonsClasses { get; set; }
    /// <summary>
    /// Counts for the three filter buttons, taken from the unfiltered list so they do not change
    /// with the active filter. For 10 tables with 4 open, they read 10, 4 and 6.
    /// </summary>
    private int _allTablesCount { get; set; } = 0;
    private int _reservedTablesCount { get; set; } = 0;
    private int _emptyTablesCount { get; set; } = 0;
    private bool _isDarkTheme = true;
    private string _dataGridClass = string.Empty;
    /// <summary>
    /// The table tapped in transfer or merge mode. It is kept from the tap that opens the
    /// confirmation modal until the confirm click that DoTransferOrMerge handles.
    /// </summary>
    private TablesPerSectionViewModel _currentSelectedTable;

    /// <summary>
    /// Passed to InfoBar as IsFilterSectionTablesClicked.
    /// NotifyInfoBarThatFilterSectionTablesClicked raises it around a StateHasChanged call, and
    /// OnParametersSet lowers it.
    /// </summary>
    private bool _isFilterSectionTablesClicked = false;

    #endregion Private & Protected Properties

    /// <summary>
    /// Clears the InfoBar flag on every parameter set, so an earlier true value is not passed down
    /// again.
    /// </summary>
    protected override void OnParametersSet()
    {
        _isFilterSectionTablesClicked = false;
    }


    protected override async Task OnInitializedAsync()
    {
        // The IsDarkMode preference defaults to false, so with no stored value the grid gets the
        // light class.
        if (Preferences.Default.Get<bool>("IsDarkMode", false))
            _dataGridClass = "data-grid--dark";
        else
            _dataGridClass = "data-grid--light";

        // All starts marked, matching filter 0, which GetTablesForSection uses by default when
        // OnParametersSetAsync loads the tables.
        _bottomButtonsClasses = new()
            {
                { _sectionTablesFilter.All, _currentSelectedFilterClass },
                { _sectionTablesFilter.Reserved, null },
                { _sectionTablesFilter.Available, null }
            };

        _isDarkTheme = Preferences.Default.Get<bool>("IsDarkMode", false);

        GlobalData globalData = DataTransferService.GetGlobalData();

        // Outside transfer and merge mode the page starts fresh: the current order entry is
        // cleared and the hub connection is made. In those modes the current order entry is kept,
        // because ChangeTable, MergeTable and SendToKitchenWithUpdateTable read it after the user
        // confirms.
        if (!(globalData.IsInTableTransferMode || globalData.IsInTableMergeMode))
        {
            _pageTitle = StringResources.sSectionTables;

            DataTransferService.ClearCurrentOrderEntryViewModel();

            await ConnectToHubServer();
        }
        else
        {
            if (globalData.IsInTableMergeMode)
                _pageTitle = StringResources.sMergeTable;
            else
                _pageTitle = StringResources.sTransferTable;
        }

        _sections = DataTransferService.GetSectionData();

        _initialDataDto = globalData.InitialDataDto;

        // FirstOrDefault gives null when no setup matches the current SectionId.
        _selectedSectionSetup = _initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(DataTransferService.GetGlobalData().SectionId));

        await _signalRHubService.SendUpdateMessage();
    }

    /// <summary>
    /// Moves to the neighbouring section in _sections order, and the ends do not wrap.
    /// Left-to-right goes to the previous section, right-to-left to the next. With sections A, B, C
    /// and B current at index 1, a left-to-right swipe selects A and calls the script function init
    /// with 0. A right-to-left swipe on C finds 2 + 1 &gt; 2 and returns without any call.
    /// </summary>
    private async void OnSwipe(SwipeDirection swipeDirection)
    {
        var currentSectionID = DataTransferService?.GetGlobalData()?.SectionId;
        int currentSectionIndex = _sections.FindIndex(x => x.Id.Equals(currentSectionID));
        // Stops when no section in _sections matches the current SectionId.
        if (currentSectionIndex == -1)
        {
            return;
        }

        if (swipeDirection == SwipeDirection.LeftToRight)
        {
            if (currentSectionIndex - 1 < 0)
                return;
            await SectionSelected(_sections[--currentSectionIndex].Id);
        }

        else if (swipeDirection == SwipeDirection.RightToLeft)
        {
            if (currentSectionIndex + 1 > _sections.Count - 1)
                return;
            await SectionSelected(_sections[++currentSectionIndex].Id);
        }
        
        // The pre- and post-increments above change currentSectionIndex itself, so init receives
        // the index of the newly selected section. For any other direction it receives the
        // unchanged index.
        await _jsRuntime.InvokeVoidAsync("init", currentSectionIndex);
    }

    #region Actions

    /// <summary>
    /// Removing a handler that was never added has no effect on a C# event, so this works whether
    /// or not ConnectToHubServer subscribed.
    /// </summary>
    void IDisposable.Dispose()
    {
        _signalRHubService.OnMessageReceived -= _signalRHubService_OnMessageReceived;
    }

    private async Task ConnectToHubServer()
    {
        ResponseResult<bool> result = await _signalRHubService.Connect();

        // The handler is attached only when the connect succeeded and reported true. Otherwise hub
        // messages do not reload the tables.
        if (result.Success && result.Data)
        {
            _signalRHubService.OnMessageReceived += _signalRHubService_OnMessageReceived;
        }
    }

    /// <summary>
    /// The message body is not read: any hub message reloads the current section's tables with the
    /// default filter. The render request goes through InvokeAsync because the event can be raised
    /// outside the component's synchronization context.
    /// </summary>
    private async void _signalRHubService_OnMessageReceived(HubMessageDto message)
    {
        await GetTablesForSection(DataTransferService.GetGlobalData().SectionId);
        await InvokeAsync(() =>
        {
            StateHasChanged();
        });
    }

    /// <summary>
    /// Blazor calls this after OnInitializedAsync has completed, and again on later parameter sets.
    /// Each call reloads the current section with the default filter.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await GetTablesForSection(DataTransferService.GetGlobalData().SectionId);
    }

    private async Task DisconnectFromHubServer()
    {
        await _signalRHubService.Disconnect();
    }

    /// <summary>
    /// Disconnects the hub before leaving in both cases. In transfer or merge mode it returns to
    /// /tableOrder and then clears both mode flags, so the next visit to this page starts in normal
    /// mode. Otherwise it navigates to the root path.
    /// </summary>
    private async Task BackButtonPressed()

    {
        await DisconnectFromHubServer();

        GlobalData globalData = DataTransferService.GetGlobalData();

        if (globalData.IsInTableTransferMode || globalData.IsInTableMergeMode)
        {
            await Navigation.NavigateTo("/tableOrder");

            globalData.IsInTableTransferMode = false;
            globalData.IsInTableMergeMode = false;
        }
        else
        {
            await Navigation.NavigateTo("");
        }
    }

    /// <summary>
    /// selectedFilter takes the int value of a _sectionTablesFilter. Both 0 and any unmatched value
    /// keep the full list.
    /// </summary>
    private async Task GetTablesForSection(string sectionID, int selectedFilter = 0)
    {
        ServerRequestDto sectionTablesRequestDto = new ServerRequestDto()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "GetTablesForSection",
            Args = [sectionID]
        };

        var tablesForSection = await _pylonWebService.ServerRequest(sectionTablesRequestDto);

        if (tablesForSection.Success)
        {
            // Tables are ordered by Order and then by RsarID, so tables sharing an Order value
            // appear in RsarID order.
            _tablesPerSectionList = tablesForSection.Data?
                .ToTablesPerSectionList()
                .OrderBy(x => x.Order)
                .ThenBy(x => x.RsarID)
                .ToList();

            // A table with an OpenTime counts as reserved and one without as empty, so every table
            // falls in exactly one of the two lists.
            var reservedTablesList = _tablesPerSectionList.Where(x => x.OpenTime.HasValue).ToList();
            var emptyTablesList = _tablesPerSectionList.Where(x => !x.OpenTime.HasValue).ToList();

            // With 10 tables and 4 of them with OpenTime, the counts are 10, 4 and 6.
            // selectedFilter 1 then leaves 4 tables in the list, and 2 leaves 6.
            _allTablesCount = _tablesPerSectionList.Count;
            _reservedTablesCount = reservedTablesList.Count;
            _emptyTablesCount = emptyTablesList.Count;

            switch (selectedFilter)
            {
                case (int)_sectionTablesFilter.Reserved:
                    _tablesPerSectionList = reservedTablesList;
                    break;
                case (int)_sectionTablesFilter.Available:
                    _tablesPerSectionList = emptyTablesList;
                    break;
                default:
                    break;
            }
        }
        else
        {
            // A failed table request logs the user out. The returned task is discarded, so this
            // method ends without waiting for the logout.
            _ = GalteNo.Helpers.Settings.SettingsHelper.Logout(Navigation);
        }
    }

    /// <summary>
    /// navigateToAfterCovers is the route to show once covers are handled. With AutoCover on, the
    /// route goes into the transfer slot and /covers opens first; otherwise the route opens
    /// directly.
    /// </summary>
    private async Task CheckForCovers(string navigateToAfterCovers)
    {
        if (_selectedSectionSetup.AutoCover)
        {
            DataTransferService.SetTransferData(navigateToAfterCovers);
            await Navigation.NavigateTo("/covers");
        }
        else
        {
            await Navigation.NavigateTo(navigateToAfterCovers);
        }
    }

    /// <summary>
    /// Asks the server to move the current order entry to tableID within the current section and
    /// cashier. GlobalData.TableId is not changed here, so SendToKitchenWithUpdateTable, run after
    /// this, still sends the table GlobalData held before the move.
    /// </summary>
    private async Task ChangeTable(string tableID, GlobalData globalData)
    {
        PDAOrderEntryViewModel orderEntry = DataTransferService.GetCurrentOrderEntryViewModel();

        ServerRequestDto changeOrderTableDto = new ServerRequestDto()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "ChangeOrderTablePDANew",
            Args = [orderEntry, _initialDataDto, globalData.SectionId, globalData.CashierId, tableID]
        };

        var changeOrderTableResponse = await _pylonTableChangeWebService.ServerRequest(changeOrderTableDto);

    }

    /// <summary>
    /// When we change a table we will send to kitchen the previus Table
    /// </summary>
    private async Task SendToKitchenWithUpdateTable()
    {
        PDAOrderEntryViewModel orderEntry = DataTransferService.GetCurrentOrderEntryViewModel();
        GlobalData globalData = DataTransferService.GetGlobalData();

        // The arguments are the order entry, the initial data, the section, the cashier, the table
        // ID from GlobalData and a literal true as the last value.
        ServerRequestDto printPrepCenterPDANewDto = new ServerRequestDto()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "PrintPrepCenterPDANew",
            Args = [orderEntry, _initialDataDto, globalData.SectionId, globalData.CashierId, globalData.TableId, true]
        };

        var orderSendToKitchenResponse = await _pylonPrepCenterWebService.ServerRequest(printPrepCenterPDANewDto);

        // Only a successful reply is printed; its prep-center results go to the printer service's
        // PrintPaso.
        if (orderSendToKitchenResponse.Success)
        {
            List<PrepCentersResultDto> prepCenterResultsDto = orderSendToKitchenResponse.Data;
            await _printerService.PrintPaso(prepCenterResultsDto);
        }
    }

    /// <summary>
    /// Merges the current order entry, the source, into toOrderEntry, the target. The request
    /// carries both order IDs with the source first.
    /// </summary>
    private async Task MergeTable(PDAOrderEntryViewModel toOrderEntry, GlobalData globalData)
    {
        PDAOrderEntryViewModel fromOrderEntry = DataTransferService.GetCurrentOrderEntryViewModel();

        ServerRequestDto changeOrderTableDto = new ServerRequestDto()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "MergeOrdersPDANew",
            Args = [fromOrderEntry, _initialDataDto, globalData.SectionId, globalData.CashierId, fromOrderEntry.ID, toOrderEntry.ID]
        };

        var mergeOrdersResponse = await _pylonTableChangeWebService.ServerRequest(changeOrderTableDto);

    }

    /// <summary>
    /// Loads an existing order by the table's OrderID, so the table must already have one.
    /// CreateNewOrderSelection handles tables without an order.
    /// </summary>
    private async Task<ResponseResult<PDAOrderEntryDto>> GetTableOrderSelection(TablesPerSectionViewModel table, GlobalData globalData)
    {
        ServerRequestDto orderSelectionActionDto = new ServerRequestDto()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "OrderSelectionAction",
            Args = [_initialDataDto, table.OrderID, globalData.CashierId, globalData.SectionId]
        };

        return await _pylonOrderWebService.ServerRequest(orderSelectionActionDto);
    }

    /// <summary>
    /// Takes the same arguments as GetTableOrderSelection. Its operation also returns the order's
    /// failed EIP documents as a DataTable in Item2.
    /// </summary>
    private async Task<ResponseResult<Tuple<PDAOrderEntryDto, DataTable>>> GetTableOrderSelectionWithFailedEIPDocs(TablesPerSectionViewModel table, GlobalData globalData)
    {
        ServerRequestDto orderSelectionActionDto = new ServerRequestDto()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "OrderSelectionAndGetFailedEIPDocsAction",
            Args = [_initialDataDto, table.OrderID, globalData.CashierId, globalData.SectionId]
        };

        return await _pylonOrderAndFaliedEIPDocsWebService.ServerRequest(orderSelectionActionDto);
    }

    /// <summary>
    /// Creates an order from the table's TableId rather than an OrderID. CallTableSelectionAction
    /// calls it when the table's OrderID is null or empty.
    /// </summary>
    private async Task<ResponseResult<PDAOrderEntryDto>> CreateNewOrderSelection(TablesPerSectionViewModel table, GlobalData globalData)
    {
        ServerRequestDto orderSelectionActionDto = new ServerRequestDto()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "CreateNewOrderSelection",
            Args = [_initialDataDto, table.TableId, globalData.CashierId, globalData.SectionId]
        };

        return await _pylonOrderWebService.ServerRequest(orderSelectionActionDto);
    }

    /// <summary>
    /// Runs when the user confirms the modal. In transfer mode it moves the order, sends it to the
    /// kitchen when the action manager says so, leaves transfer mode and reloads. In merge mode it
    /// first loads the target table's order and then merges the current order into it.
    /// </summary>
    private async Task DoTransferOrMerge()
    {
        GlobalData globalData = DataTransferService.GetGlobalData();

        if (globalData.IsInTableTransferMode)
        {
            await ChangeTable(_currentSelectedTable.TableId, globalData);

            // Sending to the kitchen after a transfer only happens when the action manager returns
            // true for Transfer; null counts as false.
            var sendToKitchenWithTableUpdate = (bool?)PdaActionManagerService.ProcessAction(Shared.Dtos.Server.ActionDto.PDARestActionsEnum.Transfer);
            if (sendToKitchenWithTableUpdate.GetValueOrDefault())
                await SendToKitchenWithUpdateTable();

            globalData.IsInTableTransferMode = false;

            // Reloads with the default filter, so the grid shows all tables of the section after
            // the move.
            await GetTablesForSection(DataTransferService.GetGlobalData().SectionId);

            _pageTitle = StringResources.sSectionTables;

            // Cleared only after SendToKitchenWithUpdateTable has read the current order entry.
            // Swapping these steps would leave the kitchen request without the moved order.
            DataTransferService.ClearCurrentOrderEntryViewModel();

            await _questionModalRef.Hide();
        }
        else if (globalData.IsInTableMergeMode)
        {
            var orderSelectionResponse = await GetTableOrderSelection(_currentSelectedTable, globalData);

            // On a failed lookup the modal closes and merge mode stays on, so the user can pick
            // another table.
            if (!orderSelectionResponse.Success)
            {
                await _questionModalRef.Hide();
                return;
            }

            if (orderSelectionResponse.Data is PDAOrderEntryDto orderEntry)
            {
                var pDAOrderEntry = orderEntry.ToPDAOrderEntrySingleViewModel();

                // When the DTO does not map to a view model, nothing is merged and merge mode
                // stays on. The modal still closes below.
                if (pDAOrderEntry is not null)
                {
                    await MergeTable(pDAOrderEntry, globalData);

                    globalData.IsInTableMergeMode = false;
                    await GetTablesForSection(DataTransferService.GetGlobalData().SectionId);

                    _pageTitle = StringResources.sSectionTables;

                    DataTransferService.ClearCurrentOrderEntryViewModel();
                }

            }
            await _questionModalRef.Hide();
        }
    }

    /// <summary>
    /// Shows one error message and returns false when the selected table is not a valid target. In
    /// merge mode the table must have an OpenTime and an OrderID different from GlobalData.OrderId.
    /// In transfer mode its TableId must differ from GlobalData.TableId. For example, transferring
    /// while GlobalData.TableId is "T5" and tapping table "T5" shows sNotValidTable.
    /// </summary>
    private async Task<bool> PassedValidations(bool isInMergeMode, GlobalData globalData)
    {
        if (isInMergeMode)
        {
            if (!_currentSelectedTable.OpenTime.HasValue)
            {
                var title = isInMergeMode ? StringResources.sNotValidOrder : StringResources.sNotValidOrder1;

                await NotificationService.ShowErrorMessage(title);

                return false;
            }
        }

        if (isInMergeMode && _currentSelectedTable.OrderID == globalData.OrderId)
        {
            await NotificationService.ShowErrorMessage(StringResources.sNotValidOrder2);

            return false;
        }

        if (!isInMergeMode && _currentSelectedTable.TableId == globalData.TableId)
        {
            await NotificationService.ShowErrorMessage(StringResources.sNotValidTable);

            return false;
        }

        return true;
    }

    /// <summary>
    /// In that we have all table selection logic.
    /// </summary>
    private async Task CallTableSelectionAction(TablesPerSectionViewModel table)
    {
        // In transfer or merge mode a tap only stages the table and asks for confirmation.
        // Otherwise it opens the table's order, creating one when needed, copies the order's
        // settings into GlobalData and navigates according to whether the order has lines.
        var globalData = DataTransferService.GetGlobalData();

        if (globalData.IsInTableTransferMode || globalData.IsInTableMergeMode)
        {

            // Stored before validation, so PassedValidations and, after confirmation,
            // DoTransferOrMerge both read this table.
            _currentSelectedTable = table;

            if (globalData.IsInTableTransferMode)
            {
                _questionModalTitle = StringResources.sTransferAction;
                // Both questions are formatted with the current table number first and the tapped
                // table's code second.
                _questionModalContent = string.Format(StringResources.sQuestionTransfer, globalData.TableNo, table.TableCode);
            }
            else
            {
                _questionModalTitle = StringResources.sMergeAction;
                _questionModalContent = string.Format(StringResources.sQuestionMerge, globalData.TableNo, table.TableCode);
            }

            // The modal opens only when validation passes. Either way the method returns here,
            // without changing the order or table IDs in GlobalData.
            if (await PassedValidations(globalData.IsInTableMergeMode, globalData))
            {
                await _questionModalRef.Show();
            }
            return;
        }

        bool isNewOrderSelection = false;

        _selectedPDAOrderEntryViewModel = null;

        //If doesnt exists already
        if (string.IsNullOrEmpty(table.OrderID))
        {
            // A table without an OrderID gets a new order. On success the new ID is written back
            // onto the table object, so GlobalData.OrderId below picks it up.
            var response = await CreateNewOrderSelection(table, globalData);

            if (response.Success)
            {
                _selectedPDAOrderEntryViewModel = response.Data.ToPDAOrderEntrySingleViewModel();

                table.OrderID = _selectedPDAOrderEntryViewModel.ID;

                // Marks the order as just created, so the lookup below is skipped for it.
                isNewOrderSelection = true;
            }
        }

        // GlobalData takes the table's order ID, table ID and code before any lookup, whether or
        // not the creation above succeeded.
        globalData.OrderId = table.OrderID;
        globalData.TableId = table.TableId;
        globalData.TableNo = table.TableCode;

        if (!isNewOrderSelection)
        {
            // Companies with IsCompany1155 set load the order together with its failed EIP
            // documents; all others use the plain order lookup.
            if (_initialDataDto.IsCompany1155)
            {
                var orderSelectionAndFailedEIPDocsResponse = await GetTableOrderSelectionWithFailedEIPDocs(table, globalData);

                if (orderSelectionAndFailedEIPDocsResponse.Success)
                {
                    _selectedPDAOrderEntryViewModel = orderSelectionAndFailedEIPDocsResponse.Data?.Item1?.ToPDAOrderEntrySingleViewModel();

                    if (orderSelectionAndFailedEIPDocsResponse.Data?.Item2 != null && orderSelectionAndFailedEIPDocsResponse.Data?.Item2.Rows.Count > 0)
                    {
                        // Maps each row of the DataTable into a PDAFailedEIPDocDto. The mapping
                        // runs only when the table has at least one row.
                        PylonPropertyMapper<PDAFailedEIPDocDto> dataTableMapper = new PylonPropertyMapper<PDAFailedEIPDocDto>();

                        _pDAFailedEIPDocs = dataTableMapper.MapTable(orderSelectionAndFailedEIPDocsResponse.Data?.Item2).ToList();
                    }

                }
            }
            else
            {
                var orderSelectionResponse = await GetTableOrderSelection(table, globalData);

                if (orderSelectionResponse.Success)
                {
                    _selectedPDAOrderEntryViewModel = orderSelectionResponse.Data.ToPDAOrderEntrySingleViewModel();
                }
            }
        }

        // When no view model was produced, because the requests failed or returned nothing, the
        // method ends without navigating.
        if (_selectedPDAOrderEntryViewModel is not null)
        {
            // Copies the order's covers, price list and document series into GlobalData for the
            // following pages, and resets SelectedCategoryID so no category is preselected there.
            globalData.Covers = Convert.ToInt32(_selectedPDAOrderEntryViewModel.ResCovers);
            globalData.CurrentPricelistId = _selectedPDAOrderEntryViewModel.PricelistID;
            globalData.CurrentDocSeriesId = _selectedPDAOrderEntryViewModel.DcsrID;
            globalData.SelectedCategoryID = string.Empty;

            // An order with lines goes to /tableOrder, or to /checkEIPDocs when failed documents
            // were loaded. An order without lines goes to item selection, through /covers first
            // when the section has AutoCover.
            if (_selectedPDAOrderEntryViewModel.OrderLines.Count > 0)
            {
                DataTransferService.SetCurrentOrderEntryViewModel(_selectedPDAOrderEntryViewModel);

                // The hub update is sent after the order entry is stored and before navigating
                // away.
                await _signalRHubService.SendUpdateMessage();

                if (_pDAFailedEIPDocs != null && _pDAFailedEIPDocs.Count > 0)
                {
                    // The failed documents travel in the second transfer slot, separate from the
                    // slot CheckForCovers uses for its route.
                    DataTransferService.SetTransferSecondData(_pDAFailedEIPDocs);

                    await Navigation.NavigateTo("/checkEIPDocs");
                }
                else
                {
                    await Navigation.NavigateTo("/tableOrder");
                }
            }
            else
            {
                DataTransferService.SetCurrentOrderEntryViewModel(_selectedPDAOrderEntryViewModel);

                await _signalRHubService.SendUpdateMessage();

                await CheckForCovers("/tableItems");
            }
        }
    }
    #endregion Actions

    /// <summary>
    /// Switches to a section: updates GlobalData, asks the server whether the cashier must be
    /// opened, reloads the tables, then loads the section's categories and items. Navigating after
    /// the cashier check does not end the method, so the table and item requests still run
    /// afterwards.
    /// </summary>
    async Task SectionSelected(string selectedSectionID)
    {
        // Written first, so every later read of GlobalData.SectionId uses the new section,
        // including those in the hub handler and in filter clicks.
        DataTransferService.GetGlobalData().SectionId = selectedSectionID;


        _selectedSectionSetup = _initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(selectedSectionID));

        ServerRequestDto shouldOpenCashierRequestDto = new ServerRequestDto()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "PDAShouldOpenCashier",
            Args = [_initialDataDto, selectedSectionID]
        };

        var shouldOpenCashierResponse = await _pylonCashierNewWebService.ServerRequest(shouldOpenCashierRequestDto);

        if (shouldOpenCashierResponse.Success)
        {
            // On success, Item3 replaces GlobalData.CashierId in every case. Item2 chooses between
            // opening /cashier with Item1 as transfer data and navigating to /sectionTables.
            bool openCashier = shouldOpenCashierResponse.Data.Item2;

            string newCashierId = shouldOpenCashierResponse.Data.Item3;
            DataTransferService.GetGlobalData().CashierId = newCashierId;

            if (openCashier)
            {
                DataTransferService.SetTransferData(shouldOpenCashierResponse.Data.Item1);
                await Navigation.NavigateTo("/cashier");
            }
            else
            {
                await Navigation.NavigateTo("/sectionTables");
            }
        }

        // Reloads with the default filter.
        await GetTablesForSection(selectedSectionID);

        var sectionSetup = _initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(selectedSectionID));

        string defaultPriceList = string.Empty;

        // The section's own price list wins, and its series price list is the fallback. With
        // DefaultPriceListId empty and DefaultSeriesPriceListId "P2", "P2" is sent; with
        // DefaultPriceListId "P1", "P1" is sent.
        if (string.IsNullOrEmpty(sectionSetup.DefaultPriceListId))
        {
            defaultPriceList = sectionSetup.DefaultSeriesPriceListId;
        }
        else
        {
            defaultPriceList = sectionSetup.DefaultPriceListId;
        }

        // Besides the section, the request carries the PDA role and two restaurant flags from
        // InitialDataDto, the section's business unit and category, the chosen price list and the
        // section's default doc-series type.
        ServerRequestDto sectionItemsRequestDto = new ServerRequestDto()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "GetCategoriesAndItems",
            Args = [selectedSectionID, _initialDataDto.PDARoleId, sectionSetup?.BUId, sectionSetup?.CategoryId, defaultPriceList, _initialDataDto.RestaurantParams.UseServSectionBU, _initialDataDto.RestaurantParams.ForbidItemSell, sectionSetup.DefaultRestDcsrTypeId]
        };

        var pdaCategory = await _pylonItemsWebService.ServerRequest(sectionItemsRequestDto);

        if (pdaCategory.Success)
        {
            // Only a successful reply is stored. It goes on the section setup entry from
            // _initialDataDto, so the categories are held per section rather than in a page field.
            sectionSetup.PDACategories = pdaCategory.Data;
        }

        // Requests a render once the tables and items are loaded, so the grid and counters show
        // the new section.
        StateHasChanged();
    }

    /// <summary>
    /// Formats only the red, green and blue channels, as two uppercase hex digits each; alpha is
    /// dropped.
    /// </summary>
    private static string ToHex(System.Drawing.Color c)
    {
        return $"#{c.R:X2}{c.G:X2}{c.B:X2}";
    }

    /// <summary>
    /// A null color becomes white. Otherwise the int is read as ARGB: 16744448 (0x00FF8000) gives R
    /// 255, G 128 and B 0, so the result is "#FF8000".
    /// </summary>
    private string GetColor(int? color)
    {
        if (color is null)
            return "#ffffff";

        System.Drawing.Color sectionColor = System.Drawing.Color.FromArgb(Convert.ToInt32(color));

        return ToHex(sectionColor);
    }

    /// <summary>
    /// Starts the logout and returns a completed task at once, without waiting for it.
    /// </summary>
    private Task LogoutClicked()
    {
        _ = GalteNo.Helpers.Settings.SettingsHelper.Logout(Navigation);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Only closes the modal. Transfer or merge mode and the staged table stay as they are.
    /// </summary>
    private async Task DiscardTransferOrMerge()
    {
        await _questionModalRef.Hide();
    }

    /// <summary>
    /// Clears the marker on all three buttons, marks the clicked one and reloads from the server
    /// with that filter. A value that is not a _sectionTablesFilter leaves every button unmarked
    /// and the list unchanged. InfoBar is notified in every case, which also clears the text
    /// search.
    /// </summary>
    private async Task FilterSectionTablesClicked(Enum selectedFilter)
    {

        _bottomButtonsClasses[_sectionTablesFilter.All] = null;
        _bottomButtonsClasses[_sectionTablesFilter.Reserved] = null;
        _bottomButtonsClasses[_sectionTablesFilter.Available] = null;

        if (selectedFilter is _sectionTablesFilter sectionTablesFilter)
        {
            switch (sectionTablesFilter)
            {
                case _sectionTablesFilter.All:
                    _bottomButtonsClasses[_sectionTablesFilter.All] = _currentSelectedFilterClass;
                    await GetTablesForSection(DataTransferService.GetGlobalData().SectionId, (int)_sectionTablesFilter.All);
                    break;
                case _sectionTablesFilter.Reserved:
                    _bottomButtonsClasses[_sectionTablesFilter.Reserved] = _currentSelectedFilterClass;
                    await GetTablesForSection(DataTransferService.GetGlobalData().SectionId, (int)_sectionTablesFilter.Reserved);
                    break;
                case _sectionTablesFilter.Available:
                    _bottomButtonsClasses[_sectionTablesFilter.Available] = _currentSelectedFilterClass;
                    await GetTablesForSection(DataTransferService.GetGlobalData().SectionId, (int)_sectionTablesFilter.Available);
                    break;
                default:
                    break;
            }
        }

        NotifyInfoBarThatFilterSectionTablesClicked();
    }

    /// <summary>
    /// Raises the flag only for the StateHasChanged call and lowers it again when the call returns.
    /// _itemFilter is cleared as well, so the grid drops any text filter.
    /// </summary>
    private void NotifyInfoBarThatFilterSectionTablesClicked()
    {
        _isFilterSectionTablesClicked = true;
   
        _itemFilter = string.Empty;

        StateHasChanged();

        _isFilterSectionTablesClicked = false;
    }

    /// <summary>
    /// Ignores a search text equal to the current one, which avoids an extra render.
    /// </summary>
    public void SearchFilterActionTriggered(string searchFilter)
    {
        if (_itemFilter == searchFilter)
        {
            return;
        }

        _itemFilter = searchFilter;

        StateHasChanged();
    }

    /// <summary>
    /// Returns early when there is no filter to clear.
    /// </summary>
    public void ClearSearchFilterActionTriggered()
    {
        if (string.IsNullOrEmpty(_itemFilter))
        {
            return;
        }

        _itemFilter = string.Empty;

        StateHasChanged();
    }

    /// <summary>
    /// Applies the text search on top of the filtered list as a case-insensitive, current-culture
    /// substring match on TableCode, so "a1" matches "A12" and "TA1". An empty filter returns the
    /// list itself without copying it.
    /// </summary>
    private List<TablesPerSectionViewModel> GetSectionTables()
    {
        return string.IsNullOrEmpty(_itemFilter)
                        ? _tablesPerSectionList
                        : _tablesPerSectionList.FindAll(x => x.TableCode.Contains(_itemFilter, StringComparison.CurrentCultureIgnoreCase));
    }

    #region Layout

    /// <summary>
    /// Builds the page by hand: InfoBar, a section header, a swipeable grid of table tiles with a
    /// fixed filter bar below it, and the confirmation modal. Each sequence number is fixed to one
    /// position in this code, which Blazor's diffing relies on, so a new element needs its own
    /// number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Blazorise.Layout>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(layoutBuilder =>
        {
            layoutBuilder.OpenComponent<InfoBar>(2);
            layoutBuilder.AddComponentParameter(3, "Title", _pageTitle);
            // InfoBar's search events set _itemFilter, and its back and logout events go to this
            // page's handlers.
            layoutBuilder.AddComponentParameter(4, "OnSearchFilterActionTriggered", EventCallback.Factory.Create<string>(this, SearchFilterActionTriggered));
            layoutBuilder.AddComponentParameter(5, "OnClearSearchFilterActionTriggered", EventCallback.Factory.Create(this, ClearSearchFilterActionTriggered));
            layoutBuilder.AddComponentParameter(6, "IsFilterSectionTablesClicked", _isFilterSectionTablesClicked);
            layoutBuilder.AddComponentParameter(7, "IsSearchButtonVisible", true);
            layoutBuilder.AddComponentParameter(8, "IsImmediateSearch", true);
            layoutBuilder.AddComponentParameter(9, "IsBackButtonVisible", true);
            layoutBuilder.AddComponentParameter(10, "IsSettingsVisible", true);
            layoutBuilder.AddComponentParameter(11, "OnLogoutPressed", EventCallback.Factory.Create(this, LogoutClicked));
            layoutBuilder.AddComponentParameter(12, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
            layoutBuilder.CloseComponent();
            layoutBuilder.AddMarkupContent(13, "\n\n    ");

            layoutBuilder.OpenComponent<LayoutHeader>(14);
            layoutBuilder.AddComponentParameter(15, "Class", "item-category-nav__container");
            layoutBuilder.AddAttribute(16, "ChildContent", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenComponent<RestaurantSections>(17);
                // The header starts on the section in GlobalData and reports picks to
                // SectionSelected, the same method swipes use.
                headerBuilder.AddComponentParameter(18, "DefaultSectionId", DataTransferService?.GetGlobalData()?.SectionId);
                headerBuilder.AddComponentParameter(19, "Sections", _sections);
                headerBuilder.AddComponentParameter(20, "OnSectionSelected", EventCallback.Factory.Create<string>(this, SectionSelected));
                headerBuilder.CloseComponent();
            }));
            layoutBuilder.CloseComponent();
            layoutBuilder.AddMarkupContent(21, "\n\n    ");

            layoutBuilder.OpenComponent<Div>(22);
            layoutBuilder.AddComponentParameter(23, "Class", "swipe-area-sections__container");
            layoutBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(swipeContainerBuilder =>
            {
                swipeContainerBuilder.OpenComponent<SwipeArea>(25);
                swipeContainerBuilder.AddComponentParameter(26, "OnSwipe", EventCallback.Factory.Create<SwipeDirection>(this, OnSwipe));
                swipeContainerBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(swipeBuilder =>
                {
                    swipeBuilder.OpenComponent<LayoutContent>(28);
                    swipeBuilder.AddComponentParameter(29, "Padding", Padding.Is0);
                    swipeBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(contentBuilder =>
                    {
                        contentBuilder.OpenComponent<Blazorise.Grid>(31);
                        contentBuilder.AddComponentParameter(32, "Class", "content-items touch-events");
                        contentBuilder.AddComponentParameter(33, "Columns", GridColumns.Are3.OnDesktop.Are2.OnMobile);
                        contentBuilder.AddComponentParameter(34, "Gap", Gap.Is2);
                        contentBuilder.AddComponentParameter(35, "Margin", Margin.Is5.FromBottom);
                        contentBuilder.AddComponentParameter(36, "Padding", Padding.Is5.FromBottom);
                        contentBuilder.AddAttribute(37, "ChildContent", (RenderFragment)(gridBuilder =>
                        {
                            // GetSectionTables runs on each render, so the text search needs no
                            // state besides _itemFilter. The same sequence numbers repeat for
                            // every table because they mark code position, not items.
                            foreach (var sectionTable in GetSectionTables())
                            {
                                gridBuilder.OpenComponent<Column>(38);
                                gridBuilder.AddComponentParameter(39, "Margin", Margin.Is0);
                                gridBuilder.AddAttribute(40, "ChildContent", (RenderFragment)(columnBuilder =>
                                {
                                    columnBuilder.OpenComponent<Blazorise.Animate.Animate>(41);
                                    columnBuilder.AddComponentParameter(42, "Animation", Blazorise.Animate.Animations.ZoomIn);
                                    columnBuilder.AddComponentParameter(43, "DelayMilliseconds", (int?)0);
                                    columnBuilder.AddAttribute(44, "ChildContent", (RenderFragment)(animateBuilder =>
                                    {
                                        animateBuilder.OpenComponent<SectionTable>(45);
                                        animateBuilder.AddComponentParameter(46, "IsDarkTheme", _isDarkTheme);
                                        // Each tile gets its color from GetColor, so a table with
                                        // no Color is drawn white.
                                        animateBuilder.AddComponentParameter(47, "CustomBackgroundColor", GetColor(sectionTable.Color));
                                        animateBuilder.AddComponentParameter(48, "TablePerSection", sectionTable);
                                        // Each tile sends its own view model to
                                        // CallTableSelectionAction when tapped.
                                        animateBuilder.AddComponentParameter(49, "OnTableClicked", EventCallback.Factory.Create<TablesPerSectionViewModel>(this, CallTableSelectionAction));
                                        animateBuilder.CloseComponent();
                                    }));
                                    columnBuilder.CloseComponent();
                                }));
                                gridBuilder.CloseComponent();
                            }
                        }));
                        contentBuilder.CloseComponent();
                        contentBuilder.AddMarkupContent(50, "\n\n                ");

                        contentBuilder.OpenComponent<Div>(51);
                        contentBuilder.AddComponentParameter(52, "Background", Background.Dark);
                        contentBuilder.AddComponentParameter(53, "Class", "filter-section-tables");
                        contentBuilder.AddComponentParameter(54, "Position", Position.Fixed.Bottom.Is0.Start.Is0.End.Is0);
                        contentBuilder.AddComponentParameter(55, "Columns", "GridColumns.Are3");
                        contentBuilder.AddComponentParameter(56, "Gap", Gap.Is0);
                        contentBuilder.AddAttribute(57, "ChildContent", (RenderFragment)(filterBuilder =>
                        {
                            filterBuilder.OpenComponent<Blazorise.Button>(58);
                            // Each button's class comes from _bottomButtonsClasses, so only the
                            // filter clicked last carries the marker class.
                            filterBuilder.AddComponentParameter(59, "Class", _bottomButtonsClasses[_sectionTablesFilter.All]);
                            filterBuilder.AddComponentParameter(60, "TextSize", TextSize.Medium);
                            // Each lambda passes a fixed filter value, so the three buttons share
                            // one handler.
                            filterBuilder.AddComponentParameter(61, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => FilterSectionTablesClicked(_sectionTablesFilter.All)));
                            filterBuilder.AddAttribute(62, "ChildContent", (RenderFragment)(buttonBuilder =>
                            {
                                buttonBuilder.OpenComponent<Strong>(63);
                                buttonBuilder.AddAttribute(64, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(65, StringResources.sAllTables)));
                                buttonBuilder.CloseComponent();
                                buttonBuilder.AddMarkupContent(66, "\n                        ");
                                buttonBuilder.OpenComponent<Blazorise.Span>(67);
                                buttonBuilder.AddComponentParameter(68, "Class", "absolute-number");
                                // The counts show section totals and do not shrink with the active
                                // filter or the text search.
                                buttonBuilder.AddAttribute(69, "ChildContent", (RenderFragment)(countBuilder => countBuilder.AddContent(70, _allTablesCount)));
                                buttonBuilder.CloseComponent();
                            }));
                            filterBuilder.CloseComponent();
                            filterBuilder.AddMarkupContent(71, "\n                    ");

                            filterBuilder.OpenComponent<Blazorise.Button>(72);
                            filterBuilder.AddComponentParameter(73, "Class", _bottomButtonsClasses[_sectionTablesFilter.Reserved]);
                            filterBuilder.AddComponentParameter(74, "TextSize", TextSize.Medium);
                            filterBuilder.AddComponentParameter(75, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => FilterSectionTablesClicked(_sectionTablesFilter.Reserved)));
                            filterBuilder.AddAttribute(76, "ChildContent", (RenderFragment)(buttonBuilder =>
                            {
                                buttonBuilder.OpenComponent<Strong>(77);
                                buttonBuilder.AddAttribute(78, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(79, StringResources.sReservedTables)));
                                buttonBuilder.CloseComponent();
                                buttonBuilder.AddMarkupContent(80, "\n                        ");
                                buttonBuilder.OpenComponent<Blazorise.Span>(81);
                                buttonBuilder.AddComponentParameter(82, "Class", "absolute-number");
                                buttonBuilder.AddAttribute(83, "ChildContent", (RenderFragment)(countBuilder => countBuilder.AddContent(84, _reservedTablesCount)));
                                buttonBuilder.CloseComponent();
                            }));
                            filterBuilder.CloseComponent();
                            filterBuilder.AddMarkupContent(85, "\n                    ");

                            filterBuilder.OpenComponent<Blazorise.Button>(86);
                            filterBuilder.AddComponentParameter(87, "Class", _bottomButtonsClasses[_sectionTablesFilter.Available]);
                            filterBuilder.AddComponentParameter(88, "TextSize", TextSize.Medium);
                            filterBuilder.AddComponentParameter(89, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => FilterSectionTablesClicked(_sectionTablesFilter.Available)));
                            filterBuilder.AddAttribute(90, "ChildContent", (RenderFragment)(buttonBuilder =>
                            {
                                buttonBuilder.OpenComponent<Strong>(91);
                                buttonBuilder.AddAttribute(92, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(93, StringResources.sEmptyTables)));
                                buttonBuilder.CloseComponent();
                                buttonBuilder.AddMarkupContent(94, "\n\n                        ");
                                buttonBuilder.OpenComponent<Blazorise.Span>(95);
                                buttonBuilder.AddComponentParameter(96, "Class", "absolute-number");
                                buttonBuilder.AddAttribute(97, "ChildContent", (RenderFragment)(countBuilder => countBuilder.AddContent(98, _emptyTablesCount)));
                                buttonBuilder.CloseComponent();
                            }));
                            filterBuilder.CloseComponent();
                        }));
                        contentBuilder.CloseComponent();
                    }));
                    swipeBuilder.CloseComponent();
                }));
                swipeContainerBuilder.CloseComponent();
            }));
            layoutBuilder.CloseComponent();
            layoutBuilder.AddMarkupContent(99, "\n    ");

            layoutBuilder.OpenComponent<Modal>(100);
            layoutBuilder.AddAttribute(101, "ChildContent", (RenderFragment)(modalBuilder =>
            {
                modalBuilder.OpenComponent<ModalContent>(102);
                modalBuilder.AddComponentParameter(103, "Centered", true);
                modalBuilder.AddAttribute(104, "ChildContent", (RenderFragment)(modalContentBuilder =>
                {
                    modalContentBuilder.OpenComponent<ModalHeader>(105);
                    modalContentBuilder.AddAttribute(106, "ChildContent", (RenderFragment)(headerBuilder =>
                    {
                        headerBuilder.OpenComponent<ModalTitle>(107);
                        headerBuilder.AddAttribute(108, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(109, _questionModalTitle)));
                        headerBuilder.CloseComponent();
                        headerBuilder.AddMarkupContent(110, "\n                ");
                        headerBuilder.OpenComponent<CloseButton>(111);
                        headerBuilder.CloseComponent();
                    }));
                    modalContentBuilder.CloseComponent();
                    modalContentBuilder.AddMarkupContent(112, "\n            ");

                    modalContentBuilder.OpenComponent<ModalBody>(113);
                    modalContentBuilder.AddAttribute(114, "ChildContent", (RenderFragment)(bodyBuilder =>
                    {
                        bodyBuilder.OpenComponent<Div>(115);
                        bodyBuilder.AddComponentParameter(116, "Flex", Flex.JustifyContent.Center.AlignItems.Center);
                        bodyBuilder.AddComponentParameter(117, "Padding", Padding.Is3);
                        bodyBuilder.AddAttribute(118, "ChildContent", (RenderFragment)(iconBuilder =>
                        {
                            iconBuilder.OpenComponent<Icon>(119);
                            iconBuilder.AddComponentParameter(120, "Name", (IconName)111);
                            iconBuilder.AddComponentParameter(121, "IconSize", (IconSize?)IconSize.x3);
                            iconBuilder.CloseComponent();
                        }));
                        bodyBuilder.CloseComponent();
                        bodyBuilder.AddMarkupContent(122, "\n                ");
                        bodyBuilder.OpenComponent<Paragraph>(123);
                        bodyBuilder.AddComponentParameter(124, "TextAlignment", Blazorise.TextAlignment.Center);
                        bodyBuilder.AddAttribute(125, "ChildContent", (RenderFragment)(paragraphBuilder => paragraphBuilder.AddContent(126, _questionModalContent)));
                        bodyBuilder.CloseComponent();
                    }));
                    modalContentBuilder.CloseComponent();
                    modalContentBuilder.AddMarkupContent(127, "\n            ");

                    modalContentBuilder.OpenComponent<ModalFooter>(128);
                    modalContentBuilder.AddComponentParameter(129, "Flex", Flex.JustifyContent.Center.AlignItems.Center);
                    modalContentBuilder.AddComponentParameter(130, "Gap", Gap.Is3);
                    modalContentBuilder.AddAttribute(131, "ChildContent", (RenderFragment)(footerBuilder =>
                    {
                        footerBuilder.OpenComponent<Blazorise.Button>(132);
                        footerBuilder.AddComponentParameter(133, "Color", Blazorise.Color.Secondary);
                        footerBuilder.AddComponentParameter(134, "Outline", true);
                        // Cancel only hides the modal, through DiscardTransferOrMerge.
                        footerBuilder.AddComponentParameter(135, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, DiscardTransferOrMerge));
                        footerBuilder.AddAttribute(136, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(137, StringResources.sNoCancel)));
                        footerBuilder.CloseComponent();
                        footerBuilder.AddMarkupContent(138, "\n                ");
                        footerBuilder.OpenComponent<Blazorise.Button>(139);
                        footerBuilder.AddComponentParameter(140, "Color", Blazorise.Color.Success);
                        // Confirm runs DoTransferOrMerge on the table stored in
                        // _currentSelectedTable.
                        footerBuilder.AddComponentParameter(141, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, DoTransferOrMerge));
                        footerBuilder.AddAttribute(142, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(143, StringResources.sYesImSure)));
                        footerBuilder.CloseComponent();
                    }));
                    modalContentBuilder.CloseComponent();
                }));
                modalBuilder.CloseComponent();
            }));
            // Captures the modal instance into _questionModalRef, which CallTableSelectionAction
            // and DoTransferOrMerge use to show and hide it. The field stays null until the first
            // render.
            layoutBuilder.AddComponentReferenceCapture(144, value => _questionModalRef = (Modal)value);
            layoutBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    #endregion Layout

    /// <summary>
    /// Members are cast to int when passed to GetTablesForSection, whose switch compares against
    /// the same casts. They also serve as keys of _bottomButtonsClasses.
    /// </summary>
    private enum _sectionTablesFilter
    {
        /// <summary>
        /// All is 0, the default selectedFilter of GetTablesForSection, which keeps the full list.
        /// </summary>
        All = 0,
        Reserved = 1,
        Available = 2
    }
}
