/*
 * A Blazor page lets the user change the quantity of one order line with a numeric pad. On
 * initialization it reads the selected line and a return flag from the global data service, finds
 * the line with the same ID in the current order, and fills a text buffer with the line's
 * quantity. Numpad keys edit that buffer. Confirming writes the parsed quantity (negated for
 * returns) to the line and its linked lines, sends existing non-return lines to the server,
 * recalculates totals, stores the order back and navigates to the table order page.
 */
using GalteNo.Components;
using GalteNo.Helpers.Orders;
using GalteNo.Shared;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Blazorise;
using System.Text;
using GalteNo.Models.Extensions.Orders;

namespace GalteNo.Components.Pages;

[Authorize]
[Route("/changeItemQty")]
public class ChangeItemQuantity : ComponentBase
{
    [Inject] protected IGlobalDataService DataTransferService { get; set; }
    [Inject] protected ICustomNavigationManager Navigation { get; set; }
    [Inject] private IPylonWebService<PDAOrderEntryDto> _pylonNewOrderWebService { get; set; }
    [Inject] protected IMessageNotificationService NotificationService { get; set; }

    /// <summary>
    /// Holds the quantity as typed and is what the large heading shows; the backspace and clear
    /// keys keep it at least "0" so the confirm key always has something to parse.
    /// </summary>
    private StringBuilder _qtySB = new StringBuilder();

    private PDAOrderEntryViewModel _currentPdaOrderEntry = new();
    private PDAOrderLineEntryViewModel _selectedLine;
    /// <summary>
    /// The line in the current order whose ID matches _selectedLine, and the one CalculateQuantity
    /// writes to; it is null when no ID matches, which skips both the quantity update and the
    /// server call.
    /// </summary>
    private PDAOrderLineEntryViewModel _foundLine = new();
    /// <summary>
    /// Stays false until the first numpad key, so the first key can replace the preloaded quantity
    /// instead of appending to it.
    /// </summary>
    private bool _anyButtonPressedFirstTime;
    /// <summary>
    /// True when the second transfer value is the text "ItemReturn"; quantities are then stored
    /// negative and the back button deletes the line.
    /// </summary>
    private bool _isItemReturn;

    protected async override Task OnInitializedAsync()
    {
        _selectedLine = DataTransferService.GetTransferData(true) as PDAOrderLineEntryViewModel;
        _isItemReturn = DataTransferService.GetTransferSecondData() as string == "ItemReturn";
        // AQty 2 is preloaded as "2.00"; if the line or its AQty is null nothing is appended and
        // the buffer starts empty.
        _qtySB.Append(_selectedLine?.AQty?.ToString("0.00"));
        _currentPdaOrderEntry = DataTransferService.GetCurrentOrderEntryViewModel();
        _foundLine = _currentPdaOrderEntry.OrderLines.FirstOrDefault(x => x.ID.Equals(_selectedLine.ID));
        await base.OnInitializedAsync();
    }

    private async Task BackButtonPressed()
    {
        // For a return, leaving with the back button passes the current order and selected line to
        // ItemHelper.DeleteLineItem before navigating away.
        if (_isItemReturn)
        {
            ItemHelper.DeleteLineItem(_currentPdaOrderEntry, _selectedLine);
        }
        await Navigation.NavigateTo("/tableOrder");
    }

    private void CalculateQuantity()
    {
        if(_foundLine is not null)
        {
            // For example, "2.5" becomes 2.5, or -2.5 on a return, and every linked line gets that
            // same value.
            var quantity = Convert.ToDecimal(_qtySB.ToString()) * (_isItemReturn ? -1 : 1);
            _foundLine.AQty = quantity;
            foreach (var line in _foundLine.LinkedLines)
            {
                line.AQty = quantity;
            }
        }
    }

