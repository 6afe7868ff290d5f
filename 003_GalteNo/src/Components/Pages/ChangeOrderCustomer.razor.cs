/*
 * Lets a signed-in user replace the customer on the order currently being edited. On
 * initialization it asks the Hercules/PDAServer backend for up to 50 customers, maps the returned
 * table to DTOs and then to view models, and shows them as clickable cards under a search bar
 * whose button repeats the query with the typed filter. Clicking a card stores that customer in
 * _selectedCustomer and opens a confirmation modal. Confirming sends the current order entry,
 * initial data and the section, customer and cashier ids to the server, stores any returned order
 * entry in the global data service and goes back to /tableOrder. The whole UI is built in code in
 * BuildRenderTree, and the modal is reached through a reference captured while rendering.
 */
using GalteNo.Models.Extensions.Customers;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Shared.Dtos.Customers;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Mappers;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Customers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Data;
using System.Linq.Expressions;

namespace GalteNo.Components.Pages;

[Authorize]
[Route("/changeOrderCustomer")]
public class ChangeOrderCustomer : ComponentBase
{
    /// <summary>
    /// Returns the customer search result as a DataTable, which GetCustomers maps row by row into
    /// OrderCustomerDto objects.
    /// </summary>
    [Inject] private IPylonWebService<DataTable> _pylonWebService { get; set; }
    /// <summary>
    /// A separate service typed for the order entry DTO, used by CustomerSelected so that the
    /// change request's response comes back as a PDAOrderEntryDto.
    /// </summary>
    [Inject] private IPylonWebService<Shared.Dtos.Orders.PDAOrderEntryDto> _pylonCustomerWebService { get; set; }
    [Inject] protected ICustomNavigationManager Navigation { get; set; }
    /// <summary>
    /// Holds the order being edited and session values such as section, cashier and initial data;
    /// this page reads the order from it and writes the updated one back before navigating.
    /// </summary>
    [Inject] protected IGlobalDataService DataTransferService { get; set; }

    /// <summary>
    /// Raw DTOs from the last successful search; replaced wholesale on each success and left
    /// unchanged when a request fails.
    /// </summary>
    private List<OrderCustomerDto> _orderCustomerList = new();
    /// <summary>
    /// The list RenderCustomerList actually shows, rebuilt from _orderCustomerList after every
    /// successful fetch so the two stay in step.
    /// </summary>
    private List<OrderCustomerViewModel> _orderCustomerViewModelList = new();

    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it is null until the first render has
    /// completed; Show and Hide are only called from UI events that happen after that.
    /// </summary>
    private Blazorise.Modal _questionModalRef;
    /// <summary>
    /// Customer of the card last clicked; null until the first click, which is why the modal text
    /// reads its name with a null-conditional.
    /// </summary>
    private OrderCustomerViewModel _selectedCustomer;

    /// <summary>
    /// Updated by the search field on each change, but sent to the server only when the search
    /// button is pressed.
    /// </summary>
    private string filterQuery = string.Empty;

    protected override async Task OnInitializedAsync()
    {
        // The initial load sends no search text, so the first list is whatever the server returns
        // for a null filter with the row limit.
        await GetCustomers(null);

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Sends the search text and a row limit to the GetCustomersPDANew operation and, on success,
    /// rebuilds both customer lists; on failure nothing changes, so the previous results stay on
    /// screen.
    /// </summary>
    private async Task GetCustomers(string searchInput)
    {
        const int _fetchTop = 50;

        // Args are positional: search text first, then the row limit, matching the order the
        // server operation receives them in.
        var serverRequestDto = new ServerRequestDto
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "GetCustomersPDANew",
            Args = new object[] { searchInput, _fetchTop }
        };

        var response = await _pylonWebService.ServerRequest(serverRequestDto);

        if (response.Success)
        {
            // Converts each row of the returned DataTable into an OrderCustomerDto; ToList
            // materialises the rows before they become view models.
            var mapper = new PylonPropertyMapper<OrderCustomerDto>();
            _orderCustomerList = mapper.MapTable(response.Data).ToList();
            _orderCustomerViewModelList = _orderCustomerList.ToOrderCustomerViewModel();
        }
    }

