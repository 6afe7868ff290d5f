/*
 * Lets a user pick order lines to settle as one part of a split payment, shows their total, and
 * hands the amount and the marked lines back to the split payment page. On load it takes the
 * current order entry view model from the shared data service and collects the distinct seats of
 * its lines. Clicking a line, Select all, or a seat in the modal sets selection flags on the view
 * model's lines. It then recomputes the total from selected lines whose PaidStatus is absent or 0.
 * Apply stores that total as transfer data, sets PaidStatus to 2 on those lines, saves the view
 * model back to the service and navigates to /splitPayment, while Back only sets a marker string
 * and navigates.
 */
using System.Linq.Expressions;
using Blazorise;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace GalteNo.Components.Pages
{
    /// <summary>
    /// The page can only be opened by an authenticated user at /selectLinesForPayment, and both of
    /// its exits lead to /splitPayment.
    /// </summary>
    [Authorize]
    [Route("/selectLinesForPayment")]
    public class SelectLinesForPayment : ComponentBase
    {
        // Dependency Injections
        [Inject] protected ICustomNavigationManager? Navigation { get; set; }
        /// <summary>
        /// The injected services are declared nullable but are used with the null-forgiving
        /// operator, so the page relies on the container supplying each one.
        /// </summary>
        [Inject] protected IGlobalDataService? DataTransferService { get; set; }
        [Inject] private IPylonWebService<PDAOrderEntryDto> _pylonWebService { get; set; }
        [Inject] protected IMessageNotificationService? NotificationService { get; set; }

        // Local variables
        private PDAOrderEntryViewModel _pDAOrderEntryViewModel { get; set; } = new PDAOrderEntryViewModel();
        /// <summary>
        /// This is the amount shown in the disabled total picker. Only RefreshTotal, OnApplyClicked
        /// and the picker's ValueChanged callback write it, so it starts at 0 on load.
        /// </summary>
        private decimal _linePayAmount;
        private InitialDataDto _initialDataDto;
        /// <summary>
        /// This field is filled by the component reference capture in BuildRenderTree, so Show and
        /// Hide can only be called after the modal has been rendered.
        /// </summary>
        private Modal _seatModal;
        /// <summary>
        /// Holds each distinct seat number in the order it first appears among the order lines. It
        /// is filled once on load and drives the buttons in the seat dialog.
        /// </summary>
        private List<int> _availableSeats = new List<int>();

        // Computed variables
        private bool IsAnyLineSelected => _pDAOrderEntryViewModel.OrderLines.Any(line => line.IsSelectedForGrid);

        // When screen is initialized, the logic below will run.
        protected override async Task OnInitializedAsync()
        {
            // The global data is read here only to take InitialDataDto from it further down.
            GlobalData? data = DataTransferService!.GetGlobalData();
            // Selection flags on these lines are taken as they come from the service. They are not
            // reset here, so IsAnyLineSelected reflects any earlier selection straight away.
            _pDAOrderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();

            // This loop covers every line, including ones with a non-zero PaidStatus, so their
            // seats also get a button. For example, lines on seats 1, 3, 1, 2 give the list [1, 3,
            // 2].
            foreach (var orderLine in _pDAOrderEntryViewModel.OrderLines)
            {
                if (!_availableSeats.Contains(orderLine.Seat))
                {
                    _availableSeats.Add(orderLine.Seat);
                }
            }

            _initialDataDto = data.InitialDataDto!;
            await base.OnInitializedAsync();
        }
        private async Task BackButtonPressed()
        {
            // Back passes this marker string as the transfer value, whereas Apply passes the
            // decimal amount. The split payment page receives whichever of the two was set last.
            DataTransferService!.SetTransferData("IsFromSplitPayment");
            await Navigation!.NavigateTo("/splitPayment");
        }
        // When an item is clicked, we toggle its selection
        private Task OnOrderItemClicked(PDAOrderLineEntryViewModel line)
        {
            // Clicking a listed line flips its flag, so a second click removes it from the
            // selection again.
            line.IsSelectedForGrid = !line.IsSelectedForGrid;

            // The callback is created with this component as its receiver, so Blazor re-renders
            // the page after the handler returns. That re-render updates the total, the check
            // state and Apply's enabled state.
            RefreshTotal();

            return Task.CompletedTask;
        }
        private void RefreshTotal()
        {
            // The sum counts only selected lines that the grid lists (no PaidStatus, or 0), so
            // lines already settled in an earlier split never add to the amount. For example,
            // selected lines of 12.50 and 7.25 give 19.75.
            _linePayAmount = _pDAOrderEntryViewModel.OrderLines
            .Where(x => x.IsSelectedForGrid && (!x.PaidStatus.HasValue || x.PaidStatus == 0))
            .Sum(y => Convert.ToDecimal(y.TTotalVal));
        }
        /// <summary>
        /// Apply repeats the RefreshTotal filter so that the stored amount and the lines marked
        /// below come from the same selection.
        /// </summary>
        private async Task OnApplyClicked()
        {
            _linePayAmount = _pDAOrderEntryViewModel.OrderLines
            .Where(x => x.IsSelectedForGrid && (!x.PaidStatus.HasValue || x.PaidStatus == 0))
            .Sum(y => Convert.ToDecimal(y.TTotalVal));

            // The amount must be set before navigating so the split payment page can read it. If
            // no listed line is selected, it is 0.
            DataTransferService!.SetTransferData(_linePayAmount);

            // Record the items that have been paid.
            foreach (var item in _pDAOrderEntryViewModel.OrderLines)
            {
                // Every selected line that the grid lists becomes paid. Hidden lines keep their
                // status, even if "Select all" or a seat choice selected them.
                if (item.IsSelectedForGrid && (!item.PaidStatus.HasValue || item.PaidStatus == 0))
                {
                    // Status 2 is non-zero, so each line marked here is skipped by this page's
                    // list and total the next time it is built from the same view model.
                    item.PaidStatus = 2;
                }
            }

            // The updated view model goes back to the service before navigation, so the new
            // PaidStatus values and selection flags travel with it.
            DataTransferService!.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);

            await Navigation!.NavigateTo("/splitPayment");
        }
        /// <summary>
        /// Unlike a line click, this only ever sets flags, so pressing it twice leaves everything
        /// selected.
        /// </summary>
        private void SelectAllItemsClicked()
        {
            // This selects every order line, including those the grid hides because they have a
            // non-zero PaidStatus. RefreshTotal still leaves those hidden lines out of the sum.
            foreach (var orderLine in _pDAOrderEntryViewModel.OrderLines)
            {
                orderLine.IsSelectedForGrid = true;
            }

            RefreshTotal();
        }

        /// <summary>
        /// Choosing a seat adds every line on that seat to the selection and leaves lines on other
        /// seats as they were. For example, with lines A and B on seat 2 and line C selected on
        /// seat 1, choosing 2 leaves A, B and C selected.
        /// </summary>
        private async Task SeatClicked(int seat)
        {
            foreach (var orderLine in _pDAOrderEntryViewModel.OrderLines)
            {
                if (orderLine.Seat == seat)
                {
                    orderLine.IsSelectedForGrid = true;
                }
            }

            RefreshTotal();

            // The dialog closes only after the total is recomputed, and the re-render after the
            // callback shows the new state.
            await _seatModal.Hide();
        }

        private async Task OnSelectSeatClicked()
        {
            await _seatModal.Show();
        }

        /// <summary>
        /// The tree is built by hand, so each sequence number must stay fixed for its source
        /// position. Blazor's diff matches frames by these numbers across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Header
            builder.OpenComponent<InfoBar>(0);
            builder.AddAttribute(1, "Title", StringResources.sSelectLinesToPay);
            builder.AddAttribute(2, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
            builder.AddAttribute(3, "IsBackButtonVisible", true);
            builder.CloseComponent();

            builder.OpenComponent<Divider>(5);
            builder.CloseComponent();

            // Total of the selected lines
            builder.OpenComponent<Div>(7);
            // Blazorise fluent values such as Flex, Margin and Padding are passed boxed as object,
            // because AddAttribute takes an object value for these parameters.
            builder.AddAttribute(8, "Flex", (object)Flex.JustifyContent.Start);
            builder.AddAttribute(9, "Margin", (object)Margin.Is1.FromTop);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(totalContainer =>
            {
                totalContainer.OpenComponent<Div>(11);
                totalContainer.AddAttribute(12, "Padding", (object)Padding.Is2);
                totalContainer.AddAttribute(13, "Flex", (object)Flex.Grow.Is1);
                totalContainer.AddAttribute(14, "ChildContent", (RenderFragment)(totalDiv =>
                {
                    totalDiv.OpenComponent<Field>(15);
                    totalDiv.AddAttribute(16, "ChildContent", (RenderFragment)(field =>
                    {
                        field.OpenComponent<FieldLabel>(17);
                        field.AddAttribute(18, "TextColor", (object)TextColor.Success);
                        field.AddAttribute(19, "Class", "field-label--name");
                        field.AddAttribute(20, "ChildContent", (RenderFragment)(label =>
                        {
                            label.AddContent(21, StringResources.sTotal);
                        }));
                        field.CloseComponent();

                        field.OpenComponent<NumericPicker<decimal>>(23);
                        field.AddAttribute(24, "Background", (object)Background.Light);
                        field.AddAttribute(25, "TextColor", (object)TextColor.Primary);
                        // The picker is disabled, so the user cannot type an amount. The value
                        // shown only changes when a selection handler recomputes _linePayAmount
                        // and the page re-renders.
                        field.AddAttribute(26, "Disabled", true);
                        // The total is shown with a euro sign and 2 decimals, so 19.75 appears as
                        // 19.75 with the € symbol.
                        field.AddAttribute(27, "CurrencySymbol", "€");
                        field.AddAttribute(28, "Decimals", (object)2);
                        field.AddAttribute(29, "Value", (object)_linePayAmount);
                        // ValueChanged and ValueExpression bind the picker two-way to
                        // _linePayAmount in the same way @bind-Value would.
                        field.AddAttribute(30, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => _linePayAmount = value));
                        field.AddAttribute(31, "ValueExpression", (Expression<Func<decimal>>)(() => _linePayAmount));
                        field.CloseComponent();
                    }));
                    totalDiv.CloseComponent();
                }));
                totalContainer.CloseComponent();
            }));
            builder.CloseComponent();

            // Unpaid order lines
            builder.OpenComponent<Div>(33);
            builder.AddAttribute(34, "Flex", (object)Flex.JustifyContent.Between);
            builder.AddAttribute(35, "Margin", (object)Margin.Is3.FromBottom);
            builder.AddAttribute(36, "ChildContent", (RenderFragment)(linesContainer =>
            {
                linesContainer.OpenComponent<Div>(37);
                linesContainer.AddAttribute(38, "Class", "table-order");
                linesContainer.AddAttribute(39, "ChildContent", (RenderFragment)(tableOrder =>
                {
                    tableOrder.OpenComponent<Div>(40);
                    tableOrder.AddAttribute(41, "Class", "order-itemlist__container");
                    tableOrder.AddAttribute(42, "ChildContent", (RenderFragment)(itemList =>
                    {
                        // The lines are listed in the view model's order. Hidden lines keep their
                        // selection flag, which still counts toward IsAnyLineSelected.
                        foreach (var line in _pDAOrderEntryViewModel.OrderLines)
                        {
                            // Only lines with no status, or status 0, are listed. Any other value
                            // hides the line and leaves it out of the total.
                            if (line.PaidStatus.HasValue && line.PaidStatus != 0)
                            {
                                continue;
                            }

                            itemList.OpenComponent<Check<bool>>(43);
                            // Since C# 5 each foreach iteration has its own line variable, so
                            // every check's click handler toggles its own line and not the last
                            // one in the loop.
                            itemList.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnOrderItemClicked(line)));
                            // The check state is read from the flag on every render and is not
                            // bound back, so the flag only changes through the click handler
                            // above.
                            itemList.AddAttribute(45, "Checked", line.IsSelectedForGrid);
                            itemList.AddAttribute(46, "ChildContent", (RenderFragment)(check =>
                            {
                                check.OpenComponent<OrderItem>(47);
                                check.AddAttribute(48, "DisableSeatButton", true);
                                check.AddAttribute(49, "ShowSeatButton", true);
                                check.AddAttribute(50, "LineItem", line);
                                // The key is applied to the OrderItem just opened. It lets Blazor
                                // keep each item matched to its line ID when lines drop out of the
                                // list between renders.
                                check.SetKey(line.ID);
                                check.CloseComponent();
                            }));
                            itemList.CloseComponent();
                        }
                    }));
                    tableOrder.CloseComponent();
                }));
                linesContainer.CloseComponent();
            }));
            builder.CloseComponent();

            // Action buttons
            builder.OpenComponent<Div>(52);
            builder.AddAttribute(53, "Background", (object)Background.Light);
            builder.AddAttribute(54, "Padding", (object)Padding.Is2);
            builder.AddAttribute(55, "Class", "remove-order-item-select-all");
            builder.AddAttribute(56, "ChildContent", (RenderFragment)(buttons =>
            {
                buttons.OpenComponent<Button>(57);
                buttons.AddAttribute(58, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, OnApplyClicked));
                buttons.AddAttribute(59, "Color", (object)Color.Success);
                buttons.AddAttribute(60, "Outline", true);
                // Apply is enabled when any line has its flag set, whether or not that line is
                // listed, so the total can be 0 while Apply is still enabled.
                buttons.AddAttribute(61, "Disabled", !IsAnyLineSelected);
                buttons.AddAttribute(62, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(63, StringResources.sApply);
                }));
                buttons.CloseComponent();

                buttons.OpenComponent<Button>(65);
                // Select all re-renders after its handler like the other buttons, because the
                // callback is bound to this component.
                buttons.AddAttribute(66, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, SelectAllItemsClicked));
                buttons.AddAttribute(67, "Color", (object)Color.Primary);
                buttons.AddAttribute(68, "Outline", true);
                buttons.AddAttribute(69, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(70, StringResources.sSelectAllItems);
                }));
                buttons.CloseComponent();

                buttons.OpenComponent<Button>(72);
                // This button only opens the seat dialog. Seats are applied through SeatClicked on
                // the dialog's buttons.
                buttons.AddAttribute(73, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, OnSelectSeatClicked));
                buttons.AddAttribute(74, "Color", (object)Color.Success);
                buttons.AddAttribute(75, "Outline", true);
                buttons.AddAttribute(76, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(77, StringResources.sSelectSeat);
                }));
                buttons.CloseComponent();
            }));
            builder.CloseComponent();

            // Seat selection dialog
            builder.OpenComponent<Modal>(79);
            builder.AddAttribute(80, "ChildContent", (RenderFragment)(modal =>
            {
                modal.OpenComponent<ModalContent>(81);
                modal.AddAttribute(82, "Background", (object)Background.Light);
                modal.AddAttribute(83, "Centered", true);
                modal.AddAttribute(84, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<ModalHeader>(85);
                    content.AddAttribute(86, "ChildContent", (RenderFragment)(header =>
                    {
                        header.OpenComponent<ModalTitle>(87);
                        header.AddAttribute(88, "TextColor", (object)TextColor.Primary);
                        header.AddAttribute(89, "ChildContent", (RenderFragment)(title =>
                        {
                            title.AddContent(90, StringResources.sSelectSeat);
                        }));
                        header.CloseComponent();

                        header.OpenComponent<CloseButton>(92);
                        header.CloseComponent();
                    }));
                    content.CloseComponent();

                    content.OpenComponent<ModalBody>(94);
                    content.AddAttribute(95, "ChildContent", (RenderFragment)(body =>
                    {
                        body.OpenComponent<Grid>(96);
                        body.AddAttribute(97, "Columns", (object)GridColumns.Are3);
                        body.AddAttribute(98, "Gap", (object)Gap.Is1);
                        body.AddAttribute(99, "ChildContent", (RenderFragment)(grid =>
                        {
                            // The dialog shows one button per distinct seat, laid out three per
                            // row. If there are no order lines, the grid is empty.
                            foreach (var seat in _availableSeats)
                            {
                                grid.OpenComponent<Button>(100);
                                grid.AddAttribute(101, "Color", (object)Color.Primary);
                                // Each button captures its own seat value from the loop, so
                                // clicking the button labelled 3 calls SeatClicked(3).
                                grid.AddAttribute(102, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => SeatClicked(seat)));
                                grid.AddAttribute(103, "ChildContent", (RenderFragment)(seatText =>
                                {
                                    seatText.AddContent(104, seat);
                                }));
                                grid.CloseComponent();
                            }
                        }));
                        body.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                modal.CloseComponent();
            }));
            // The reference capture stores the Modal instance in _seatModal. OnSelectSeatClicked
            // and SeatClicked depend on this, because they call Show and Hide on that field.
            builder.AddComponentReferenceCapture(105, value => _seatModal = (Modal)value);
            builder.CloseComponent();
        }
    }
}
