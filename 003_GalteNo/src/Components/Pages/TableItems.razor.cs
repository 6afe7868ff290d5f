/*
 * Runs the order-entry page for one table. On start it loads the current order entry and the
 * session's shared global data, picks the item categories for the section's price list, and shows
 * the chosen category's items as tiles that add or remove order lines through ItemHelper. A footer
 * shows the last touched item and the running total. Tapping the last item opens a modal with
 * specifics, course, alternative unit, price and discount actions; each either edits the order in
 * place or hands the item to another page through the transfer data slot. Server calls send a
 * ServerRequestDto naming the operation, with Args as a positional array. The back button either
 * deletes an empty order or saves it, then returns to the section tables.
 */
using System.Data;
using Blazorise;
using GalteNo.Helpers.Orders;
using GalteNo.Models.Extensions;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Mappers;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using static GalteNo.Shared.Dtos.Server.ActionDto;

namespace GalteNo.Components.Pages;

/// <summary>
/// Routed at /tableItems and needs an authorized user. Most field values set here are placeholders
/// until OnInitializedAsync replaces them from the shared global data service.
/// </summary>
[Authorize]
[Route("/tableItems")]
public class TableItems : ComponentBase
{
    /// <summary>
    /// Each web service's generic argument is the reply type of the operations that use it: a
    /// single item for the alternative-unit price lookup, bool for deleting an empty order, string
    /// for saving, a DataTable for alternative-unit rows, and a category list for reloading
    /// categories.
    /// </summary>
    [Inject] IPylonWebService<PDAItemDto> _pylonWebService { get; set; }
    [Inject] IPylonWebService<bool> _pylonDeleteOrderWebService { get; set; }
    [Inject] IPylonWebService<string> _pyloSaveOrderWebService { get; set; }
    [Inject] IPylonWebService<DataTable> _pylonAlterMUWebService { get; set; }
    /// <summary>
    /// Shared across pages: GetGlobalData carries table, section, seat, cover and category state,
    /// and SetTransferData hands one object to the next page. Several handlers call GetGlobalData
    /// again instead of using the _globalData field.
    /// </summary>
    [Inject] protected IGlobalDataService DataTransferService { get; set; }
    [Inject] protected ICustomNavigationManager Navigation { get; set; }
    [Inject] ILoginSettingsService _loginSettingsService { get; set; }
    [Inject] IPylonWebService<List<PDACategoryDto>> _pylonItemsWebService { get; set; }
    [Inject] IJSRuntime _jsRuntime { get; set; }
    
 
    /// <summary>
    /// _itemsList holds the raw items of the selected category. _itemsViewModelList is what the
    /// grid renders, and while a search filter is active it holds matches from every category
    /// instead.
    /// </summary>
    List<PDAItemDto> _itemsList = [];
    List<ItemViewModel> _itemsViewModelList = [];

    public Background BackgroundColor { get; set; } = Background.Primary;
    /// <summary>
    /// Overwritten in OnInitializedAsync from the login settings and passed to every Item tile.
    /// </summary>
    bool _useItemsAsList = true;

    /// <summary>
    /// Replaced in OnInitializedAsync by the shared order entry. Its order lines are changed in
    /// place by ItemHelper and by the tiles.
    /// </summary>
    PDAOrderEntryViewModel _currentPdaOrderEntry = new PDAOrderEntryViewModel();
    InitialDataDto _initialDataDto = new InitialDataDto();
    /// <summary>
    /// The item that the footer and the last-item modal work on. ItemAdd sets it through a ref
    /// argument and OnItemRemove clears it. OnInitializedAsync restores it from the transfer slot,
    /// and anything there that is not an ItemViewModel gives null.
    /// </summary>
    ItemViewModel _lastInsertedItem;
    string _tableNo;
    /// <summary>
    /// Filled by LoadAlterMU and rendered as one button per row in the alternative-unit modal.
    /// </summary>
    List<AlterMUVIewModel> _alterMUList = [];
    List<CourseViewModel> _courseListViewModel = [];
    /// <summary>
    /// These references are assigned by the reference captures in the Build methods, so they stay
    /// null until the first render. Any Show or Hide call needs that render to have happened.
    /// </summary>
    Modal _modalRef;
    Modal _coursesModalRef;

    Modal _alterMUModalRef;
    Offcanvas _offcanvasRef;
    /// <summary>
    /// Copied from global data when the seat button is pressed. While it is null no seat buttons
    /// render; a value n renders n + 1 buttons numbered 0 to n.
    /// </summary>
    int? _covers = null;
    string _selectedSeatClass = "table-items__seat-number active";
    string _nonSlectedSeatClass = "table-items__seat-number";
    /// <summary>
    /// The last search text applied. Empty means the grid shows the selected category.
    /// </summary>
    string _itemFilter = string.Empty;

    GlobalData _globalData = new GlobalData();
    /// <summary>
    /// The setup row whose SectionId matches the session's section, or null when none matches. It
    /// supplies the cached categories and the price lists used by SetAlterMU.
    /// </summary>
    SectionsSetupDto _sectionSetup;
    
        
    /// <summary>
    /// The categories shown in the header. Every list lookup, swipe and search on the page runs
    /// over this list.
    /// </summary>
    List<PDACategoryDto> _categories = [];

    /// <summary>
    /// Disables the discount button in the last-item modal.
    /// </summary>
    bool lineDiscountNoVisible;
    