    /// <summary>
    /// Closes the modal without clearing _selectedCustomer or touching the order; the next card
    /// click overwrites the selection anyway.
    /// </summary>
    private async Task DiscardSelection()
    {
        await _questionModalRef.Hide();
    }

    /// <summary>
    /// The selection is stored before the modal opens so that the question text and a later
    /// confirmation both refer to this customer.
    /// </summary>
    private async Task ShowQuestionModal(OrderCustomerViewModel customer)
    {
        _selectedCustomer = customer;
        await _questionModalRef.Show();
    }

    /// <summary>
    /// Confirmation handler: asks the server to change the order's customer, stores the result and
    /// returns to the table order page.
    /// </summary>
    private async Task CustomerSelected()
    {
        // The modal is closed first so it does not stay open while the server request is awaited.
        await _questionModalRef.Hide();
        // The current order, global data and its InitialDataDto are read at confirmation time,
        // reflecting the state when the user pressed Yes.
        var orderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();
        var globalData = DataTransferService.GetGlobalData();
        var initialData = globalData.InitialDataDto;

        var serverRequestDto = new ServerRequestDto
        {
            Domain = "Hercules",
            Logic = "PDAServer",
            Operation = "ChangeOrderCustomerPDANew",
            Args = new object[] { orderEntryViewModel, initialData, globalData.SectionId, _selectedCustomer.Id, globalData.CashierId }
        };

        var response = await _pylonCustomerWebService.ServerRequest(serverRequestDto);

        // Only a successful response replaces the stored order; on failure the previous order
        // entry stays in the global data service.
        if (response.Success)
        {
            orderEntryViewModel = response.Data.ToPDAOrderEntrySingleViewModel();
            DataTransferService.SetCurrentOrderEntryViewModel(orderEntryViewModel);
        }

        // Navigation happens whether or not the change succeeded.
        await Navigation.NavigateTo("/tableOrder");
    }

    /// <summary>
    /// Declared async void so it fits a plain click callback; the EventCallback cannot await it, so
    /// the render it triggers runs before the new data has arrived.
    /// </summary>
    private async void FilterCustomersClicked()
    {
        await GetCustomers(filterQuery);
        // Re-renders once the fetch has completed so the new results appear; without it the list
        // would only update on a later, unrelated render.
        StateHasChanged();
    }

    private async Task BackButtonPressed()
    {
        await Navigation.NavigateTo("/tableOrder");
    }

    /// <summary>
    /// Builds the page top to bottom: an info bar with a back button, the search row, the customer
    /// grid and the confirmation modal. Sequence numbers are fixed per source position so Blazor's
    /// diffing can match elements between renders; keep them constant and unique when editing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InfoBar>(0);
        builder.AddComponentParameter(1, "Title", string.Format(StringResources.sChangeCustomerOrder));
        builder.AddComponentParameter(2, "IsBackButtonVisible", true);
        // The back button returns to /tableOrder without changing the order.
        builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
        builder.CloseComponent();

        builder.OpenComponent<Blazorise.Div>(5);
        builder.AddComponentParameter(6, "Flex", Blazorise.Flex.JustifyContent.Between);
        builder.AddComponentParameter(7, "Margin", Blazorise.Margin.Is1.FromBottom.Is4.FromTop);
        builder.AddComponentParameter(8, "Class", "customer-search__wrap");
        // The search row's content comes from RenderSearchBar, which runs each time this fragment
        // renders.
        builder.AddAttribute(9, "ChildContent", (RenderFragment)RenderSearchBar);
        builder.CloseComponent();

        builder.OpenComponent<Blazorise.Row>(40);
        // The grid's content comes from RenderCustomerList, so it reflects
        // _orderCustomerViewModelList as of each render.
        builder.AddAttribute(41, "ChildContent", (RenderFragment)RenderCustomerList);
        builder.CloseComponent();

