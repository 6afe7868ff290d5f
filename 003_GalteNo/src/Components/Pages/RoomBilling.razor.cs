/*
 * Lets the user search either in-house room records or on-account billing records and attach the
 * chosen one to the current order entry. On init it reads shared state from the global data
 * service, including whether the page was opened from the order payment page. The switch sets
 * `_isBilling`, which decides which server operation the search button calls and which result list
 * is drawn as clickable cards. Clicking a card stores the selection and opens a confirmation
 * modal. Confirming sends the order entry to the server, stores the returned entry back in the
 * global service and navigates to the page the user came from. The whole UI is built by hand in
 * `BuildRenderTree` with explicit sequence numbers rather than Razor markup.
 */
using System.Data;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using Blazorise;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Models.Extensions.Room;
using GalteNo.Shared;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Room;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Mappers;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels;
using GalteNo.Shared.ViewModels.Billing;
using GalteNo.Shared.ViewModels.Orders;
using GalteNo.Shared.ViewModels.Room;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Maui.Graphics.Text;
using Newtonsoft.Json;
using GalteNo.Components.Pages;

namespace GalteNo.Components.Pages;

/// <summary>
/// The page is routed at /roomBilling, and the Authorize attribute marks it as needing an
/// authorized user.
/// </summary>
[Route("/roomBilling")]
[Authorize]
public class RoomBilling : ComponentBase
{
    #region Properties

    [Inject]
    protected ICustomNavigationManager Navigation { get; set; } = null!;
    /// <summary>
    /// Used only for the billing search; its `DataTable` result is turned into view models by
    /// `PylonPropertyMapper`.
    /// </summary>
    [Inject]
    private IPylonWebService<DataTable> _pylonWebService { get; set; } = null!;
    /// <summary>
    /// Used only for the room search, which returns typed `RoomInfoDto` rows.
    /// </summary>
    [Inject]
    private IPylonWebService<List<RoomInfoDto>> _pylonRoomWebService { get; set; } = null!;

    /// <summary>
    /// Both update operations in `ConfirmQuestionClicked` go through this service and get back a
    /// single `PDAOrderEntryDto`.
    /// </summary>
    [Inject]
    private IPylonWebService<PDAOrderEntryDto> _pylonSaveWebService { get; set; } = null!;
    /// <summary>
    /// Shared store for global data, the current order entry and the loosely typed transfer value
    /// passed between pages.
    /// </summary>
    [Inject]
    protected IGlobalDataService DataTransferService { get; set; } = null!;
    /// <summary>
    /// Working copy of the order entry. It is loaded on init, changed by the selection and replaced
    /// by the server's result after a successful update.
    /// </summary>
    PDAOrderEntryViewModel _currentPDAOrderEntryViewModel { get; set; } = new();
    /// <summary>
    /// False means room mode and true means billing mode. It chooses the search operation, the
    /// rendered list and whether the filter dropdown is enabled.
    /// </summary>
    private bool _isBilling { get; set; } = false;
    /// <summary>
    /// Bound to the search box and sent as the filter argument of both searches.
    /// </summary>
    private string _filterQuery = string.Empty;
    private List<RoomInfoDto> _roomInfoList = new();
    private List<RoomInfoViewModel> _roomInfoViewModelList = new();
    private List<BillingOnAccountViewModel> _billingOnAccountViewModelList = new();
    /// <summary>
    /// Kept equal to !_isBilling by `OnRoomBillingCheckedChanged`, so the filter dropdown is usable
    /// only in billing mode.
    /// </summary>
    private bool _isDropDownDisabled = true;
    /// <summary>
    /// Filled by the reference capture in `BuildRenderTree`, so it stays null until the first
    /// render has run.
    /// </summary>
    private Modal _questionModalRef = null;
    /// <summary>
    /// Filter field index from 0 to 3, with 0 (bill number) as the default. It is sent as the first
    /// argument of the billing search.
    /// </summary>
    private short _selectedDropDown = 0;
    private InitialDataDto _initialDataDto = new();
    /// <summary>
    /// Both selections are cleared whenever the mode switch changes. Within one mode only the card
    /// list of that mode is clickable, so only the matching selection gets set.
    /// </summary>
    RoomInfoViewModel _selectedRoomInfoModel = null;
    BillingOnAccountViewModel _selectedBillingInfoModel = null;
    /// <summary>
    /// Set once on init from the transfer data. It chooses where the back button and a successful
    /// confirmation navigate.
    /// </summary>
    bool _isFromOrderPaymentWindow = false;
    #endregion

