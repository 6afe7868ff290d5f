/*
 * Lets the user set a percent or fixed-amount discount on one order line with a numpad, showing
 * the resulting total as they type. Initialisation fixes one of two modes: if the data service
 * hands over an item, the page edits that item's line in the current order and returns to
 * /tableItems; otherwise it edits a separately handed-over order line and returns to /tableOrder.
 * Each key edits the text in _priceSB, and CalculateDiscount turns that text into _newTotal,
 * rejecting any discount larger than the price. Confirming writes the discount onto the order
 * line, sends it to the server for lines that are not new, and navigates back.
 */
using System.Text;
using Blazorise;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;

namespace GalteNo.Components.Pages;

[Authorize]
[Route("/setItemDiscount")]
public class SetItemDiscount : ComponentBase
{
    [Inject]
    protected IGlobalDataService DataTransferService { get; set; } = null!;
    [Inject]
    protected ICustomNavigationManager Navigation { get; set; } = null!;
    [Inject]
    protected IMessageNotificationService NotificationService { get; set; } = null!;
    [Inject]
    private IPylonWebService<PDAOrderEntryDto> _pylonNewOrderWebService { get; set; } = null!;

    /// <summary>
    /// Null selects order-line mode. Every later branch tests this field to choose where the price
    /// comes from and which page to return to.
    /// </summary>
    private ItemViewModel _lastInsertedItem = null!;
    /// <summary>
    /// Replaced by the order the server returns after a successful confirm.
    /// </summary>
    private PDAOrderEntryViewModel _currentPdaOrderEntry = new();

    /// <summary>
    /// Holds the discount exactly as typed and is rendered next to % or €. It starts as "0", and
    /// clearing, switching mode or a rejected discount reset it to "0" instead of leaving it empty.
    /// </summary>
    private StringBuilder _priceSB = new StringBuilder("0");
    /// <summary>
    /// Read only in order-line mode, that is, when _lastInsertedItem is null.
    /// </summary>
    private PDAOrderLineEntryViewModel _selectedLine = null!;

    /// <summary>
    /// True means the text is a percentage and false means an amount. On confirm it also picks
    /// DiscKindLine 1 or 2.
    /// </summary>
    private bool _isDiscountPercent = true;
    /// <summary>
    /// Stays false until the first numpad press. That press throws away the prefilled discount, so
    /// typing starts from "0".
    /// </summary>
    private bool _anyButtonPressedFirstTime;

    /// <summary>
    /// The price minus the discount. It is shown as the new total and written to the line on
    /// confirm.
    /// </summary>
    private decimal _newTotal;
    /// <summary>
    /// The discount in currency from the last calculation. A percentage entry is converted to an
    /// amount here.
    /// </summary>
    private decimal _newDiscount;

    private string _ItemDescrAndPrice = string.Empty;