        builder.OpenComponent<Blazorise.Modal>(98);
        builder.AddAttribute(99, "ChildContent", (RenderFragment)RenderQuestionModal);
        // Stores the rendered Modal instance in _questionModalRef; ShowQuestionModal,
        // DiscardSelection and CustomerSelected all depend on it.
        builder.AddComponentReferenceCapture(145, value => _questionModalRef = (Blazorise.Modal)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Two flex cells: a growing text field on the left and the search button on the right,
    /// matching the justify-between container around them.
    /// </summary>
    private void RenderSearchBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Blazorise.Div>(10);
        builder.AddComponentParameter(11, "Flex", Blazorise.Flex.Grow.Is1);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(searchColumn =>
        {
            searchColumn.OpenComponent<Blazorise.Field>(13);
            searchColumn.AddComponentParameter(14, "Horizontal", true);
            searchColumn.AddComponentParameter(15, "Margin", Blazorise.Margin.Is1.OnX);
            searchColumn.AddAttribute(16, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<Blazorise.TextEdit>(17);
                field.AddComponentParameter(18, "Background", Blazorise.Background.Light);
                field.AddComponentParameter(19, "TextColor", Blazorise.TextColor.Primary);
                field.AddComponentParameter(20, "Placeholder", StringResources.sFilterCustomers);
                // Text, TextChanged and TextExpression together form a manual two-way binding: the
                // field shows filterQuery, each change writes back to it, and the expression
                // identifies the bound value for the component.
                field.AddComponentParameter(21, "Text", filterQuery);
                field.AddComponentParameter(22, "TextChanged", EventCallback.Factory.Create<string>(this, value => filterQuery = value));
                field.AddComponentParameter(23, "TextExpression", (Expression<Func<string>>)(() => filterQuery));
                field.CloseComponent();
            }));
            searchColumn.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Blazorise.Div>(25);
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(buttonColumn =>
        {
            buttonColumn.OpenComponent<Blazorise.Field>(27);
            buttonColumn.AddComponentParameter(28, "Horizontal", true);
            buttonColumn.AddAttribute(29, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<Blazorise.FieldBody>(30);
                field.AddComponentParameter(31, "ColumnSize", Blazorise.ColumnSize.Is1);
                field.AddAttribute(32, "ChildContent", (RenderFragment)(fieldBody =>
                {
                    fieldBody.OpenComponent<Blazorise.Button>(33);
                    // Clicking runs FilterCustomersClicked, which fetches with the current
                    // filterQuery.
                    fieldBody.AddComponentParameter(34, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, FilterCustomersClicked));
                    fieldBody.AddComponentParameter(35, "Color", Blazorise.Color.Primary);
                    fieldBody.AddComponentParameter(36, "PreventDefaultOnSubmit", true);
                    fieldBody.AddAttribute(37, "ChildContent", (RenderFragment)(button => button.AddContent(38, StringResources.sSearch)));
                    fieldBody.CloseComponent();
                }));
                field.CloseComponent();
            }));
            buttonColumn.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders one card per view model, or a single no-customers message when the last successful
    /// fetch returned nothing or no fetch has succeeded yet.
    /// </summary>
    private void RenderCustomerList(RenderTreeBuilder builder)
    {
        if (_orderCustomerViewModelList.Any())
        {
            foreach (var model in _orderCustomerViewModelList)
            {
                RenderCustomerCard(builder, model);
            }
        }
        else
        {
            builder.OpenComponent<Blazorise.Div>(94);
            builder.AddAttribute(95, "ChildContent", (RenderFragment)(div => div.AddContent(96, StringResources.sNoCustomersFound)));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Each card is a full-width button showing name, code, phone and TIN; clicking it opens the
    /// confirmation modal for that customer.
    /// </summary>
    private void RenderCustomerCard(RenderTreeBuilder builder, OrderCustomerViewModel model)
    {
        builder.OpenComponent<Blazorise.Column>(42);
        builder.AddComponentParameter(43, "Class", "client-container");
        // On a 12-column grid this gives one card per row on mobile, two on tablet (12/6 = 2) and
        // three on desktop (12/4 = 3).
        builder.AddComponentParameter(44, "ColumnSize", Blazorise.ColumnSize.Is12.OnMobile.Is6.OnTablet.Is4.OnDesktop);
        builder.AddAttribute(45, "ChildContent", (RenderFragment)(column =>
        {
            column.OpenComponent<Blazorise.Button>(46);
            column.AddComponentParameter(47, "TextColor", Blazorise.TextColor.Success);
            column.AddComponentParameter(48, "Width", Blazorise.Width.Is100);
            column.AddComponentParameter(49, "Class", "change-order-customer__button-container");
            // The lambda captures this card's model, so each button opens the modal for its own
            // customer even though all cards share the same sequence numbers.
            column.AddComponentParameter(50, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowQuestionModal(model)));
            column.AddAttribute(51, "ChildContent", (RenderFragment)(button =>
            {
                button.OpenComponent<Blazorise.Div>(52);
                button.AddComponentParameter(53, "Class", "change-order-customer__button flex-column-container");
                button.AddComponentParameter(54, "Position", Blazorise.Position.Relative);
                button.AddComponentParameter(55, "Margin", Blazorise.Margin.Is1.FromBottom);
                button.AddAttribute(56, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<Blazorise.Div>(57);
                    card.AddComponentParameter(58, "Padding", Blazorise.Padding.Is1);
                    card.AddAttribute(59, "ChildContent", (RenderFragment)(nameRow =>
                    {
                        nameRow.OpenComponent<Blazorise.Text>(60);
                        nameRow.AddComponentParameter(61, "Class", "table-customer");
                        nameRow.AddAttribute(62, "ChildContent", (RenderFragment)(text =>
                        {
                            text.OpenComponent<Blazorise.Icon>(63);
                            text.AddComponentParameter(64, "Class", "table-icon margin-right");
                            text.AddComponentParameter(65, "Name", Blazorise.IconName.User);
                            text.CloseComponent();
                            text.AddContent(66, model.Name);
                        }));
                        nameRow.CloseComponent();
                    }));
                    card.CloseComponent();

                    card.OpenComponent<Blazorise.Div>(68);
                    card.AddComponentParameter(69, "Padding", Blazorise.Padding.Is1);
                    card.AddAttribute(70, "ChildContent", (RenderFragment)(codeRow =>
                    {
                        codeRow.OpenComponent<Blazorise.Text>(71);
                        codeRow.AddComponentParameter(72, "TextColor", Blazorise.TextColor.Light);
                        codeRow.AddComponentParameter(73, "TextSize", Blazorise.TextSize.Small);
                        codeRow.AddAttribute(74, "ChildContent", (RenderFragment)(text => text.AddContent(75, model.Code)));
                        codeRow.CloseComponent();
                    }));
                    card.CloseComponent();

                    card.OpenComponent<Blazorise.Div>(77);
                    card.AddComponentParameter(78, "TextColor", Blazorise.TextColor.Light);
                    card.AddComponentParameter(79, "Class", "flex-row-container");
                    card.AddComponentParameter(80, "Padding", Blazorise.Padding.Is1);
                    card.AddAttribute(81, "ChildContent", (RenderFragment)(contactRow =>
                    {
                        contactRow.OpenComponent<Blazorise.Text>(82);
                        contactRow.AddAttribute(83, "ChildContent", (RenderFragment)(text =>
                        {
                            text.OpenComponent<Blazorise.Icon>(84);
                            text.AddComponentParameter(85, "Class", "margin-right");
                            text.AddComponentParameter(86, "Name", Blazorise.IconName.Phone);
                            text.CloseComponent();
                            text.AddContent(87, model.Phone);
                        }));
                        contactRow.CloseComponent();

                        contactRow.OpenComponent<Blazorise.Text>(89);
                        contactRow.AddAttribute(90, "ChildContent", (RenderFragment)(text =>
                        {
                            text.OpenComponent<Blazorise.Icon>(91);
                            text.AddComponentParameter(92, "Name", Blazorise.IconName.Briefcase);
                            text.CloseComponent();
                            text.AddContent(93, model.TIN);
                        }));
                        contactRow.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                button.CloseComponent();
            }));
            column.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Confirmation dialog content: a warning icon, a question naming the selected customer, and
    /// No/Yes buttons wired to DiscardSelection and CustomerSelected.
    /// </summary>
    private void RenderQuestionModal(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Blazorise.ModalContent>(100);
        builder.AddComponentParameter(101, "Background", Blazorise.Background.Light);
        builder.AddComponentParameter(102, "TextColor", Blazorise.TextColor.Primary);
        builder.AddComponentParameter(103, "Centered", true);
        builder.AddAttribute(104, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Blazorise.ModalHeader>(105);
            content.AddAttribute(106, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenComponent<Blazorise.ModalTitle>(107);
                header.AddAttribute(108, "ChildContent", (RenderFragment)(title => title.AddContent(109, StringResources.sChangeCustomer)));
                header.CloseComponent();

                header.OpenComponent<Blazorise.CloseButton>(111);
                header.CloseComponent();
            }));
            content.CloseComponent();

            content.OpenComponent<Blazorise.ModalBody>(113);
            content.AddAttribute(114, "ChildContent", (RenderFragment)(body =>
            {
                body.OpenComponent<Blazorise.Div>(115);
                body.AddComponentParameter(116, "Flex", Blazorise.Flex.JustifyContent.Center.AlignItems.Center);
                body.AddComponentParameter(117, "Padding", Blazorise.Padding.Is3);
                body.AddAttribute(118, "ChildContent", (RenderFragment)(iconWrap =>
                {
                    iconWrap.OpenComponent<Blazorise.Icon>(119);
                    iconWrap.AddComponentParameter(120, "Name", Blazorise.IconName.ExclamationTriangle);
                    iconWrap.AddComponentParameter(121, "IconSize", (Blazorise.IconSize?)Blazorise.IconSize.x3);
                    iconWrap.CloseComponent();
                }));
                body.CloseComponent();

                body.OpenComponent<Blazorise.Paragraph>(123);
                body.AddComponentParameter(124, "TextAlignment", Blazorise.TextAlignment.Center);
                // Null-conditional because this fragment renders along with the page, before any
                // customer has been chosen; the name is inserted into the localized question
                // format.
                body.AddAttribute(125, "ChildContent", (RenderFragment)(paragraph =>
                    paragraph.AddContent(126, string.Format(StringResources.sCustomChangeQuestion, _selectedCustomer?.Name))));
                body.CloseComponent();
            }));
            content.CloseComponent();

            content.OpenComponent<Blazorise.ModalFooter>(128);
            content.AddComponentParameter(129, "Flex", Blazorise.Flex.JustifyContent.Center.AlignItems.Center);
            content.AddComponentParameter(130, "Gap", Blazorise.Gap.Is3);
            content.AddAttribute(131, "ChildContent", (RenderFragment)(footer =>
            {
                footer.OpenComponent<Blazorise.Button>(132);
                footer.AddComponentParameter(133, "Color", Blazorise.Color.Primary);
                footer.AddComponentParameter(134, "Outline", true);
                footer.AddComponentParameter(135, "TextColor", Blazorise.TextColor.Primary);
                // No closes the modal and keeps the order's current customer.
                footer.AddComponentParameter(136, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, DiscardSelection));
                footer.AddAttribute(137, "ChildContent", (RenderFragment)(button => button.AddContent(138, StringResources.sNoCancel)));
                footer.CloseComponent();

                footer.OpenComponent<Blazorise.Button>(140);
                footer.AddComponentParameter(141, "Color", Blazorise.Color.Success);
                // Yes commits the change through CustomerSelected, which also leaves the page.
                footer.AddComponentParameter(142, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, CustomerSelected));
                footer.AddAttribute(143, "ChildContent", (RenderFragment)(button => button.AddContent(144, StringResources.sYesImSure)));
                footer.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