    /// <summary>
    /// Order matters here: _initialDataDto and _sectionSetup must be set before
    /// SetCategoriesByPriceList, whose cached branch reads _sectionSetup.PDACategories. The
    /// categories must be loaded before a category is chosen and its items are read.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _currentPdaOrderEntry = DataTransferService.GetCurrentOrderEntryViewModel();
        // Recomputed at once so the footer total is current on the first render.
        _currentPdaOrderEntry.CalculateOrderTotal();
        _globalData = DataTransferService.GetGlobalData();
        _tableNo = _globalData.TableNo;
        _initialDataDto = _globalData.InitialDataDto;
        // Converted once. The courses modal renders from this list on every render.
        _courseListViewModel = _initialDataDto.CoursesList.ToCoursesListViewModel();
        var sectionID = _globalData.SectionId;
        _sectionSetup =  _initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(sectionID));
        _lastInsertedItem = DataTransferService.GetTransferData(true) as ItemViewModel;

        // True only when a LineDiscount action exists for this section and its IsVisible is
        // 0. A null action list or a missing entry leaves it false, which keeps the discount
        // button enabled.
        lineDiscountNoVisible = _initialDataDto.PdaRestActionsList?.FirstOrDefault(s => s.RsssID.Equals(sectionID) && s.PdaAction.Equals(PDARestActionsEnum.LineDiscount))?.IsVisible == 0;
        // Lines added from this page start at seat 0 until another seat is picked in the
        // offcanvas.
        _globalData.SelectedLineSeat = 0;
        
        ResponseResult<LoginSettingsDto> loginSettings = await _loginSettingsService.GetLoginSettingsAsync();
        // Picks the tile layout passed to each Item component.
        _useItemsAsList = loginSettings.Data.UseItemList;
        // _categories[0] below is read whenever no category was selected earlier. A failed reload
        // has shown its error and left no categories, and the page then shows none.
        await SetCategoriesByPriceList();
        if (_categories.Count == 0)
            return;

        // A category ID already in the shared global data is kept, so the page reopens on the
        // category used before. Otherwise the first loaded category is chosen.
        if (string.IsNullOrEmpty(_globalData.SelectedCategoryID))
        {
            _globalData.SelectedCategoryID = _categories[0].Id;
        }
        
        // Needs SelectedCategoryID to match a loaded category, because GetItemsForCategory uses
        // First, which throws when nothing matches.
        await GetItemsForCategory();
    }

    /// <summary>
    /// Handles the info bar's back button. Neither server reply is checked, so navigation to
    /// /sectionTables always follows the request.
    /// </summary>
    async Task BackButtonPressed()
    {
        GlobalData globalData = DataTransferService.GetGlobalData();
        // An order with no lines is asked to be deleted. Otherwise the whole entry is sent with
        // the initial data, section, cashier and a trailing true to the save operation.
        if (_currentPdaOrderEntry.OrderLines.Count == 0)
        {
            var serverArgsDelete = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "DeleteEmptyOrderPDANew",
                Args = [_currentPdaOrderEntry, _initialDataDto, globalData.SectionId, globalData.CashierId]
            };

            await _pylonDeleteOrderWebService.ServerRequest(serverArgsDelete);
        }
        else
        {
            var serverArgs = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetOrCreateRetEntry",
                Args = [_currentPdaOrderEntry, _initialDataDto, globalData.SectionId, globalData.CashierId, true]
            };

            await _pyloSaveOrderWebService.ServerRequest(serverArgs);
        }

        await Navigation.NavigateTo("/sectionTables");
    }

    /// <summary>
    /// Called after every change to the order lines, so the footer total and the tiles render from
    /// the updated entry.
    /// </summary>
    void CalculateTotal()
    {
        _currentPdaOrderEntry.CalculateOrderTotal();
        StateHasChanged();
    }
    
    /// <summary>
    /// Passes the last item through the transfer slot, which the specifics page can read. The
    /// target route carries the item's Id.
    /// </summary>
    async Task ItemSpecificsClicked()
    {
        DataTransferService.SetTransferData(_lastInsertedItem);
        await Navigation.NavigateTo($"/itemSpecifics/" + _lastInsertedItem.Id);
        await HideMainModal();
        
    }
    
    /// <summary>
    /// The modal's minus button only lowers a quantity that is above 1. For example, 3 becomes 2
    /// and 1 stays 1. Taking a line to zero goes through the tile's minus (OnItemRemove). The
    /// quantity is checked on the argument, but the change is made on _lastInsertedItem; the modal
    /// passes that same field as the argument.
    /// </summary>
    void OnQuanityMinus(ItemViewModel item)
    {
        if (item.Quantity == 0 || item.Quantity == 1)
        {
            return;
        }
        
        ItemHelper.QuanityMinus(_currentPdaOrderEntry, _lastInsertedItem);

        CalculateTotal();
    }

    /// <summary>
    /// No upper limit is checked here; each press adds one through ItemHelper and recomputes the
    /// total.
    /// </summary>
    void OnQuanityPlus()
    {
        ItemHelper.QuanityPlus(_currentPdaOrderEntry, _lastInsertedItem);
        CalculateTotal();
    }

    /// <summary>
    /// Runs from a tile's minus button. An item whose Price text is exactly "0" is ignored; only
    /// that exact string matches.
    /// </summary>
    void OnItemRemove(ItemViewModel item)
    {
        if (item.Price == "0")
        {
            return;
        }

        // With two or more lines for the same item the page cannot tell which line to reduce, so
        // it sends the user to the removeOrderItem page with the item Id instead.
        if (_currentPdaOrderEntry.OrderLines.Where(x => x.ItemID == item.Id).Count() > 1)
        {
            Navigation.NavigateTo($"removeOrderItem/{item.Id}");
            return;
        }
        
        // With a single matching line its AQty drops by one: 2 becomes 1 and the line stays, 1
        // becomes 0 and the line is deleted. When no line matches, the order is left unchanged.
        var itemEntry = _currentPdaOrderEntry.OrderLines.FirstOrDefault(x => x.ItemID.Equals(item.Id));

        if (itemEntry != null)
        {
            itemEntry.AQty--;
            if (itemEntry.AQty == 0)
            {
                ItemHelper.DeleteLineItem(_currentPdaOrderEntry, itemEntry);
            }
        }

        // Cleared in every case that gets this far, so the footer goes blank and LastItemClicked
        // does nothing until another item is added.
        _lastInsertedItem = null;

        CalculateTotal();
    }

    /// <summary>
    /// Moves one category per swipe: left to right goes to the previous category and right to left
    /// to the next, stopping at either end. With four categories, a left-to-right swipe at index 0
    /// or a right-to-left swipe at index 3 returns early, and a right-to-left swipe at index 1
    /// selects index 2.
    /// </summary>
    async void OnSwipe(SwipeDirection swipeDirection)
    {
        var currentCategoryIndex = _categories.FindIndex(x => x.Id.Equals(_globalData.SelectedCategoryID));

        // A selected ID that is not in the current category list stops the swipe.
        if (currentCategoryIndex == -1)
        {
            return;
        }
        
        if (swipeDirection == SwipeDirection.LeftToRight)
        {
            if (currentCategoryIndex - 1 < 0)
            {
                return;
            }

            await CategorySelected(_categories[--currentCategoryIndex]);
            
        }
        else if (swipeDirection == SwipeDirection.RightToLeft)
        {
            if (currentCategoryIndex + 1 > _categories.Count -1)
            {
                return;
            }

            await CategorySelected(_categories[++currentCategoryIndex]);
        }
        
        StateHasChanged();
        // The JavaScript function "init" receives the new index. For a direction other than the
        // two handled, it gets the unchanged index.
        await _jsRuntime.InvokeVoidAsync("init", currentCategoryIndex);
    }

    /// <summary>
    /// The new line takes the seat held in global data. ItemAdd may replace _lastInsertedItem
    /// through the ref argument, so the checks below read the item that was just added.
    /// </summary>
    async Task OnItemAdd(ItemViewModel item)
    {
        int seat = Convert.ToInt32(DataTransferService.GetGlobalData().SelectedLineSeat);
        ItemHelper.ItemAdd(item, _currentPdaOrderEntry, ref _lastInsertedItem, seat);
        CalculateTotal();

        // An item flagged SALALTERMUPRICE = 1 that has no MsntID yet needs a unit choice. The rows
        // are loaded and the alternative-unit modal opens, and OnAlterMUModelClosing keeps it open
        // until a MsntID is set.
        if (item.SALALTERMUPRICE == 1 && string.IsNullOrEmpty(item.MsntID))
        {
            await LoadAlterMU(item.Id);
            await _alterMUModalRef.Show();
        }
        
        // An item flagged AutoSpecs = 1 goes straight to the specifics page, handed over through
        // the transfer slot as in ItemSpecificsClicked. Both checks can apply to one item, in this
        // order.
        if (item.AutoSpecs == 1)
        {
            
            DataTransferService.SetTransferData(_lastInsertedItem);
            await Navigation.NavigateTo($"/itemSpecifics/" + _lastInsertedItem.Id);
        }
        
    }

    /// <summary>
    /// Wired to the alternative-unit modal's Closing event. Closing is cancelled while the last
    /// item has no MsntID, and a null last item also counts as empty, so a unit must be chosen
    /// first.
    /// </summary>
    Task OnAlterMUModelClosing(ModalClosingEventArgs e)
    {
        if (string.IsNullOrEmpty(_lastInsertedItem?.MsntID))
        {
            e.Cancel = true;
        }
        else
        {
            e.Cancel = false;
        }
        
        return Task.CompletedTask;
    }
    
    async Task ShowMainModal() 
    {
        await _modalRef.Show();
    }

    async Task HideMainModal()
    {
        await _modalRef.Hide();
    }

    async Task LastItemClicked()
    {
       // After a removal there is no last item for the modal's actions to work on.
       if (_lastInsertedItem == null)
           return;
       await ShowMainModal();
    }

    /// <summary>
    /// An empty order keeps the user on this page. Otherwise the seat is reset to 0 before opening
    /// /tableOrder.
    /// </summary>
    Task OrderTotalClicked()
    {
        if (_currentPdaOrderEntry.OrderLines.Count == 0)
        {
            return Task.CompletedTask;
        }
        
        DataTransferService.GetGlobalData().SelectedLineSeat = 0;

        Navigation.NavigateTo("/tableOrder");

        return Task.CompletedTask;
    }

    /// <summary>
    /// Returns a completed Task so it can be awaited like the other handlers. It replaces the grid
    /// with the selected category's items and throws when the selected ID is not in _categories.
    /// </summary>
    Task GetItemsForCategory()
    {
        _itemsList = _categories.First(x => x.Id.Equals(_globalData.SelectedCategoryID)).Items;
        _itemsViewModelList = _itemsList.ToItemViewModelList();
        return Task.CompletedTask;
    }

    /// <summary>
    /// The section's price list is DefaultPriceListId, or DefaultSeriesPriceListId when that is
    /// empty. If the order already carries a different price list, the categories are fetched from
    /// the server for the order's price list; otherwise the section's cached categories are used.
    /// For example, with section default A: an order on B triggers a fetch, and an order on A or
    /// with no price list uses the cache.
    /// </summary>
    async Task SetCategoriesByPriceList()
    {
        var sectionID = DataTransferService.GetGlobalData().SectionId;
        SectionsSetupDto sectionSetup =  _initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(sectionID));
        var priceListToUse = string.Empty;
        
        if (string.IsNullOrEmpty(sectionSetup.DefaultPriceListId))
        {
            priceListToUse = sectionSetup.DefaultSeriesPriceListId;
        }
        else
        {
            priceListToUse = sectionSetup.DefaultPriceListId;
        }

        if (!string.IsNullOrEmpty(_currentPdaOrderEntry.PricelistID) && _currentPdaOrderEntry.PricelistID != priceListToUse)
        {
            var serverArgs = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetCategoriesAndItems",
                Args = [sectionID, _initialDataDto.PDARoleId, sectionSetup.BUId, sectionSetup.CategoryId, _currentPdaOrderEntry.PricelistID, sectionSetup.RequiredBU, _initialDataDto.RestaurantParams.ForbidItemSell, sectionSetup.DefaultRestDcsrTypeId]
            };

            var result = await _pylonItemsWebService.ServerRequest(serverArgs);

            // On a failed request _categories keeps its previous contents, which at start is the
            // empty list.
            if (result.Success)
            {
                _categories = result.Data;
            }
        }
        else
        {
            _categories = _sectionSetup.PDACategories;
        }
    }
    
    /// <summary>
    /// Expects a lowercase filter, because only item names are lowercased here. Matching is by
    /// substring: "cof" matches both "Coffee" and "Irish Coffee". Categories are scanned in order,
    /// so an item listed in two categories appears twice.
    /// </summary>
    void SearchItemOnAllCategories(string searchFilter)
    {
        _itemsViewModelList = new List<ItemViewModel>();
        foreach (PDACategoryDto category in _categories)
        {
            List<PDAItemDto> itemsList = category.Items.Where(x => x.Name.ToLower().Contains(searchFilter)).ToList();
            if (itemsList.Count > 0)
            {
                _itemsViewModelList.AddRange(itemsList.ToItemViewModelList());
            }
        }
        
    }

    /// <summary>
    /// Stores the choice in the shared global data, so it outlives this page, then reloads the grid
    /// from that category.
    /// </summary>
    async Task CategorySelected(PDACategoryDto categoryItem)
    {
        _globalData.SelectedCategoryID = categoryItem.Id;
        await GetItemsForCategory();
    }

    /// <summary>
    /// Swaps the last-item modal for the courses modal.
    /// </summary>
    async Task CourcesClicked()
    {
        await HideMainModal();
        await _coursesModalRef.Show();
    }

    /// <summary>
    /// Sets the last item's line to the chosen course, then closes the modal. The course buttons
    /// use the success color for the course the last item already has.
    /// </summary>
    async Task SetCource(string courseID)
    {
        ItemHelper.SetLineCourse(_currentPdaOrderEntry, _lastInsertedItem, courseID);
        await _coursesModalRef.Hide();
    }

    /// <summary>
    /// Opens the alternative-unit modal only when rows exist. With none, the last-item modal stays
    /// open.
    /// </summary>
    async Task AlterMUClicked(string itemID)
    {
        await LoadAlterMU(itemID);
        
        if (_alterMUList.Count > 0)
        {
            await HideMainModal();
            await _alterMUModalRef.Show();
        }

    }

    /// <summary>
    /// On success the DataTable rows are mapped onto AlterMUVIewModel objects by
    /// PylonPropertyMapper. On failure _alterMUList is left as it was.
    /// </summary>
    async Task LoadAlterMU(string itemID)
    {
        var serverArgs = new ServerRequestDto()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "GetItemAlterInfos",
            Args = [itemID]
        };

        var result = await _pylonAlterMUWebService.ServerRequest(serverArgs);

        if (result.Success)
        {
            PylonPropertyMapper<AlterMUVIewModel> pm = new PylonPropertyMapper<AlterMUVIewModel>();
            _alterMUList = pm.MapTable(result.Data).ToList();
        }
    }

    /// <summary>
    /// Fetches the last item priced for the chosen unit and applies it to the order line. The price
    /// list follows the same rule as SetCategoriesByPriceList but comes only from the section
    /// setup, not from the order. The modal is hidden whether or not the request succeeded.
    /// </summary>
    async Task SetAlterMU(AlterMUVIewModel alterMUViewModel)
    {

        var priceListId = string.IsNullOrEmpty(_sectionSetup.DefaultPriceListId) 
            ? _sectionSetup.DefaultSeriesPriceListId 
            : _sectionSetup.DefaultPriceListId;
        
        var globalData = DataTransferService.GetGlobalData();

        var serverArgs = new ServerRequestDto()
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "GetPDASingleItemItem",
            Args = [_lastInsertedItem.Id, _sectionSetup.BUId, globalData.SectionId, priceListId,  _initialDataDto.RestaurantParams.ForbidItemSell, _sectionSetup.DefaultRestDcsrTypeId, alterMUViewModel.MsntID]
        };

        var result = await _pylonWebService.ServerRequest(serverArgs);

        if (result.Success)
        {
            ItemViewModel iem = result.Data.ToItemSingleViewModel();
            // A conversion that yields null leaves the line and the total unchanged.
            if (iem != null)
            {
                ItemHelper.SetLineAlterMU(_currentPdaOrderEntry,_lastInsertedItem ,alterMUViewModel, iem);
                CalculateTotal();
            }
        }

        await _alterMUModalRef.Hide();
    }

    /// <summary>
    /// The change-price page receives the last item through the transfer slot.
    /// </summary>
    async Task ChangePriceClicked()
    {
        DataTransferService.SetTransferData(_lastInsertedItem);
        await Navigation.NavigateTo("/changeItemPrice");
    }

    /// <summary>
    /// The discount page receives the last item through the transfer slot.
    /// </summary>
    async Task ItemDiscountClicked()
    {
        DataTransferService.SetTransferData(_lastInsertedItem);
        await Navigation.NavigateTo("/setItemDiscount");
    }

    /// <summary>
    /// Reads the cover count before showing the offcanvas, so the seat buttons render from the
    /// current count.
    /// </summary>
    void SeatPressed()
    {
        _covers = DataTransferService.GetGlobalData().Covers;
        ShowOffcanvas();
    }

    Task ShowOffcanvas()
    {
        return _offcanvasRef.Show();
    }
    
    Task HideOffcanvas()
    {
        return _offcanvasRef.Hide();
    }
    
    /// <summary>
    /// The chosen seat is stored in global data, where OnItemAdd reads it for the next line added.
    /// </summary>
    void SeatNumberClicked(int selectedSeat)
    {
        DataTransferService.GetGlobalData().SelectedLineSeat = selectedSeat;

        HideOffcanvas();
    }

    /// <summary>
    /// Called by the info bar. Repeating the current text does nothing. Empty text returns to the
    /// selected category; any other text is lowercased and searched across every category. For
    /// example, "Cof" searches for "cof", and clearing it later restores the category view.
    /// </summary>
    public async Task SearchFilterActionTriggered(string searchFilter)
    {
        if (searchFilter == _itemFilter)
        {
            return;
        }

        _itemFilter = searchFilter;
        
        if (string.IsNullOrEmpty(searchFilter))
        {
            await GetItemsForCategory();
        }
        else
        {
            SearchItemOnAllCategories(searchFilter.ToLower());
        }
        
        StateHasChanged();
    }

    /// <summary>
    /// Clearing an already-empty filter does nothing. Otherwise the grid returns to the selected
    /// category's items.
    /// </summary>
    public async Task ClearSearchFilterActionTriggered()
    {
        if (string.IsNullOrEmpty(_itemFilter))
        {
            return;
        }
        
        _itemFilter = string.Empty;
        await GetItemsForCategory();
        StateHasChanged();
    }

    /// <summary>
    /// The section builders run inside one child-content fragment with hard-coded, non-overlapping
    /// sequence numbers (starting at 2, 12, 20, 45, 78, 220, 269 and 319). Blazor's diffing matches
    /// frames between renders by these numbers, so new frames need numbers of their own that do not
    /// change from render to render.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Blazorise.Layout>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(layout =>
        {
            BuildInfoBar(layout);
            BuildCategoriesHeader(layout);
            BuildItemsArea(layout);
            BuildOrderFooter(layout);
            BuildLastItemModal(layout);
            BuildCoursesModal(layout);
            BuildAlterMUModal(layout);
            BuildSeatsOffcanvas(layout);
        }));
        builder.CloseComponent();
    }

    void BuildInfoBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InfoBar>(2);
        // The title is filled with the table number and the order number.
        builder.AddComponentParameter(3, "Title", string.Format(StringResources.sTableOrderTitle, _tableNo, _currentPdaOrderEntry.OrderNo));
        builder.AddComponentParameter(4, "OnSearchFilterActionTriggered", EventCallback.Factory.Create<string>(this, SearchFilterActionTriggered));
        builder.AddComponentParameter(5, "OnClearSearchFilterActionTriggered", EventCallback.Factory.Create(this, ClearSearchFilterActionTriggered));
        builder.AddComponentParameter(6, "IsSearchButtonVisible", true);
        builder.AddComponentParameter(7, "IsBackButtonVisible", true);
        builder.AddComponentParameter(8, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
        builder.AddComponentParameter(9, "IsSeatVisible", true);
        builder.AddComponentParameter(10, "OnSeatPressed", EventCallback.Factory.Create(this, SeatPressed));
        builder.CloseComponent();
    }

    void BuildCategoriesHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<LayoutHeader>(12);
        builder.AddComponentParameter(13, "Class", "item-category-nav__container");
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<ItemCategories>(15);
            // Passes the current selection and the full list. A new selection comes back through
            // CategorySelected.
            header.AddComponentParameter(16, "SelectedCategoryId", _globalData.SelectedCategoryID);
            header.AddComponentParameter(17, "OnCategorySelected", EventCallback.Factory.Create<PDACategoryDto>(this, CategorySelected));
            header.AddComponentParameter(18, "CategoryList", _categories);
            header.CloseComponent();
        }));
        builder.CloseComponent();
    }

    void BuildItemsArea(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Div>(20);
        builder.AddComponentParameter(21, "Class", "swipe-area-tables__container");
        builder.AddAttribute(22, "ChildContent", (RenderFragment)(swipeContainer =>
        {
            swipeContainer.OpenComponent<SwipeArea>(23);
            swipeContainer.AddComponentParameter(24, "OnSwipe", EventCallback.Factory.Create<SwipeDirection>(this, OnSwipe));
            swipeContainer.AddAttribute(25, "ChildContent", (RenderFragment)(swipeArea =>
            {
                swipeArea.OpenComponent<LayoutContent>(26);
                swipeArea.AddComponentParameter(27, "Margin", Margin.Is5.FromBottom);
                swipeArea.AddComponentParameter(28, "Padding", Padding.Is0.FromTop);
                swipeArea.AddAttribute(29, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<Grid>(30);
                    content.AddComponentParameter(31, "Class", "padding-bottom");
                    content.AddComponentParameter(32, "Gap", Gap.Is2);
                    content.AddAttribute(33, "ChildContent", (RenderFragment)(grid =>
                    {
                        // One column per view model, with no key set, so tiles are matched by
                        // position when the list changes. Each tile's minus calls OnItemRemove and
                        // its plus calls OnItemAdd, and each tile receives the whole order entry.
                        foreach (ItemViewModel item in _itemsViewModelList)
                        {
                            grid.OpenComponent<Column>(34);
                            // Sizes of 3, 4 and 6 out of 12 columns give 4 tiles per row on
                            // desktop, 3 on tablet and 2 on mobile.
                            grid.AddComponentParameter(35, "ColumnSize", ColumnSize.Is3.OnDesktop.Is4.OnTablet.Is6.OnMobile);
                            grid.AddAttribute(36, "ChildContent", (RenderFragment)(column =>
                            {
                                column.OpenComponent<Item>(37);
                                column.AddComponentParameter(38, "UseItemList", _useItemsAsList);
                                column.AddComponentParameter(39, "BackgroundColor", BackgroundColor);
                                column.AddComponentParameter(40, "ItemViewModel", item);
                                column.AddComponentParameter(41, "OnQuantityMinus", EventCallback.Factory.Create<ItemViewModel>(this, OnItemRemove));
                                column.AddComponentParameter(42, "OnQuantityPlus", EventCallback.Factory.Create<ItemViewModel>(this, OnItemAdd));
                                column.AddComponentParameter(43, "CurrentPDAOrderEntry", _currentPdaOrderEntry);
                                column.CloseComponent();
                            }));
                            grid.CloseComponent();
                        }
                    }));
                    content.CloseComponent();
                }));
                swipeArea.CloseComponent();
            }));
            swipeContainer.CloseComponent();
        }));
        builder.CloseComponent();
    }

    void BuildOrderFooter(RenderTreeBuilder builder)
    {
        builder.OpenComponent<LayoutFooter>(45);
        builder.AddComponentParameter(46, "TextAlignment", TextAlignment.Center);
        builder.AddComponentParameter(47, "Position", Position.Fixed.Bottom.Is0.Start.Is0.End.Is0);
        builder.AddComponentParameter(48, "Class", "order-info__container");
        builder.AddAttribute(49, "ChildContent", (RenderFragment)(footer =>
        {
            footer.OpenComponent<Row>(50);
            footer.AddAttribute(51, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<Text>(52);
                row.AddComponentParameter(53, "TextWeight", TextWeight.Bold);
                row.AddComponentParameter(54, "TextColor", TextColor.Primary);
                row.AddComponentParameter(55, "TextAlignment", TextAlignment.Center);
                row.AddComponentParameter(56, "Background", Background.Warning);
                // Clicking the last-item text opens the modal through LastItemClicked.
                row.AddComponentParameter(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LastItemClicked));
                row.AddComponentParameter(58, "Class", "order-single-item");
                row.AddAttribute(59, "ChildContent", (RenderFragment)(lastItem =>
                {
                    // With no last item the strip still renders, but empty.
                    if (_lastInsertedItem == null)
                    {
                        lastItem.AddContent(60, string.Empty);
                        return;
                    }

                    lastItem.OpenElement(61, "span");
                    // The resource format is filled with the item's name, price text and quantity.
                    lastItem.AddContent(62, string.Format(StringResources.sLastItemInfo, _lastInsertedItem.Name, _lastInsertedItem.Price, _lastInsertedItem.Quantity));
                    lastItem.AddContent(63, "  ");
                    lastItem.OpenComponent<Icon>(64);
                    lastItem.AddComponentParameter(65, "Name", (IconName)207);
                    lastItem.CloseComponent();
                    lastItem.CloseElement();
                }));
                row.CloseComponent();

                row.OpenComponent<Button>(67);
                row.AddComponentParameter(68, "TextWeight", TextWeight.Light);
                row.AddComponentParameter(69, "Color", Color.Success);
                row.AddComponentParameter(70, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OrderTotalClicked));
                row.AddComponentParameter(71, "Class", "order-total-item");
                row.AddAttribute(72, "ChildContent", (RenderFragment)(total =>
                {
                    // RunTotal is formatted to two decimals. A null total passes null to
                    // string.Format, which renders it as empty text.
                    total.AddContent(73, string.Format(StringResources.sOrderTotal, _currentPdaOrderEntry.RunTotal?.ToString("0.00")));
                    total.AddContent(74, " ");
                    total.OpenComponent<Icon>(75);
                    total.AddComponentParameter(76, "Name", (IconName)108);
                    total.CloseComponent();
                }));
                row.CloseComponent();
            }));
            footer.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the last-item modal: the item's name with minus and plus quantity controls, then a
    /// three-column grid of five action buttons. Its reference is captured into _modalRef.
    /// </summary>
    void BuildLastItemModal(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(78);
        builder.AddComponentParameter(79, "Animated", false);
        builder.AddAttribute(80, "ChildContent", (RenderFragment)(modal =>
        {
            modal.OpenComponent<ModalContent>(81);
            modal.AddComponentParameter(82, "Class", "modal--up");
            modal.AddComponentParameter(83, "Background", Background.Light);
            modal.AddComponentParameter(84, "TextColor", TextColor.Primary);
            modal.AddComponentParameter(85, "Centered", true);
            modal.AddAttribute(86, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ModalHeader>(87);
                content.AddComponentParameter(88, "Padding", Padding.Is4.FromEnd);
                content.AddAttribute(89, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<ModalTitle>(90);
                    header.AddAttribute(91, "ChildContent", (RenderFragment)(title =>
                    {
                        title.OpenComponent<Div>(92);
                        title.AddComponentParameter(93, "Class", "edit-order__container");
                        title.AddComponentParameter(94, "Flex", Flex.JustifyContent.Start);
                        title.AddAttribute(95, "ChildContent", (RenderFragment)(container =>
                        {
                            container.OpenComponent<Div>(96);
                            container.AddComponentParameter(97, "Class", "text-item-name");
                            container.AddComponentParameter(98, "Padding", Padding.Is2);
                            container.AddAttribute(99, "ChildContent", (RenderFragment)(itemName => itemName.AddContent(100, _lastInsertedItem?.Name)));
                            container.CloseComponent();

                            container.OpenComponent<Div>(102);
                            container.AddComponentParameter(103, "Background", Background.Light);
                            container.AddComponentParameter(104, "TextColor", TextColor.Primary);
                            container.AddComponentParameter(105, "Display", Display.Flex);
                            container.AddComponentParameter(106, "Class", "button-quantity__container");
                            container.AddAttribute(107, "ChildContent", (RenderFragment)(quantity =>
                            {
                                quantity.OpenComponent<Div>(108);
                                quantity.AddComponentParameter(109, "Class", "button-minus__container");
                                quantity.AddComponentParameter(110, "Padding", Padding.Is2);
                                quantity.AddAttribute(111, "ChildContent", (RenderFragment)(minus =>
                                {
                                    minus.OpenComponent<Button>(112);
                                    minus.AddComponentParameter(113, "Class", "button-minus");
                                    // The lambdas read _lastInsertedItem when clicked, not when
                                    // rendered, so they act on whatever item is current at that
                                    // moment.
                                    minus.AddComponentParameter(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnQuanityMinus(_lastInsertedItem)));
                                    minus.AddAttribute(115, "ChildContent", (RenderFragment)(minusSign => minusSign.AddContent(116, "-")));
                                    minus.CloseComponent();
                                }));
                                quantity.CloseComponent();

                                quantity.OpenComponent<Div>(118);
                                quantity.AddComponentParameter(119, "Class", "text-quantity__container");
                                quantity.AddComponentParameter(120, "Padding", Padding.Is2);
                                quantity.AddAttribute(121, "ChildContent", (RenderFragment)(quantityContainer =>
                                {
                                    quantityContainer.OpenComponent<Text>(122);
                                    quantityContainer.AddAttribute(123, "ChildContent", (RenderFragment)(quantityText => quantityText.AddContent(124, _lastInsertedItem?.Quantity)));
                                    quantityContainer.CloseComponent();
                                }));
                                quantity.CloseComponent();

                                quantity.OpenComponent<Div>(126);
                                quantity.AddComponentParameter(127, "Class", "button-plus__container");
                                quantity.AddComponentParameter(128, "Padding", Padding.Is2);
                                quantity.AddAttribute(129, "ChildContent", (RenderFragment)(plus =>
                                {
                                    plus.OpenComponent<Button>(130);
                                    plus.AddComponentParameter(131, "Class", "button-plus");
                                    plus.AddComponentParameter(132, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnQuanityPlus()));
                                    plus.AddAttribute(133, "ChildContent", (RenderFragment)(plusSign => plusSign.AddContent(134, "+")));
                                    plus.CloseComponent();
                                }));
                                quantity.CloseComponent();
                            }));
                            container.CloseComponent();
                        }));
                        title.CloseComponent();
                    }));
                    header.CloseComponent();

                    header.OpenComponent<CloseButton>(136);
                    header.AddComponentParameter(137, "TextColor", TextColor.Primary);
                    header.CloseComponent();
                }));
                content.CloseComponent();

                content.OpenComponent<ModalBody>(139);
                content.AddAttribute(140, "ChildContent", (RenderFragment)(body =>
                {
                    body.OpenComponent<Grid>(141);
                    body.AddComponentParameter(142, "Columns", GridColumns.Are3);
                    body.AddComponentParameter(143, "Gap", Gap.Is1);
                    body.AddAttribute(144, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<Button>(145);
                        grid.AddComponentParameter(146, "Color", Color.Primary);
                        grid.AddComponentParameter(147, "Padding", Padding.Is2);
                        grid.AddComponentParameter(148, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, ItemSpecificsClicked));
                        grid.AddComponentParameter(149, "Class", "item-specifics-edit-button");
                        grid.AddAttribute(150, "ChildContent", (RenderFragment)(button =>
                        {
                            button.OpenComponent<Row>(151);
                            button.AddComponentParameter(152, "Style", "margin:1px;text-align:center;");
                            button.AddAttribute(153, "ChildContent", (RenderFragment)(row =>
                            {
                                row.OpenComponent<Column>(154);
                                row.AddComponentParameter(155, "ColumnSize", ColumnSize.Is12.OnMobile.Is12.OnDesktop);
                                row.AddAttribute(156, "ChildContent", (RenderFragment)(column => BuildCenteredText(column, StringResources.sItemSpecifics)));
                                row.CloseComponent();
                            }));
                            button.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<Button>(162);
                        grid.AddComponentParameter(163, "Color", Color.Primary);
                        grid.AddComponentParameter(164, "Padding", Padding.Is2);
                        grid.AddComponentParameter(165, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, CourcesClicked));
                        grid.AddComponentParameter(166, "Class", "item-specifics-edit-button");
                        grid.AddAttribute(167, "ChildContent", (RenderFragment)(button => BuildButtonRow(button, "margin:1px;text-align:center;", StringResources.sCourse)));
                        grid.CloseComponent();

                        grid.OpenComponent<Button>(176);
                        grid.AddComponentParameter(177, "Color", Color.Primary);
                        // The Id is read at click time, so a null last item passes a null Id to
                        // AlterMUClicked.
                        grid.AddComponentParameter(178, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => AlterMUClicked(_lastInsertedItem?.Id)));
                        grid.AddComponentParameter(179, "Class", "item-specifics-edit-button");
                        grid.AddAttribute(180, "ChildContent", (RenderFragment)(button => BuildButtonRow(button, "margin:1px;", StringResources.sAltMU)));
                        grid.CloseComponent();

                        grid.OpenComponent<Button>(189);
                        grid.AddComponentParameter(190, "Color", Color.Primary);
                        grid.AddComponentParameter(191, "Padding", Padding.Is2);
                        grid.AddComponentParameter(192, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, ChangePriceClicked));
                        // Disabled only when the item's ChangePrice is 0. With a null last item,
                        // the lifted comparison null == 0 is false, so the button stays enabled.
                        grid.AddComponentParameter(193, "Disabled", _lastInsertedItem?.ChangePrice == 0);
                        grid.AddComponentParameter(194, "Class", "item-specifics-edit-button");
                        grid.AddAttribute(195, "ChildContent", (RenderFragment)(button => BuildButtonRow(button, "margin:1px;", StringResources.sPrice)));
                        grid.CloseComponent();

                        grid.OpenComponent<Button>(204);
                        grid.AddComponentParameter(205, "Color", Color.Primary);
                        grid.AddComponentParameter(206, "Padding", Padding.Is2);
                        grid.AddComponentParameter(207, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, ItemDiscountClicked));
                        // Disabled when the section's LineDiscount action is marked not visible,
                        // as worked out in OnInitializedAsync.
                        grid.AddComponentParameter(208, "Disabled", lineDiscountNoVisible);
                        grid.AddComponentParameter(209, "Class", "item-specifics-edit-button");
                        grid.AddAttribute(210, "ChildContent", (RenderFragment)(button => BuildButtonRow(button, "margin:1px;", StringResources.sDiscount)));
                        grid.CloseComponent();
                    }));
                    body.CloseComponent();
                }));
                content.CloseComponent();
            }));
            modal.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(218, value => _modalRef = (Modal)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds one button per course under the shared item header. Its reference is captured into
    /// _coursesModalRef.
    /// </summary>
    void BuildCoursesModal(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(220);
        builder.AddComponentParameter(221, "Animated", false);
        builder.AddAttribute(222, "ChildContent", (RenderFragment)(modal =>
        {
            modal.OpenComponent<ModalContent>(223);
            modal.AddComponentParameter(224, "Background", Background.Light);
            modal.AddComponentParameter(225, "TextColor", TextColor.Primary);
            modal.AddComponentParameter(226, "Centered", true);
            modal.AddAttribute(227, "ChildContent", (RenderFragment)(content =>
            {
                BuildItemModalHeader(content, StringResources.sSetCourse);

                content.OpenComponent<ModalBody>(256);
                content.AddAttribute(257, "ChildContent", (RenderFragment)(body =>
                {
                    body.OpenComponent<Grid>(258);
                    body.AddComponentParameter(259, "Columns", GridColumns.Are3);
                    body.AddComponentParameter(260, "Gap", Gap.Is1);
                    body.AddAttribute(261, "ChildContent", (RenderFragment)(grid =>
                    {
                        foreach (CourseViewModel course in _courseListViewModel)
                        {
                            grid.OpenComponent<Button>(262);
                            grid.AddComponentParameter(263, "Color", _lastInsertedItem?.CourseId != course.Id ? Color.Primary : Color.Success);
                            // Since C# 5 each foreach iteration gets its own course variable, so
                            // every button sets its own course.
                            grid.AddComponentParameter(264, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetCource(course.Id)));
                            grid.AddAttribute(265, "ChildContent", (RenderFragment)(button => button.AddContent(266, course.Name)));
                            grid.CloseComponent();
                        }
                    }));
                    body.CloseComponent();
                }));
                content.CloseComponent();
            }));
            modal.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(267, value => _coursesModalRef = (Modal)value);
        builder.CloseComponent();
    }

    void BuildAlterMUModal(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(269);
        // The Closing handler can cancel the close, which holds the modal open until the last item
        // has a unit.
        builder.AddComponentParameter(270, "Closing", new Func<ModalClosingEventArgs, Task>(OnAlterMUModelClosing));
        builder.AddComponentParameter(271, "Animated", false);
        builder.AddAttribute(272, "ChildContent", (RenderFragment)(modal =>
        {
            modal.OpenComponent<ModalContent>(273);
            modal.AddComponentParameter(274, "Background", Background.Light);
            modal.AddComponentParameter(275, "TextColor", TextColor.Primary);
            modal.AddComponentParameter(276, "Centered", true);
            modal.AddAttribute(277, "ChildContent", (RenderFragment)(content =>
            {
                BuildItemModalHeader(content, StringResources.sSetAlterMU);

                content.OpenComponent<ModalBody>(306);
                content.AddAttribute(307, "ChildContent", (RenderFragment)(body =>
                {
                    body.OpenComponent<Grid>(308);
                    body.AddComponentParameter(309, "Columns", GridColumns.Are3);
                    body.AddComponentParameter(310, "Gap", Gap.Is1);
                    body.AddAttribute(311, "ChildContent", (RenderFragment)(grid =>
                    {
                        foreach (AlterMUVIewModel alterMuItem in _alterMUList)
                        {
                            grid.OpenComponent<Button>(312);
                            // The unit already on the last item is shown in the success color.
                            grid.AddComponentParameter(313, "Color", _lastInsertedItem?.MsntID != alterMuItem.MsntID ? Color.Primary : Color.Success);
                            grid.AddComponentParameter(314, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetAlterMU(alterMuItem)));
                            grid.AddAttribute(315, "ChildContent", (RenderFragment)(button => button.AddContent(316, alterMuItem.Name)));
                            grid.CloseComponent();
                        }
                    }));
                    body.CloseComponent();
                }));
                content.CloseComponent();
            }));
            modal.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(317, value => _alterMUModalRef = (Modal)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds a seat picker that slides in from the start edge, with one button per seat from 0 up
    /// to _covers inclusive. With _covers = 4 it renders five buttons, 0 to 4.
    /// </summary>
    void BuildSeatsOffcanvas(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Offcanvas>(319);
        builder.AddComponentParameter(320, "Class", "table-items__offcanvas");
        builder.AddComponentParameter(321, "ShowBackdrop", true);
        builder.AddComponentParameter(322, "Placement", Placement.Start);
        builder.AddAttribute(323, "ChildContent", (RenderFragment)(offcanvas =>
        {
            offcanvas.OpenComponent<OffcanvasHeader>(324);
            offcanvas.AddAttribute(325, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenComponent<Strong>(326);
                header.AddAttribute(327, "ChildContent", (RenderFragment)(strong => strong.AddContent(328, StringResources.sSelectSeat)));
                header.CloseComponent();

                header.OpenComponent<CloseButton>(330);
                header.AddComponentParameter(331, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, HideOffcanvas));
                header.CloseComponent();
            }));
            offcanvas.CloseComponent();

            offcanvas.OpenComponent<OffcanvasBody>(333);
            offcanvas.AddAttribute(334, "ChildContent", (RenderFragment)(body =>
            {
                body.OpenComponent<Row>(335);
                body.AddAttribute(336, "ChildContent", (RenderFragment)(row =>
                {
                    if (_covers.HasValue)
                    {
                        for (int seat = 0; seat <= _covers; seat++)
                        {
                            // A for-loop variable is shared across iterations. Without this copy
                            // every button's lambda would see the final value, _covers + 1, when
                            // clicked.
                            int index = seat;
                            row.OpenComponent<Column>(337);
                            row.AddComponentParameter(338, "ColumnSize", ColumnSize.Is6);
                            row.AddComponentParameter(339, "Margin", Margin.Is2.OnY);
                            row.AddAttribute(340, "ChildContent", (RenderFragment)(column =>
                            {
                                column.OpenComponent<Button>(341);
                                // The selected-seat class is chosen at render time from the seat
                                // currently held in global data.
                                column.AddComponentParameter(342, "Class", index == DataTransferService.GetGlobalData().SelectedLineSeat ? _selectedSeatClass : _nonSlectedSeatClass);
                                column.AddComponentParameter(343, "Color", Color.Primary);
                                column.AddComponentParameter(344, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => SeatNumberClicked(index)));
                                column.AddAttribute(345, "ChildContent", (RenderFragment)(button => button.AddContent(346, index)));
                                column.CloseComponent();
                            }));
                            row.CloseComponent();
                        }
                    }
                }));
                body.CloseComponent();
            }));
            offcanvas.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(347, value => _offcanvasRef = (Offcanvas)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Shared by the courses and alternative-unit modals. It shows the title text above the last
    /// item's name in small gray text, plus a close button. Its sequence numbers 0 to 24 stay below
    /// the ModalBody numbers (256 and 306) that follow it in the same fragment.
    /// </summary>
    void BuildItemModalHeader(RenderTreeBuilder builder, string titleText)
    {
        builder.OpenComponent<ModalHeader>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<ModalTitle>(2);
            header.AddAttribute(3, "ChildContent", (RenderFragment)(title =>
            {
                title.OpenComponent<Row>(4);
                title.AddComponentParameter(5, "VerticalGutter", (int?)0);
                title.AddComponentParameter(6, "HorizontalGutter", (int?)0);
                title.AddAttribute(7, "ChildContent", (RenderFragment)(titleRow =>
                {
                    titleRow.OpenComponent<Column>(8);
                    titleRow.AddComponentParameter(9, "ColumnSize", ColumnSize.Is12);
                    titleRow.AddAttribute(10, "ChildContent", (RenderFragment)(titleColumn => titleColumn.AddContent(11, titleText)));
                    titleRow.CloseComponent();
                }));
                title.CloseComponent();

                title.OpenComponent<Row>(12);
                title.AddComponentParameter(13, "VerticalGutter", (int?)0);
                title.AddComponentParameter(14, "HorizontalGutter", (int?)0);
                title.AddAttribute(15, "ChildContent", (RenderFragment)(nameRow =>
                {
                    nameRow.OpenComponent<Column>(16);
                    nameRow.AddComponentParameter(17, "ColumnSize", ColumnSize.Is12);
                    nameRow.AddAttribute(18, "ChildContent", (RenderFragment)(nameColumn =>
                    {
                        nameColumn.OpenComponent<Text>(19);
                        nameColumn.AddComponentParameter(20, "TextSize", TextSize.ExtraSmall);
                        nameColumn.AddComponentParameter(21, "Style", "color:gray");
                        nameColumn.AddAttribute(22, "ChildContent", (RenderFragment)(nameText => nameText.AddContent(23, _lastInsertedItem?.Name)));
                        nameColumn.CloseComponent();
                    }));
                    nameRow.CloseComponent();
                }));
                title.CloseComponent();
            }));
            header.CloseComponent();

            header.OpenComponent<CloseButton>(24);
            header.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps text in a row with the given inline style and centers it. It is used for the action
    /// buttons in the last-item modal.
    /// </summary>
    static void BuildButtonRow(RenderTreeBuilder builder, string style, string text)
    {
        builder.OpenComponent<Row>(0);
        builder.AddComponentParameter(1, "Style", style);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(row => BuildCenteredText(row, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the text inside a div centered with an inline text-align style.
    /// </summary>
    static void BuildCenteredText(RenderTreeBuilder builder, string text)
    {
        builder.OpenComponent<Div>(0);
        builder.AddComponentParameter(1, "Style", "text-align:center;");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(div => div.AddContent(3, text)));
        builder.CloseComponent();
    }
}