    protected override Task OnInitializedAsync()
    {
        // The "as" cast gives null when the transfer object is not an ItemViewModel, and that null
        // selects order-line mode below.
        _lastInsertedItem = (DataTransferService.GetTransferData(false) as ItemViewModel)!;

        _currentPdaOrderEntry = DataTransferService.GetCurrentOrderEntryViewModel();

        if (_lastInsertedItem == null)
        {
            _selectedLine = (DataTransferService.GetTransferData(true) as PDAOrderLineEntryViewModel)!;

            // Starts at the undiscounted price and stays there when the line carries neither
            // discount field.
            _newTotal = Convert.ToDecimal(_selectedLine?.Price);

            // A stored percentage takes precedence over a stored amount. Example: price 10 and 15%
            // give a discount of 1.50, a total of 8.50 and the text "15.00".
            if (_selectedLine?.TDiscLinePerc != null)
            {
                _priceSB.Clear();
                _priceSB.Append(Convert.ToDecimal(_selectedLine.TDiscLinePerc).ToString("0.00"));
                var lineDiscPrice = Convert.ToDecimal(_selectedLine.Price) * Convert.ToDecimal(_selectedLine.TDiscLinePerc) / 100;
                _newTotal = Convert.ToDecimal(_selectedLine?.Price) - lineDiscPrice;
                _isDiscountPercent = true;
            }
            else
            {
                // A stored amount switches the toggle to amount mode. Example: price 10 and amount
                // 2 give a total of 8 and the text "2.00".
                if (_selectedLine?.TDiscLineVal != null)
                {
                    var lineDiscPrice = Convert.ToDecimal(_selectedLine.TDiscLineVal);
                    _priceSB.Clear();
                    _priceSB.Append(lineDiscPrice.ToString("0.00"));
                    _newTotal = Convert.ToDecimal(_selectedLine?.Price) - lineDiscPrice;
                    _isDiscountPercent = false;
                }
            }

            // The header shows the line's price fixed to two decimals.
            _ItemDescrAndPrice = _selectedLine?.ItemDescription + " " + Convert.ToDecimal(_selectedLine?.Price).ToString("0.00") + " €";
        }
        else
        {
            // Looks up the item's line by OrderLineID to prefill any existing discount. If no line
            // matches, the text stays "0" and _newTotal stays 0 until the first key is pressed.
            var item = _currentPdaOrderEntry.OrderLines.FirstOrDefault(x => x.ID.Equals(_lastInsertedItem.OrderLineID));

            if (item != null)
            {
                // The percentage is appended without "0.00" formatting, and the toggle keeps its
                // initial value in this branch.
                if (item.TDiscLinePerc != null)
                {
                    _priceSB.Clear();
                    _priceSB.Append(item.TDiscLinePerc);
                    var lineDiscPrice = Convert.ToDecimal(item.Price) * Convert.ToDecimal(item.TDiscLinePerc) / 100;
                    _newTotal = Convert.ToDecimal(item?.Price) - lineDiscPrice;
                }
                else
                {
                    if (item.TDiscLineVal != null)
                    {
                        var lineDiscPrice = Convert.ToDecimal(item.TDiscLineVal);
                        _priceSB.Clear();
                        _priceSB.Append(lineDiscPrice.ToString("0.00"));
                        _newTotal = Convert.ToDecimal(item?.Price) - lineDiscPrice;
                    }
                }
            }

            // The item's Price string is inserted as stored, with no formatting.
            _ItemDescrAndPrice = _lastInsertedItem?.Name + " " + _lastInsertedItem?.Price + " €";
        }

        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Switching the unit invalidates the typed number, so the text goes back to "0" and the total
    /// goes back to the full price of the active source.
    /// </summary>
    private Task OnDiscountCheckChanged(bool value)
    {
        _isDiscountPercent = value;
        _priceSB.Clear();
        _priceSB.Append("0");
        if (_lastInsertedItem == null)
        {
            _newTotal = Convert.ToDecimal(_selectedLine?.Price);
        }
        else
        {
            _newTotal = Convert.ToDecimal(_lastInsertedItem?.Price);
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// Leaves without saving. In item mode the item is handed back first so that /tableItems can
    /// read it again.
    /// </summary>
    private async Task BackButtonPressed()
    {
        if (_lastInsertedItem == null)
        {
            await Navigation.NavigateTo("/tableOrder");
            return;
        }

        DataTransferService.SetTransferData(_lastInsertedItem);

        await Navigation.NavigateTo("/tableItems");
    }

    private async Task OnNumpadClicked(string button)
    {
        // On the first press of any key the prefilled discount is replaced by "0", so a digit
        // starts a new number instead of extending the old one.
        if (_anyButtonPressedFirstTime == false)
        {
            _anyButtonPressedFirstTime = true;
            _priceSB.Clear();
            _priceSB.Append("0");

            // A first press of "c" leaves without applying anything, in the same way as the back
            // button.
            if (button.Equals("c"))
            {
                if (_lastInsertedItem == null)
                {
                    await Navigation.NavigateTo("/tableOrder");
                    return;
                }

                DataTransferService.SetTransferData(_lastInsertedItem);

                await Navigation.NavigateTo("/tableItems");
                return;
            }
        }

        // Backspace never leaves the text empty. Removing the last digit puts "0" back, and the
        // total follows the shorter text.
        if (button.Equals("b"))
        {
            if (_priceSB.Length > 0)
            {
                _priceSB.Remove(_priceSB.Length - 1, 1);
            }

            if (_priceSB.Length == 0)
            {
                _priceSB.Append("0");
            }

            await CalculateDiscount();
        }
        else
        {
            // On any later press, "c" confirms the discount and writes it to the matching line of
            // the current order.
            if (button.Equals("c"))
            {
                PDAOrderLineEntryViewModel? orderLine = null;

                // Captured before the line is changed, using the default decimal formatting rather
                // than "0.00".
                string newTotalStr = _newTotal.ToString();

                if (_lastInsertedItem == null)
                {
                    // The line is matched by ID inside the current order, so the edits land on the
                    // order's own line object.
                    orderLine = _currentPdaOrderEntry.OrderLines.FirstOrDefault(x => x.ID.Equals(_selectedLine.ID));
                }
                else
                {
                    orderLine = _currentPdaOrderEntry.OrderLines.FirstOrDefault(x => x.ID.Equals(_lastInsertedItem.OrderLineID));
                }

                if (orderLine != null)
                {
                    // The text is parsed again. In percent mode this value is the percentage that
                    // gets stored.
                    decimal disc = Convert.ToDecimal(_priceSB.ToString());
                    decimal itemPrice = 0;
                    if (_lastInsertedItem == null)
                    {
                        itemPrice = Convert.ToDecimal(_selectedLine.Price);
                    }
                    else
                    {
                        itemPrice = Convert.ToDecimal(_lastInsertedItem.Price);
                        // The item's Price becomes the discounted total, so /tableItems receives
                        // the new price.
                        _lastInsertedItem.Price = newTotalStr;
                    }

                    // Both fields are cleared so that only the kind chosen below holds a value.
                    orderLine.TDiscLinePerc = null;
                    orderLine.TDiscLineVal = null;

                    if (_isDiscountPercent)
                    {
                        orderLine.TDiscLinePerc = disc;
                    }
                    else
                    {
                        // The amount is stored as price minus total. Once CalculateDiscount has
                        // accepted the entry this equals the typed amount, for example 10 − 8 = 2.
                        orderLine.TDiscLineVal = itemPrice - _newTotal;
                    }

                    orderLine.DiscKindLine = _isDiscountPercent ? Convert.ToInt16(1) : Convert.ToInt16(2);

                    orderLine.TTotalVal = newTotalStr;

                    // Only lines that are not new are sent to the server. A new line keeps only
                    // the local changes made above.
                    if (!orderLine.IsNewLine)
                    {
                        decimal finalDisc = 0;
                        if (_isDiscountPercent)
                        {
                            finalDisc = disc;
                        }
                        else
                        {
                            finalDisc = itemPrice - _newTotal;
                        }

                        var globalData = DataTransferService.GetGlobalData();
                        var ids = globalData.InitialDataDto;
                        // Args carries the mode flag, the final discount, the whole order, the
                        // initial data, the section and cashier IDs, and a one-element list
                        // holding the changed line as a DTO.
                        var request = new ServerRequestDto()
                        {
                            Domain = "Hercules",
                            Logic = "PDAServer",
                            Operation = "SetItemDiscountPDANew",
                            Args = [
                                _isDiscountPercent,
                                finalDisc,
                                _currentPdaOrderEntry,
                                ids,
                                globalData.SectionId,
                                globalData.CashierId,
                                new List<PDAOrderLineEntryDto>() {
                                    orderLine.ToSinglePDAOrderLineEntryDto()
                                }
                            ]
                        };

                        // If the request fails, the local edits to orderLine stay in the current
                        // order.
                        var result = await _pylonNewOrderWebService.ServerRequest(request, default, true, true, false);

                        if (result.Success)
                        {
                            // On success the server's order replaces the local one, its totals are
                            // recomputed and it is stored back in the global data service.
                            _currentPdaOrderEntry = result.Data!.ToPDAOrderEntrySingleViewModel();
                            _currentPdaOrderEntry.CalculateOrderTotal();
                            DataTransferService.SetCurrentOrderEntryViewModel(_currentPdaOrderEntry);
                        }
                    }

                    // Runs on every confirm, so totals also reflect lines that were changed only
                    // locally.
                    _currentPdaOrderEntry.CalculateOrderTotal();

                    if (_lastInsertedItem == null)
                    {
                        await Navigation.NavigateTo("/tableOrder");
                        return;
                    }

                    DataTransferService.SetTransferData(_lastInsertedItem);

                    await Navigation.NavigateTo("/tableItems");
                    return;
                }
            }
            else
            {
                if (button.Equals("clear"))
                {
                    // Resets the text and the total without recalculating and without showing an
                    // error.
                    _priceSB.Clear();
                    _priceSB.Append("0");
                    if (_lastInsertedItem == null)
                    {
                        _newTotal = Convert.ToDecimal(_selectedLine?.Price);
                    }
                    else
                    {
                        _newTotal = Convert.ToDecimal(_lastInsertedItem?.Price);
                    }

                    return;
                }
                else
                {
                    // Behaves like BackButtonPressed: it leaves without saving and returns to the
                    // page that matches the mode.
                    if (button.Equals("back"))
                    {
                        DataTransferService.GetGlobalData();

                        if (_lastInsertedItem == null)
                        {
                            await Navigation.NavigateTo("/tableOrder");
                            return;
                        }

                        DataTransferService.SetTransferData(_lastInsertedItem);

                        await Navigation.NavigateTo("/tableItems");
                        return;
                    }
                }
            }

            // Handles the leading zero. "0" followed by "0" is ignored, "0" followed by "5"
            // becomes "5", and "0" followed by "." becomes "0.".
            if (_priceSB.Length > 0)
            {
                if (_priceSB[0].Equals('0'))
                {
                    if (_priceSB.Length == 1 && button.Equals("0"))
                    {
                        return;
                    }

                    if (_priceSB.Length == 1)
                    {
                        if (_priceSB[0].Equals('0') && !button.Equals("."))
                        {
                            _priceSB.Remove(_priceSB.Length - 1, 1);
                        }
                    }
                }
            }

            // A second decimal point is ignored, so the text keeps at most one.
            if (button.Equals(".") && _priceSB.ToString().Contains('.'))
            {
                return;
            }

            // Every other key string is appended as typed, and the total is then recalculated from
            // the new text.
            _priceSB.Append(button);

            await CalculateDiscount();
        }
    }

    /// <summary>
    /// Recomputes _newTotal from the typed text and the price of the active source. If the discount
    /// would exceed the price, it resets the text to "0", restores the full price and shows an
    /// error.
    /// </summary>
    private async Task<decimal> CalculateDiscount()
    {
        decimal itemPrice = 0;
        if (_lastInsertedItem == null)
        {
            itemPrice = Convert.ToDecimal(_selectedLine.Price);
        }
        else
        {
            itemPrice = Convert.ToDecimal(_lastInsertedItem.Price);
        }

        // When the text does not parse, the previous total is returned unchanged.
        bool isValid = decimal.TryParse(_priceSB.ToString(), out decimal disc);

        if (!isValid)
        {
            return _newTotal;
        }

        // Example in percent mode: price 20 and 25 give a discount of 5 and a total of 15.
        // Entering 150 gives 30, which is more than 20, so the entry is rejected.
        if (_isDiscountPercent)
        {
            _newDiscount = itemPrice * disc / 100;
            // A discount equal to the price is accepted, so 100% gives a total of 0.
            if (IsPriceGreaterThanDiscount(_newDiscount, itemPrice))
            {
                _newTotal = itemPrice - _newDiscount;
            }
            else
            {
                _priceSB.Clear();
                _priceSB.Append("0");
                _newTotal = itemPrice;
                await NotificationService.ShowErrorMessage(StringResources.sDiscountGreaterError);
            }
        }
        else
        {
            // In amount mode the parsed number is the discount itself. Example: price 20 and 7
            // give a total of 13.
            _newDiscount = disc;
            if (IsPriceGreaterThanDiscount(disc, itemPrice))
            {
                _newTotal = itemPrice - disc;
            }
            else
            {
                _priceSB.Clear();
                _priceSB.Append("0");
                _newTotal = itemPrice;
                await NotificationService.ShowErrorMessage(StringResources.sDiscountGreaterError);
            }
        }

        return _newTotal;
    }

    /// <summary>
    /// Returns true when the price is greater than or equal to the discount, so equality counts as
    /// allowed.
    /// </summary>
    private bool IsPriceGreaterThanDiscount(decimal discount, decimal price)
    {
        if (price >= discount)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds the page by hand instead of from markup. Each sequence number is a fixed literal that
    /// Blazor uses for diffing, so the numbers must stay unique and unchanged between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InfoBar>(0);
        builder.AddComponentParameter(1, "Title", StringResources.sDiscount);
        builder.AddComponentParameter(2, "IsBackButtonVisible", true);
        // The info bar's back button leads to BackButtonPressed.
        builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
        builder.CloseComponent();

        builder.OpenComponent<Div>(5);
        builder.AddComponentParameter(6, "TextColor", TextColor.Primary);
        builder.AddComponentParameter(7, "Class", "item-category-nav__container");
        builder.AddComponentParameter(8, "Flex", (IFluentFlex)Flex.JustifyContent.Center);
        builder.AddComponentParameter(9, "Margin", (IFluentSpacing)Margin.IsAuto.OnX.Is4.FromTop);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.OpenComponent<Heading>(11);
            titleBuilder.AddComponentParameter(12, "Size", HeadingSize.Is3);
            titleBuilder.AddComponentParameter(13, "TextColor", TextColor.Light);
            titleBuilder.AddComponentParameter(14, "TextWeight", TextWeight.Light);
            titleBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(headingBuilder =>
            {
                headingBuilder.AddContent(16, StringResources.sSetItemDiscount);
            }));
            titleBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Div>(18);
        builder.AddComponentParameter(19, "Flex", (IFluentFlex)Flex.JustifyContent.Center);
        builder.AddComponentParameter(20, "Margin", (IFluentSpacing)Margin.IsAuto.OnX.Is1.OnY);
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(itemBuilder =>
        {
            itemBuilder.OpenComponent<Text>(22);
            itemBuilder.AddComponentParameter(23, "TextSize", (IFluentTextSize)TextSize.ExtraSmall);
            itemBuilder.AddComponentParameter(24, "Style", "color:gray;");
            itemBuilder.AddComponentParameter(25, "TextWeight", TextWeight.Light);
            itemBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.AddContent(27, _ItemDescrAndPrice);
            }));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Div>(29);
        builder.AddComponentParameter(30, "Flex", (IFluentFlex)Flex.JustifyContent.Center);
        builder.AddComponentParameter(31, "Margin", (IFluentSpacing)Margin.IsAuto.OnX.Is3.OnY);
        builder.AddAttribute(32, "ChildContent", (RenderFragment)(valueBuilder =>
        {
            valueBuilder.OpenComponent<Heading>(33);
            valueBuilder.AddComponentParameter(34, "Size", HeadingSize.Is1);
            valueBuilder.AddComponentParameter(35, "TextWeight", TextWeight.Light);
            valueBuilder.AddAttribute(36, "ChildContent", (RenderFragment)(headingBuilder =>
            {
                headingBuilder.OpenComponent<Text>(37);
                headingBuilder.AddComponentParameter(38, "TextColor", TextColor.Light);
                headingBuilder.AddComponentParameter(39, "TextSize", (IFluentTextSize)TextSize.Heading1);
                headingBuilder.AddComponentParameter(40, "TextWeight", TextWeight.Light);
                headingBuilder.AddAttribute(41, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    // The text buffer is rendered as typed, so an intermediate value such as "12."
                    // is visible before the next digit.
                    textBuilder.AddContent(42, _priceSB);
                    textBuilder.AddContent(43, _isDiscountPercent ? "%" : "€");
                }));
                headingBuilder.CloseComponent();
            }));
            valueBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Div>(45);
        builder.AddComponentParameter(46, "Flex", (IFluentFlex)Flex.JustifyContent.Center);
        builder.AddComponentParameter(47, "Margin", (IFluentSpacing)Margin.IsAuto.OnX.Is1.OnY);
        builder.AddAttribute(48, "ChildContent", (RenderFragment)(totalBuilder =>
        {
            totalBuilder.OpenComponent<Text>(49);
            totalBuilder.AddComponentParameter(50, "TextSize", (IFluentTextSize)TextSize.Small);
            totalBuilder.AddComponentParameter(51, "TextColor", TextColor.Success);
            totalBuilder.AddComponentParameter(52, "Class", "field-label--name");
            totalBuilder.AddComponentParameter(53, "TextWeight", TextWeight.Light);
            totalBuilder.AddAttribute(54, "ChildContent", (RenderFragment)(textBuilder =>
            {
                // The total is rounded to two decimals and inserted into the localized new-total
                // template.
                textBuilder.AddContent(55, string.Format(StringResources.sNewTotal, _newTotal.ToString("0.00")));
            }));
            totalBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Div>(57);
        builder.AddComponentParameter(58, "TextColor", TextColor.Light);
        builder.AddComponentParameter(59, "Flex", (IFluentFlex)Flex.JustifyContent.Center);
        builder.AddComponentParameter(60, "Margin", (IFluentSpacing)Margin.Is3.OnY.Is3.OnX);
        builder.AddAttribute(61, "ChildContent", (RenderFragment)(switchBuilder =>
        {
            switchBuilder.OpenComponent<Switch<bool>>(62);
            // The switch shows _isDiscountPercent, and each change goes through
            // OnDiscountCheckChanged, which also resets the entry.
            switchBuilder.AddComponentParameter(63, "Checked", _isDiscountPercent);
            switchBuilder.AddComponentParameter(64, "CheckedChanged", EventCallback.Factory.Create<bool>(this, OnDiscountCheckChanged));
            switchBuilder.AddAttribute(65, "ChildContent", (RenderFragment)(labelBuilder =>
            {
                labelBuilder.AddContent(66, StringResources.sAmountPercent);
            }));
            switchBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // Every string the numpad reports goes to OnNumpadClicked, which treats "b", "c", "clear"
        // and "back" as commands and appends anything else.
        builder.OpenComponent<Numpad>(68);
        builder.AddComponentParameter(69, "NumpadClicked", EventCallback.Factory.Create<string>(this, OnNumpadClicked));
        builder.AddComponentParameter(70, "UseDecimals", true);
        builder.CloseComponent();
    }
}