    private async Task OnNumpadClicked(string button)
    {
        if (!_anyButtonPressedFirstTime)
        {
            _anyButtonPressedFirstTime = true;
            // Any first key other than "c" resets the buffer to "0" before the branches below
            // handle it, so preloaded "2.00" followed by "5" reads "5".
            if (!button.Equals("c"))
            {
                _qtySB.Clear();
                _qtySB.Append("0");
            }
            // Runs on the first press only when it is "c", so the line keeps its quantity until
            // a value is confirmed.
            if (button.Equals("c"))
            {
                // A first key of "c" applies the preloaded quantity and leaves, without the zero
                // check or the server call.
                CalculateQuantity();
                await Navigation.NavigateTo("/tableOrder");
                return;
            }
        }

        // Backspace drops the last character; an emptied buffer goes back to "0".
        if (button.Equals("b"))
        {
            if (_qtySB.Length > 0)
            {
                _qtySB.Remove(_qtySB.Length - 1, 1);
            }
            if (_qtySB.Length == 0)
            {
                _qtySB.Append("0");
            }
        }
        else if (button.Equals("c"))
        {
            // The quantity is applied to the line before the zero check, so the line already holds
            // the parsed value when the error below keeps the page open.
            CalculateQuantity();
            var qtyText = _qtySB.ToString();
            if (qtyText.Equals("0"))
            {
                await NotificationService.ShowErrorMessage(StringResources.sQtyNotZero);
                return;
            }
            // Only lines that are not new and not returns are sent to the server; new lines and
            // returns are changed only in the local order.
            if (_foundLine is not null && _foundLine.IsNewLine == false && _isItemReturn == false)
            {
                var globalData = DataTransferService.GetGlobalData();
                var initialDataDto = globalData.InitialDataDto;

                // The found line and all of its linked lines are sent together as DTOs, matching
                // the local update that gave each of them the same quantity.
                var linesList = new List<PDAOrderLineEntryViewModel> { _foundLine };
                linesList.AddRange(_foundLine.LinkedLines);

                var serverRequestDto = new ServerRequestDto
                {
                    Domain = "Hercules",
                    Logic = "PDAServer",
                    Operation = "ChangeLinesQtyPDANew",
                    Args = new object[]
                    {
                        Convert.ToDecimal(qtyText),
                        _currentPdaOrderEntry,
                        initialDataDto,
                        globalData.SectionId,
                        globalData.CashierId,
                        linesList.ToPDAOrderLineEntryDto(),
                    }
                };
                var responseResult = await _pylonNewOrderWebService.ServerRequest(serverRequestDto, default, true, true, false);
                if (responseResult.Success)
                {
                    // On success the order returned by the server replaces the local one; on
                    // failure the locally changed order is kept and still saved below.
                    _currentPdaOrderEntry = responseResult.Data.ToPDAOrderEntrySingleViewModel();
                    _currentPdaOrderEntry.CalculateOrderTotal();
                    DataTransferService.SetCurrentOrderEntryViewModel(_currentPdaOrderEntry);
                }
            }

            // Runs on every confirmed path, so the totals reflect the new quantity even when no
            // server call was made.
            _currentPdaOrderEntry.CalculateOrderTotal();
            DataTransferService.SetCurrentOrderEntryViewModel(_currentPdaOrderEntry);
            await Navigation.NavigateTo("/tableOrder");
        }
        else if (button.Equals("clear"))
        {
            // Clear resets the buffer to "0" rather than leaving it empty.
            _qtySB.Clear();
            _qtySB.Append("0");
        }
        else
        {
            // A lone "0" is removed before a digit key is appended so "0" then "5" reads "5", while
            // "0" then "." reads "0." and "0.5" keeps its zero.
            if (_qtySB.Length > 0)
            {
                if (_qtySB.Length == 1 && _qtySB[0].Equals('0') && !button.Equals("."))
                {
                    _qtySB.Remove(_qtySB.Length - 1, 1);
                }
            }

            // A second decimal point is ignored, so "1.5" followed by "." stays "1.5".
            if (button.Equals(".") && _qtySB.ToString().Contains('.'))
            {
                return;
            }

            _qtySB.Append(button);
        }
    }

