/*
 * Lets an authorized user remove lines for one item from the order held by the global data
 * service, reached at /removeOrderItem/{ItemId}. On initialization it takes that order view model
 * and keeps a separate list of the lines matching the route's ItemId. The render tree shows this
 * list as one OrderItem per line, each with plus, minus and delete buttons. Each handler passes
 * the order and the line to ItemHelper, and where a line goes away it also drops that line from
 * the local list so the next render leaves it out. A remove-all button opens a Blazorise modal:
 * Yes hands every listed line to ItemHelper.ItemListRemove and returns to /tableItems, and No only
 * hides the dialog.
 */
using Blazorise;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace GalteNo.Components.Pages;

/// <summary>
/// Both routes reach this page, and with the bare route ItemId stays null.
/// </summary>
[Authorize]
[Route("/removeOrderItem")]
[Route("/removeOrderItem/{ItemId}")]
public class RemoveOrderItem: ComponentBase
{
    /// <summary>
    /// Set by the reference capture at the end of BuildRenderTree, so it is null until the first
    /// render, and the modal handlers rely on the page having rendered.
    /// </summary>
    private Modal? _questionModal;
    /// <summary>
    /// Replaced in OnInitializedAsync by the order from the data service, and every ItemHelper call
    /// receives this same instance.
    /// </summary>
    private PDAOrderEntryViewModel _pDAOrderEntryViewModel { get; set; } = new PDAOrderEntryViewModel();
    /// <summary>
    /// Built with ToList, so it is a new list and removing from it leaves the order's OrderLines
    /// alone; that is why each removal here also calls ItemHelper.DeleteLineItem.
    /// </summary>
    private List<PDAOrderLineEntryViewModel> _pdaItemOrderLines { get; set; } = new List<PDAOrderLineEntryViewModel>();

    [Parameter]
    public string? ItemId { get; set; }

    [Inject]
    protected IGlobalDataService DataTransferService { get; set; } = default!;

    [Inject] protected ICustomNavigationManager Navigation { get; set; } = default!;

    [Inject] protected IMessageNotificationService NotificationService { get; set; } = default!;