    #region Lifecycle

    /// <summary>
    /// Has no asynchronous work of its own, so all state is in place before the first render.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        var globalData = DataTransferService.GetGlobalData();
        _initialDataDto = globalData.InitialDataDto;
        _currentPDAOrderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();
        // The transfer value is an object. Only the exact string "IsFromOrderPayment" turns on
        // return-to-payment mode; null or any other value leaves the flag false.
        var transferData = DataTransferService.GetTransferData(true);
        if (transferData is not null && transferData is string &&
            ((string)transferData) == "IsFromOrderPayment")
        {
            _isFromOrderPaymentWindow = true;
        }

        return base.OnInitializedAsync();
    }

    #endregion

    #region Events

    /// <summary>
    /// Returns to the order payment page when that page opened this one, and to the table order
    /// page otherwise.
    /// </summary>
    private async Task BackButtonPressed()
    {
        if (_isFromOrderPaymentWindow)
        {
            await Navigation.NavigateTo("/orderPayment");
        }
        else
        {
            await Navigation.NavigateTo("/tableOrder");
        }
    }

    /// <summary>
    /// The mode picks the operation. Each branch replaces only its own list, so after switching
    /// modes the last results of that mode show again.
    /// </summary>
    private async Task SearchButtonClicked()
    {
        if (!_isBilling)
        {
            // The room search sends CmbrId first and then the filter text. The billing search
            // below uses a different argument order.
            ServerRequestDto dto = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetRoomInfoPDANew",
                Args = [_initialDataDto.CmbrId, _filterQuery]
            };
            ResponseResult<List<RoomInfoDto>> result =
                await _pylonRoomWebService.ServerRequest(dto);
            // When the request fails, the lists keep their previous contents and nothing is
            // reported.
            if (result.Success)
            {
                _roomInfoList = result.Data;
                // The DTOs are kept, but the cards are rendered from the converted view models.
                _roomInfoViewModelList = RoomInfo.ToRoomInfoViewModelList(_roomInfoList);
            }
        }
        else
        {
            // The argument order is dropdown index, filter text, CmbrId. For example, index 1 with
            // filter "Smith" sends [1, "Smith", CmbrId].
            var dataDto = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GeBillingOnAccountInfoPDANew",
                Args = [_selectedDropDown, _filterQuery, _initialDataDto.CmbrId]
            };
            ResponseResult<DataTable> result =
                await _pylonWebService.ServerRequest(dataDto);
            if (result.Success)
            {
                // A new mapper is created for each search. It maps the table rows onto
                // `BillingOnAccountViewModel` properties, and the list is replaced as a whole.
                var _billingMapper = new PylonPropertyMapper<BillingOnAccountViewModel>();
                _billingOnAccountViewModelList = _billingMapper.MapTable(result.Data).ToList();
            }
        }
    }

    /// <summary>
    /// Turns the filter index into the label shown on the dropdown toggle, using the same
    /// index-to-label pairs as `BuildFilterDropdown`. For example, 2 gives sGroup. A value outside
    /// 0 to 3 gives an empty label.
    /// </summary>
    private string GetSelectedDropDown()
    {
        if (_selectedDropDown == 0)
        {
            return StringResources.sBillNo;
        }

        if (_selectedDropDown == 1)
        {
            return StringResources.sCustomer;
        }

        if (_selectedDropDown == 2)
        {
            return StringResources.sGroup;
        }

        if (_selectedDropDown == 3)
        {
            return StringResources.sEvent;
        }

        return string.Empty;
    }

    /// <summary>
    /// Only stores the index. The new filter takes effect on the next search click.
    /// </summary>
    private Task DropDownSelected(short value)
    {
        _selectedDropDown = value;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Clearing both selections stops a card picked in the other mode from being confirmed after a
    /// switch.
    /// </summary>
    private Task OnRoomBillingCheckedChanged()
    {
        _selectedRoomInfoModel = null;
        _selectedBillingInfoModel = null;
        if (!_isBilling)
        {
            _isDropDownDisabled = true;
        }
        else
        {
            _isDropDownDisabled = false;
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// The selection is stored before the modal opens because the modal's question text reads it
    /// when it renders.
    /// </summary>
    private async Task ShowRoomInfoQuestionModal(RoomInfoViewModel selectedModel)
    {
        _selectedRoomInfoModel = selectedModel;
        await _questionModalRef.Show();
    }

    private async Task ShowBillingQuestionModal(BillingOnAccountViewModel selectedModel)
    {
        _selectedBillingInfoModel = selectedModel;
        await _questionModalRef.Show();
    }

    /// <summary>
    /// The branch is chosen by whether a room selection exists; otherwise the billing selection is
    /// used. If the server call fails, nothing changes visibly: the modal stays open and there is
    /// no navigation.
    /// </summary>
    private async Task ConfirmQuestionClicked()
    {
        // Fetched again here to supply SectionId and CashierId for the update request.
        var globalData = DataTransferService.GetGlobalData();
        if (_selectedRoomInfoModel is not null)
        {
            // The room selection supplies the room code, the reservation id (ResId into RsrvID)
            // and the guest's customer id.
            _currentPDAOrderEntryViewModel.RoomCode = _selectedRoomInfoModel.RoomCode;
            _currentPDAOrderEntryViewModel.RsrvID = _selectedRoomInfoModel.ResId;
            _currentPDAOrderEntryViewModel.CurrentCustomerId = _selectedRoomInfoModel.CustomerId;
            var dataDto = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "UpdateRoomInfoPDANew",
                Args = [_currentPDAOrderEntryViewModel, _initialDataDto, globalData.SectionId,
                    globalData.CashierId]
            };
            var result =
                await _pylonSaveWebService.ServerRequest(dataDto);
            if (result.Success)
            {
                // The entry is replaced by the server's version. RoomInfo is then set from the
                // selection, so the stored entry carries the chosen room's view model.
                _currentPDAOrderEntryViewModel =
                    result.Data.ToPDAOrderEntrySingleViewModel();
                _currentPDAOrderEntryViewModel.RoomInfo = _selectedRoomInfoModel;
                DataTransferService.SetCurrentOrderEntryViewModel(_currentPDAOrderEntryViewModel);
                //Oda Billing nesnesinin tersine dönüştüğü ODP den gelindiyse
                //Room number dan sonra tekrar odp ye navigate ediyoruz.
                if (_isFromOrderPaymentWindow)
                {
                    // This marker tells the payment page it is being re-entered from here. The
                    // billing branch below sets no marker.
                    DataTransferService.SetTransferData("IsFromRoomBilling");
                    await Navigation.NavigateTo("/orderPayment");
                }
                else
                {
                    await Navigation.NavigateTo("/tableOrder");
                }
            }
        }
        else
        {
            // The billing selection supplies the room code, the bill's customer id and its BillID,
            // which is stored in HlblID.
            _currentPDAOrderEntryViewModel.RoomCode = _selectedBillingInfoModel.RoomCode;
            _currentPDAOrderEntryViewModel.CurrentCustomerId = _selectedBillingInfoModel.BillCustomerId;
            _currentPDAOrderEntryViewModel.HlblID = _selectedBillingInfoModel.BillID;

            var dataDto = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "UpdateBillingInfoPDANew",
                Args = [_currentPDAOrderEntryViewModel, _initialDataDto, globalData.SectionId,
                    globalData.CashierId]
            };
            var result =
                await _pylonSaveWebService.ServerRequest(dataDto);
            if (result.Success)
            {
                // Unlike the room branch, RoomInfo is not set here. The stored entry is the
                // server's converted result as is.
                _currentPDAOrderEntryViewModel =
                    result.Data.ToPDAOrderEntrySingleViewModel();
                DataTransferService.SetCurrentOrderEntryViewModel(_currentPDAOrderEntryViewModel);

                if (_isFromOrderPaymentWindow)
                {
                    await Navigation.NavigateTo("/orderPayment");
                }
                else
                {
                    await Navigation.NavigateTo("/tableOrder");
                }
            }
        }
    }

    /// <summary>
    /// Only hides the modal. The selection stays set until the next card click or mode switch
    /// replaces or clears it.
    /// </summary>
    private async Task DiscardSelection()
    {
        await _questionModalRef.Hide();
    }

    /// <summary>
    /// Called by the checkbox binder with the parsed bool. It then runs the same reset as a mode
    /// change, clearing selections and updating the dropdown state.
    /// </summary>
    private async Task SetIsBilling(bool value)
    {
        _isBilling = value;
        await OnRoomBillingCheckedChanged();
    }

    #endregion

    #region Rendering

    /// <summary>
    /// Builds four top-level parts: the info bar with a back button, the search bar, the mode
    /// switch with results, and the confirmation modal. The sequence numbers are fixed literals so
    /// that diffing can match frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InfoBar>(0);
        builder.AddComponentParameter(1, "Title", StringResources.sRoomInfoBilling);
        builder.AddComponentParameter(2, "IsBackButtonVisible", true);
        builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
        builder.CloseComponent();

        builder.OpenComponent<Div>(4);
        builder.AddComponentParameter(5, "Flex", Flex.JustifyContent.Between);
        builder.AddComponentParameter(6, "Margin", Margin.Is1.FromBottom.Is4.FromTop);
        builder.AddComponentParameter(7, "Class", "customer-search__wrap");
        // Each part's content is a method group cast to `RenderFragment`, so it is rebuilt from
        // current fields on every render.
        builder.AddAttribute(8, "ChildContent", (RenderFragment)BuildSearchBar);
        builder.CloseComponent();

        builder.OpenComponent<Div>(9);
        builder.AddComponentParameter(10, "TextColor", TextColor.Primary);
        builder.AddAttribute(11, "ChildContent", (RenderFragment)BuildRoomBillingSwitch);
        builder.CloseComponent();

        builder.OpenComponent<Row>(12);
        builder.AddAttribute(13, "ChildContent", (RenderFragment)BuildResultList);
        builder.CloseComponent();

        builder.OpenComponent<Modal>(14);
        builder.AddAttribute(15, "ChildContent", (RenderFragment)BuildQuestionModalContent);
        // The reference capture must come after the frame's attributes and before it closes. It is
        // what makes `_questionModalRef` usable by the show and hide handlers.
        builder.AddComponentReferenceCapture(16, value => _questionModalRef = (Modal)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Puts a growing text field and a pair of action fields side by side. Each nested fragment
    /// numbers its own frames from 0.
    /// </summary>
    private void BuildSearchBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Div>(0);
        builder.AddComponentParameter(1, "Flex", Flex.Grow.Is1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(growBuilder =>
        {
            growBuilder.OpenComponent<Field>(0);
            growBuilder.AddComponentParameter(1, "Horizontal", true);
            growBuilder.AddComponentParameter(2, "Margin", Margin.Is1.OnX);
            growBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<TextEdit>(0);
                fieldBuilder.AddComponentParameter(1, "Background", Background.Light);
                fieldBuilder.AddComponentParameter(2, "TextColor", TextColor.Primary);
                fieldBuilder.AddComponentParameter(3, "Placeholder", StringResources.sRoomBillingToSearch);
                fieldBuilder.AddComponentParameter(4, "Text", _filterQuery);
                // Typing only updates `_filterQuery`; no search runs until the button is clicked.
                fieldBuilder.AddComponentParameter(5, "TextChanged", EventCallback.Factory.Create<string>(this, value => _filterQuery = value));
                // Together with Text and TextChanged this forms a two-way binding, and the
                // expression identifies the bound field for Blazorise.
                fieldBuilder.AddComponentParameter(6, "TextExpression", (Expression<Func<string>>)(() => _filterQuery));
                fieldBuilder.CloseComponent();
            }));
            growBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // The numbering continues at 3 because this Div is in the same fragment as the first Div,
        // which used 0 to 2.
        builder.OpenComponent<Div>(3);
        builder.AddComponentParameter(4, "Flex", Flex.JustifyContent.Between);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(actionsBuilder =>
        {
            actionsBuilder.OpenComponent<Field>(0);
            actionsBuilder.AddComponentParameter(1, "Horizontal", true);
            actionsBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<FieldBody>(0);
                fieldBuilder.AddComponentParameter(1, "ColumnSize", ColumnSize.Is1);
                fieldBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.OpenComponent<Blazorise.Button>(0);
                    bodyBuilder.AddComponentParameter(1, "Color", Blazorise.Color.Primary);
                    // The mouse event arguments are ignored and the click simply runs
                    // `SearchButtonClicked`.
                    bodyBuilder.AddComponentParameter(2, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, SearchButtonClicked));
                    bodyBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.OpenComponent<Icon>(0);
                        buttonBuilder.AddComponentParameter(1, "Name", IconName.Search);
                        buttonBuilder.CloseComponent();
                    }));
                    bodyBuilder.CloseComponent();
                }));
                fieldBuilder.CloseComponent();
            }));
            actionsBuilder.CloseComponent();

            actionsBuilder.OpenComponent<Field>(3);
            actionsBuilder.AddComponentParameter(4, "Horizontal", true);
            actionsBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<FieldBody>(0);
                fieldBuilder.AddComponentParameter(1, "ColumnSize", ColumnSize.Is1);
                fieldBuilder.AddComponentParameter(2, "Margin", Margin.Is1.OnX);
                fieldBuilder.AddAttribute(3, "ChildContent", (RenderFragment)BuildFilterDropdown);
                fieldBuilder.CloseComponent();
            }));
            actionsBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The dropdown is disabled in room mode because the room search takes no filter index.
    /// </summary>
    private void BuildFilterDropdown(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Dropdown>(0);
        builder.AddComponentParameter(1, "Disabled", _isDropDownDisabled);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(dropdownBuilder =>
        {
            dropdownBuilder.OpenComponent<DropdownToggle>(0);
            dropdownBuilder.AddComponentParameter(1, "Class", "btn-padding");
            dropdownBuilder.AddComponentParameter(2, "Color", Blazorise.Color.Primary);
            // The toggle shows the label of the current index, so it changes after a new item is
            // picked.
            dropdownBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(toggleBuilder => toggleBuilder.AddContent(0, GetSelectedDropDown())));
            dropdownBuilder.CloseComponent();

            dropdownBuilder.OpenComponent<DropdownMenu>(4);
            dropdownBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(menuBuilder =>
            {
                // These four items must stay in the same order and use the same values 0 to 3 as
                // `GetSelectedDropDown`. Otherwise the toggle label and the highlighted item
                // disagree.
                BuildFilterItem(menuBuilder, 0, StringResources.sBillNo);
                BuildFilterItem(menuBuilder, 1, StringResources.sCustomer);
                BuildFilterItem(menuBuilder, 2, StringResources.sGroup);
                BuildFilterItem(menuBuilder, 3, StringResources.sEvent);
            }));
            dropdownBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The Clicked lambda captures the value parameter, so each item sets its own index. Active
    /// highlights the item that matches the stored index.
    /// </summary>
    private void BuildFilterItem(RenderTreeBuilder builder, short value, string text)
    {
        builder.OpenComponent<DropdownItem>(0);
        builder.AddComponentParameter(1, "Active", _selectedDropDown == value);
        builder.AddComponentParameter(2, "Clicked", EventCallback.Factory.Create<object>(this, () => DropDownSelected(value)));
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(itemBuilder => itemBuilder.AddContent(0, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// A plain HTML checkbox styled as a slider switch.
    /// </summary>
    private void BuildRoomBillingSwitch(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "switch-container");
        builder.OpenElement(2, "label");
        builder.AddAttribute(3, "class", "switch");
        builder.OpenElement(4, "input");
        builder.AddAttribute(5, "type", "checkbox");
        builder.AddAttribute(6, "value", BindConverter.FormatValue(_isBilling));
        // On change, the binder converts the event value to a bool and passes it to
        // `SetIsBilling`. The last argument supplies the current value for the binding.
        builder.AddAttribute(7, "onchange", EventCallback.Factory.CreateBinder(this, SetIsBilling, _isBilling));
        // Tells the renderer that the browser updates the value attribute, so it is not
        // overwritten during diffing.
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.AddMarkupContent(8, "<span class=\"slider\"></span>");
        builder.CloseElement();
        builder.OpenElement(9, "span");
        builder.AddAttribute(10, "class", "switch--text");
        builder.AddContent(11, StringResources.sRoomBilling);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Room mode draws three info columns per card (5+4+3 = 12). Billing mode draws two (5+4). An
    /// empty list in either mode shows the no-data text instead.
    /// </summary>
    private void BuildResultList(RenderTreeBuilder builder)
    {
        if (!_isBilling)
        {
            if (_roomInfoViewModelList.Count > 0)
            {
                foreach (var model in _roomInfoViewModelList)
                {
                    // Each iteration captures its own model, so every card opens the modal for its
                    // own row. Room cards are half width on tablet and desktop.
                    BuildResultCard(builder, ColumnSize.Is6.OnTablet.Is6.OnDesktop, true,
                        () => ShowRoomInfoQuestionModal(model),
                        InfoColumn(ColumnSize.Is5, Flex.JustifyContent.Start,
                            (IconName.User, model.CustomerName, false),
                            (IconName.Key, model.RoomCode, true),
                            (IconName.Utensils, model.MealPlanCode, false)),
                        InfoColumn(ColumnSize.Is4, Flex.JustifyContent.Between,
                            (IconName.Bookmark, model.ResNo, false),
                            (IconName.Calendar, model.Arrival.ToString("dd/MM/yyyy"), false),
                            (IconName.CalendarCheck, model.Departure.ToString("dd/MM/yyyy"), false)),
                        InfoColumn(ColumnSize.Is3, Flex.JustifyContent.Between,
                            (IconName.Receipt, model.BillNo, false),
                            (IconName.Receipt, model.BillName, false),
                            (IconName.Dollar, model.PosCashOnly == 1 ? StringResources.sYes : StringResources.sNo, false)));
                }
            }
            else
            {
                // Sequences 1 to 3 are used here and 4 to 5 in the billing empty branch, so the
                // two no-data blocks never share frame numbers.
                builder.OpenComponent<Div>(1);
                builder.AddComponentParameter(2, "TextColor", TextColor.Primary);
                builder.AddAttribute(3, "ChildContent", (RenderFragment)(divBuilder => divBuilder.AddContent(0, StringResources.sNoDataFound)));
                builder.CloseComponent();
            }
        }
        else if (_billingOnAccountViewModelList.Count > 0)
        {
            foreach (var model in _billingOnAccountViewModelList)
            {
                // Billing cards take the full width on tablet and half on desktop, and their
                // buttons get no extra margin.
                BuildResultCard(builder, ColumnSize.Is12.OnTablet.Is6.OnDesktop, false,
                    () => ShowBillingQuestionModal(model),
                    InfoColumn(ColumnSize.Is5, Flex.JustifyContent.Start,
                        (IconName.User, model.CustomerName, false),
                        (IconName.Hashtag, model.RoomCode, true),
                        (IconName.Book, model.MealPlanCode, false)),
                    InfoColumn(ColumnSize.Is4, Flex.JustifyContent.Start,
                        (IconName.Receipt, model.BillNo, false),
                        (IconName.Book, model.GroupName, false),
                        (IconName.Pen, model.BillName, false)));
            }
        }
        else
        {
            builder.OpenComponent<Div>(4);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(divBuilder => divBuilder.AddContent(0, StringResources.sNoDataFound)));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Wraps the given info columns in a full-width button inside a grid column. Only room cards
    /// pass true for the extra button margin. The click callback ignores its mouse arguments.
    /// </summary>
    private void BuildResultCard(RenderTreeBuilder builder, IFluentColumn columnSize, bool hasButtonMargin,
        Func<Task> clicked, params RenderFragment[] columns)
    {
        builder.OpenComponent<Column>(0);
        builder.AddComponentParameter(1, "ColumnSize", columnSize);
        builder.AddComponentParameter(2, "Padding", Padding.Is1);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(columnBuilder =>
        {
            columnBuilder.OpenComponent<Blazorise.Button>(0);
            columnBuilder.AddComponentParameter(1, "TextColor", TextColor.Light);
            if (hasButtonMargin)
            {
                // When no margin is wanted, sequence 2 is simply skipped, which the renderer
                // allows.
                columnBuilder.AddComponentParameter(2, "Margin", Margin.Is1);
            }
            columnBuilder.AddComponentParameter(3, "Width", Width.Is100);
            columnBuilder.AddComponentParameter(4, "Class", "change-order-customer__button-container");
            columnBuilder.AddComponentParameter(5, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, clicked));
            columnBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.OpenComponent<Div>(0);
                buttonBuilder.AddComponentParameter(1, "Class", "change-order-customer__button room-billing__button");
                buttonBuilder.AddComponentParameter(2, "Position", Position.Relative);
                buttonBuilder.AddComponentParameter(3, "Margin", Margin.Is1.FromBottom);
                buttonBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(cardBuilder =>
                {
                    cardBuilder.OpenComponent<Row>(0);
                    cardBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(rowBuilder =>
                    {
                        // Every column fragment is added at the same sequence number, once per
                        // loop pass.
                        foreach (var column in columns)
                        {
                            rowBuilder.AddContent(0, column);
                        }
                    }));
                    cardBuilder.CloseComponent();
                }));
                buttonBuilder.CloseComponent();
            }));
            columnBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// A static factory. The returned fragment captures its arguments and renders one column with
    /// an icon and text line per tuple. IsSmall is set only for the room code.
    /// </summary>
    private static RenderFragment InfoColumn(IFluentColumn columnSize, IFluentFlex flex,
        params (IconName Icon, object Value, bool IsSmall)[] items) => builder =>
    {
        builder.OpenComponent<Column>(0);
        builder.AddComponentParameter(1, "ColumnSize", columnSize);
        builder.AddComponentParameter(2, "Padding", Padding.Is1);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(columnBuilder =>
        {
            columnBuilder.OpenComponent<Div>(0);
            columnBuilder.AddComponentParameter(1, "Flex", flex);
            columnBuilder.AddComponentParameter(2, "Class", "room-billing__button-info");
            columnBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(infoBuilder =>
            {
                foreach (var item in items)
                {
                    BuildInfoItem(infoBuilder, item.Icon, item.Value, item.IsSmall);
                }
            }));
            columnBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Renders the icon followed by the value. AddContent on an object writes its string form, and
    /// a null value writes nothing.
    /// </summary>
    private static void BuildInfoItem(RenderTreeBuilder builder, IconName icon, object value, bool isSmall)
    {
        builder.OpenComponent<Div>(0);
        builder.AddComponentParameter(1, "Padding", Padding.Is1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(divBuilder =>
        {
            divBuilder.OpenComponent<Blazorise.Text>(0);
            if (isSmall)
            {
                divBuilder.AddComponentParameter(1, "TextSize", TextSize.Small);
            }
            divBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.OpenComponent<Icon>(0);
                textBuilder.AddComponentParameter(1, "Padding", Margin.Is1.OnX);
                textBuilder.AddComponentParameter(2, "Name", icon);
                textBuilder.CloseComponent();
                // Value is typed object so that strings and formatted dates can share one tuple
                // shape.
                textBuilder.AddContent(3, value);
            }));
            divBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the confirmation modal: a title, a warning icon, a question naming the selected
    /// customer, and cancel and confirm buttons.
    /// </summary>
    private void BuildQuestionModalContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalContent>(0);
        builder.AddComponentParameter(1, "Background", Background.Light);
        builder.AddComponentParameter(2, "TextColor", TextColor.Primary);
        builder.AddComponentParameter(3, "Centered", true);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenComponent<ModalHeader>(0);
            contentBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenComponent<ModalTitle>(0);
                headerBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(0, StringResources.sChangeCustomer)));
                headerBuilder.CloseComponent();
                headerBuilder.OpenComponent<CloseButton>(2);
                headerBuilder.CloseComponent();
            }));
            contentBuilder.CloseComponent();

            contentBuilder.OpenComponent<ModalBody>(2);
            contentBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<Div>(0);
                bodyBuilder.AddComponentParameter(1, "Flex", Flex.JustifyContent.Center.AlignItems.Center);
                bodyBuilder.AddComponentParameter(2, "Padding", Padding.Is3);
                bodyBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(iconBuilder =>
                {
                    iconBuilder.OpenComponent<Icon>(0);
                    iconBuilder.AddComponentParameter(1, "Name", IconName.Exclamation);
                    iconBuilder.AddComponentParameter(2, "IconSize", IconSize.x3);
                    iconBuilder.CloseComponent();
                }));
                bodyBuilder.CloseComponent();

                bodyBuilder.OpenComponent<Paragraph>(4);
                bodyBuilder.AddComponentParameter(5, "TextAlignment", Blazorise.TextAlignment.Center);
                bodyBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(paragraphBuilder =>
                    paragraphBuilder.AddContent(0, string.Format(StringResources.sCustomChangeQuestion,
                        _selectedRoomInfoModel?.CustomerName ?? _selectedBillingInfoModel?.CustomerName))));
                bodyBuilder.CloseComponent();
            }));
            contentBuilder.CloseComponent();

            contentBuilder.OpenComponent<ModalFooter>(4);
            contentBuilder.AddComponentParameter(5, "Flex", Flex.JustifyContent.Center.AlignItems.Center);
            contentBuilder.AddComponentParameter(6, "Gap", Gap.Is3);
            contentBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(footerBuilder =>
            {
                footerBuilder.OpenComponent<Blazorise.Button>(0);
                footerBuilder.AddComponentParameter(1, "Color", Blazorise.Color.Primary);
                footerBuilder.AddComponentParameter(2, "Outline", true);
                footerBuilder.AddComponentParameter(3, "TextColor", TextColor.Primary);
                // Cancel only hides the modal through `DiscardSelection`.
                footerBuilder.AddComponentParameter(4, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, DiscardSelection));
                footerBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(0, StringResources.sNoCancel)));
                footerBuilder.CloseComponent();

                footerBuilder.OpenComponent<Blazorise.Button>(6);
                footerBuilder.AddComponentParameter(7, "Color", Blazorise.Color.Success);
                // Confirm runs the update and navigation in `ConfirmQuestionClicked`. Nothing here
                // closes the modal first.
                footerBuilder.AddComponentParameter(8, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmQuestionClicked));
                footerBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(0, StringResources.sYesImSure)));
                footerBuilder.CloseComponent();
            }));
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    #endregion
}