    /// <summary>
    /// Builds the page by hand: an info bar with a back button, a title, the line description, the
    /// quantity buffer in a large heading, and a numpad with decimals whose key strings go to
    /// OnNumpadClicked. The sequence numbers are fixed constants that Blazor uses to match elements
    /// between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InfoBar>(0);
        builder.AddComponentParameter(1, "Title", StringResources.sChangeQty);
        builder.AddComponentParameter(2, "IsBackButtonVisible", true);
        builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
        builder.CloseComponent();

        builder.OpenComponent<Blazorise.Div>(5);
        builder.AddComponentParameter(6, "TextColor", TextColor.Primary);
        builder.AddComponentParameter(7, "Class", "item-category-nav__container");
        builder.AddComponentParameter(8, "Flex", (IFluentFlex)Flex.JustifyContent.Center);
        builder.AddComponentParameter(9, "Margin", (IFluentSpacing)Margin.IsAuto.OnX.Is4.FromTop);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.OpenComponent<Blazorise.Heading>(11);
            titleBuilder.AddComponentParameter(12, "Size", HeadingSize.Is3);
            titleBuilder.AddComponentParameter(13, "TextWeight", TextWeight.Light);
            titleBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(headingBuilder =>
            {
                headingBuilder.AddContent(15, StringResources.sChangeQty);
            }));
            titleBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Blazorise.Div>(17);
        builder.AddComponentParameter(18, "Flex", (IFluentFlex)Flex.JustifyContent.Center);
        builder.AddComponentParameter(19, "Margin", (IFluentSpacing)Margin.IsAuto.OnX.Is1.OnY);
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(descriptionBuilder =>
        {
            descriptionBuilder.OpenComponent<Blazorise.Text>(21);
            descriptionBuilder.AddComponentParameter(22, "TextSize", (IFluentTextSize)TextSize.ExtraSmall);
            descriptionBuilder.AddComponentParameter(23, "Style", "color:gray;");
            descriptionBuilder.AddComponentParameter(24, "TextWeight", TextWeight.Light);
            descriptionBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.AddContent(26, _selectedLine?.ItemDescription);
            }));
            descriptionBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Blazorise.Div>(28);
        builder.AddComponentParameter(29, "Flex", (IFluentFlex)Flex.JustifyContent.Center);
        builder.AddComponentParameter(30, "Margin", (IFluentSpacing)Margin.IsAuto.OnX.Is5.OnY);
        builder.AddAttribute(31, "ChildContent", (RenderFragment)(quantityBuilder =>
        {
            quantityBuilder.OpenComponent<Blazorise.Heading>(32);
            quantityBuilder.AddComponentParameter(33, "Size", HeadingSize.Is1);
            quantityBuilder.AddComponentParameter(34, "TextWeight", TextWeight.Light);
            quantityBuilder.AddAttribute(35, "ChildContent", (RenderFragment)(headingBuilder =>
            {
                headingBuilder.OpenComponent<Blazorise.Text>(36);
                headingBuilder.AddComponentParameter(37, "TextColor", TextColor.Primary);
                headingBuilder.AddComponentParameter(38, "TextSize", (IFluentTextSize)TextSize.Heading1);
                headingBuilder.AddComponentParameter(39, "TextWeight", TextWeight.Light);
                headingBuilder.AddAttribute(40, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    // The StringBuilder itself is passed, so each render shows its current text
                    // after a numpad event has changed it.
                    textBuilder.AddContent(41, _qtySB);
                }));
                headingBuilder.CloseComponent();
            }));
            quantityBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Numpad>(43);
        builder.AddComponentParameter(44, "NumpadClicked", EventCallback.Factory.Create<string>(this, OnNumpadClicked));
        builder.AddComponentParameter(45, "UseDecimals", true);
        builder.CloseComponent();
    }
}