    /// <summary>
    /// The Blazor lifecycle runs this once per component instance, so the list reflects the order
    /// as it stood when the page opened.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _pDAOrderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();
        // Keeps lines whose ItemID equals the route's ItemId and whose Color is 0. With ItemId
        // "12", a line with ItemID "12" and Color 1 is left out. When the bare route leaves ItemId
        // null, only lines with a null ItemID match.
        _pdaItemOrderLines = _pDAOrderEntryViewModel.OrderLines
            .Where(x => x.ItemID == ItemId && x.Color == 0).ToList();
        await base.OnInitializedAsync();
    }

    private async Task CloseModal()
    {
        // Only hides the dialog; the order and the list are not changed.
        await _questionModal.Hide();
    }

    private async Task RemoveAllItemsConfirmClicked()
    {
        // The dialog is hidden before the order changes and the page navigates away.
        await _questionModal.Hide();
        List<GalteNo.Shared.ViewModels.Items.ItemViewModel> items = new List<GalteNo.Shared.ViewModels.Items.ItemViewModel>();
        // Builds one ItemViewModel per listed line, pairing the item id with that line's own ID.
        // For two lines with ID 7 and 9 and ItemID "12", the list gets {Id "12", OrderLineID 7}
        // and {Id "12", OrderLineID 9}.
        foreach (PDAOrderLineEntryViewModel line in _pdaItemOrderLines)
        {
            items.Add(new  GalteNo.Shared.ViewModels.Items.ItemViewModel
            {
                Id = line.ItemID,
                OrderLineID = line.ID
            }); 
        }

        // Passed by ref as null; whatever the helper assigns to it is not read afterwards.
        GalteNo.Shared.ViewModels.Items.ItemViewModel item = null;
        GalteNo.Helpers.Orders.ItemHelper.ItemListRemove(items, _pDAOrderEntryViewModel, ref item);
        // Returns to the table item list after the removal, so the emptied list here is never
        // rendered.
        await Navigation.NavigateTo("/tableItems");
    }

    private async Task RemoveAllItemsClicked()
    {
        // Opens the confirmation dialog; removal waits for its Yes button.
        await _questionModal.Show();
    }

    private async Task DeleteItemClicked(PDAOrderLineEntryViewModel line)
    {
        // Removing the line from the local list first means the re-render that follows the event
        // callback no longer emits an OrderItem for it.
        _pdaItemOrderLines.Remove(line);
        // The local list is separate from the order, so the order itself is updated through the
        // helper.
        GalteNo.Helpers.Orders.ItemHelper.DeleteLineItem(_pDAOrderEntryViewModel, line);
    }

    private async Task BackButtonPressed()
    {
         await Navigation.NavigateTo("/tableItems");
    }
    
    private Task QtyPlusClicked(PDAOrderLineEntryViewModel line)
    {
        // The local list is not touched; the same line object stays listed and is redrawn after
        // the callback.
        GalteNo.Helpers.Orders.ItemHelper.QuanityPlus(_pDAOrderEntryViewModel, line);
        return Task.CompletedTask;
    }

    private Task QtyMinusClicked(PDAOrderLineEntryViewModel line)
    {
        GalteNo.Helpers.Orders.ItemHelper.QuanityMinus(_pDAOrderEntryViewModel, line);
        // A line whose AQty reads 0 after the helper call is removed from both the list and the
        // order, just as with the delete button. For example, if the helper takes AQty from 1 to
        // 0, the line disappears.
        if (line.AQty == 0)
        {
            _pdaItemOrderLines.Remove(line);
            GalteNo.Helpers.Orders.ItemHelper.DeleteLineItem(_pDAOrderEntryViewModel, line);
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diff can match frames between renders; they
    /// must stay constant and not be computed at run time.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InfoBar>(0);
        builder.AddComponentParameter(1, "Title", StringResources.sSelectItemsToRemove);
        builder.AddComponentParameter(2, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
        builder.AddComponentParameter(3, "IsBackButtonVisible", true);
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\n");
        builder.OpenComponent<Divider>(5);
        builder.CloseComponent();
        builder.AddMarkupContent(6, "\n\n");

        builder.OpenComponent<Div>(7);
        builder.AddComponentParameter(8, "Flex", (IFluentFlex)Flex.JustifyContent.Between);
        builder.AddComponentParameter(9, "Margin", (IFluentSpacing)Margin.Is3.FromBottom);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(tableBuilder =>
        {
            tableBuilder.OpenComponent<Div>(11);
            tableBuilder.AddComponentParameter(12, "Class", "table-order");
            tableBuilder.AddAttribute(13, "ChildContent", (RenderFragment)(containerBuilder =>
            {
                containerBuilder.OpenComponent<Div>(14);
                containerBuilder.AddComponentParameter(15, "Class", "order-itemlist__container");
                containerBuilder.AddAttribute(16, "ChildContent", (RenderFragment)(listBuilder =>
                {
                    // Every line reuses sequence numbers 17 to 24 inside the loop. SetKey(line.ID)
                    // lets the diff keep each OrderItem with its own line when one from the middle
                    // of the list is removed.
                    foreach (PDAOrderLineEntryViewModel line in _pdaItemOrderLines)
                    {
                        listBuilder.OpenComponent<OrderItem>(17);
                        listBuilder.AddComponentParameter(18, "ShowSeatButton", false);
                        listBuilder.AddComponentParameter(19, "ShowQtyButton", true);
                        // Callbacks created with this as receiver get the line back from OrderItem
                        // and re-render this page once they complete.
                        listBuilder.AddComponentParameter(20, "OnQtyPlusClicked", EventCallback.Factory.Create<PDAOrderLineEntryViewModel>(this, QtyPlusClicked));
                        listBuilder.AddComponentParameter(21, "OnQtyMinusClicked", EventCallback.Factory.Create<PDAOrderLineEntryViewModel>(this, QtyMinusClicked));
                        listBuilder.AddComponentParameter(22, "ShowDeleteButton", true);
                        listBuilder.AddComponentParameter(23, "OnDeleteClicked", EventCallback.Factory.Create<PDAOrderLineEntryViewModel>(this, DeleteItemClicked));
                        listBuilder.AddComponentParameter(24, "LineItem", line);
                        listBuilder.SetKey(line.ID);
                        listBuilder.CloseComponent();
                    }
                }));
                containerBuilder.CloseComponent();
            }));
            tableBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(25, "\n");

        builder.OpenComponent<Div>(26);
        builder.AddComponentParameter(27, "Padding", (IFluentSpacing)Padding.Is3);
        builder.AddComponentParameter(28, "Background", Background.Light);
        builder.AddComponentParameter(29, "Class", "remove-order-item-select-all");
        builder.AddAttribute(30, "ChildContent", (RenderFragment)(selectAllBuilder =>
        {
            selectAllBuilder.OpenComponent<Button>(31);
            // Opens the confirmation dialog instead of removing anything directly.
            selectAllBuilder.AddComponentParameter(32, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, RemoveAllItemsClicked));
            selectAllBuilder.AddComponentParameter(33, "Color", Color.Primary);
            selectAllBuilder.AddComponentParameter(34, "Outline", true);
            selectAllBuilder.AddAttribute(35, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.AddContent(36, StringResources.sRemoveAllItems);
            }));
            selectAllBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(37, "\n\n");

        // The modal gets no visibility parameter; it is shown and hidden only through the captured
        // _questionModal reference.
        builder.OpenComponent<Modal>(38);
        builder.AddAttribute(39, "ChildContent", (RenderFragment)(modalBuilder =>
        {
            modalBuilder.OpenComponent<ModalContent>(40);
            modalBuilder.AddComponentParameter(41, "Centered", true);
            modalBuilder.AddAttribute(42, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenComponent<ModalHeader>(43);
                contentBuilder.AddAttribute(44, "ChildContent", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenComponent<ModalTitle>(45);
                    headerBuilder.AddAttribute(46, "ChildContent", (RenderFragment)(titleBuilder =>
                    {
                        titleBuilder.AddContent(47, StringResources.sWarning);
                    }));
                    headerBuilder.CloseComponent();
                    headerBuilder.AddMarkupContent(48, "\n                ");
                    headerBuilder.OpenComponent<CloseButton>(49);
                    headerBuilder.CloseComponent();
                }));
                contentBuilder.CloseComponent();
                contentBuilder.AddMarkupContent(50, "\n            ");

                contentBuilder.OpenComponent<ModalBody>(51);
                contentBuilder.AddAttribute(52, "ChildContent", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.OpenComponent<Div>(53);
                    bodyBuilder.AddComponentParameter(54, "Flex", (IFluentFlex)Flex.JustifyContent.Center.AlignItems.Center);
                    bodyBuilder.AddComponentParameter(55, "Padding", (IFluentSpacing)Padding.Is3);
                    bodyBuilder.AddAttribute(56, "ChildContent", (RenderFragment)(iconBuilder =>
                    {
                        iconBuilder.OpenComponent<Icon>(57);
                        iconBuilder.AddComponentParameter(58, "Name", (object)IconName.ExclamationTriangle);
                        iconBuilder.AddComponentParameter(59, "IconSize", (IconSize?)IconSize.x3);
                        iconBuilder.CloseComponent();
                    }));
                    bodyBuilder.CloseComponent();
                    bodyBuilder.AddMarkupContent(60, "\n            ");
                    bodyBuilder.OpenComponent<Paragraph>(61);
                    bodyBuilder.AddComponentParameter(62, "TextAlignment", TextAlignment.Center);
                    bodyBuilder.AddAttribute(63, "ChildContent", (RenderFragment)(questionBuilder =>
                    {
                        questionBuilder.AddContent(64, StringResources.sDeleteAllItemsQuestion);
                    }));
                    bodyBuilder.CloseComponent();
                }));
                contentBuilder.CloseComponent();
                contentBuilder.AddMarkupContent(65, "\n        ");

                contentBuilder.OpenComponent<ModalFooter>(66);
                contentBuilder.AddComponentParameter(67, "Flex", (IFluentFlex)Flex.JustifyContent.Center.AlignItems.Center);
                contentBuilder.AddComponentParameter(68, "Gap", (IFluentGap)Gap.Is3);
                contentBuilder.AddAttribute(69, "ChildContent", (RenderFragment)(footerBuilder =>
                {
                    footerBuilder.OpenComponent<Button>(70);
                    footerBuilder.AddComponentParameter(71, "Color", Color.Success);
                    // Confirms removal of every line still in the local list, including any
                    // changes already made with the plus and minus buttons.
                    footerBuilder.AddComponentParameter(72, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, RemoveAllItemsConfirmClicked));
                    footerBuilder.AddAttribute(73, "ChildContent", (RenderFragment)(yesBuilder =>
                    {
                        yesBuilder.AddContent(74, StringResources.sYes);
                    }));
                    footerBuilder.CloseComponent();
                    footerBuilder.AddMarkupContent(75, "\n            ");
                    footerBuilder.OpenComponent<Button>(76);
                    footerBuilder.AddComponentParameter(77, "Color", Color.Danger);
                    // Cancels the dialog and leaves the order as it is.
                    footerBuilder.AddComponentParameter(78, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, CloseModal));
                    footerBuilder.AddAttribute(79, "ChildContent", (RenderFragment)(noBuilder =>
                    {
                        noBuilder.AddContent(80, StringResources.sNo);
                    }));
                    footerBuilder.CloseComponent();
                }));
                contentBuilder.CloseComponent();
            }));
            modalBuilder.CloseComponent();
        }));
        // Placed inside the Modal frame after its attributes, so _questionModal is assigned this
        // Modal instance when the component is created.
        builder.AddComponentReferenceCapture(81, value => _questionModal = (Modal)value);
        builder.CloseComponent();
    }
}
