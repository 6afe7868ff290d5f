/*
 * A price-editing page that takes a transferred item or order line, shows its price as editable
 * text and lets the user change it with a numpad. On startup it picks the source from the transfer
 * service and fills the price buffer with that price to two decimals. Keys edit the buffer until
 * confirmation. Confirmation parses the buffer, rewrites the matching order line, recalculates and
 * stores the order, and sends the change to the server when the line already exists there. Back or
 * an early confirm returns to the page the data came from, and a new tip line is deleted when the
 * user backs out.
 */
using Blazorise;
using GalteNo.Helpers.Orders;
using GalteNo.Models;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Text;

namespace GalteNo.Components.Pages
{
    [Authorize]
    [Route("/changeItemPrice")]
    public class ChangeItemPrice : ComponentBase
    {
        /// <summary>
        /// Shared store used to receive the item or line from the previous page and to read and
        /// write the current order between pages.
        /// </summary>
        [Inject]
        protected IGlobalDataService DataTransferService { get; set; }
        [Inject]
        protected ICustomNavigationManager Navigation { get; set; }

        /// <summary>
        /// Service used to send the price change of an existing line to the server.
        /// </summary>
        [Inject]
        private IPylonWebService<PDAOrderEntryDto> _pylonNewOrderWebService { get; set; }

        /// <summary>
        /// Stays false until the first numpad key, so that the first key replaces the prefilled
        /// price instead of extending it.
        /// </summary>
        private bool _anyButtonPressedFirstTime;
        /// <summary>
        /// When set, the page was opened for an item and returns to the item list; when null, it
        /// edits _selectedLine and returns to the order.
        /// </summary>
        private ItemViewModel _lastInsertedItem;
        private PDAOrderEntryViewModel _currentPdaOrderEntry = new PDAOrderEntryViewModel();
        private PDAOrderLineEntryViewModel _selectedLine;
        private bool _isNewTipLine;
        /// <summary>
        /// Text shown as the price and later parsed on confirm; for example, a price of 3.5 starts
        /// here as "3.50".
        /// </summary>
        private StringBuilder _priceSB = new StringBuilder();

        protected override Task OnInitializedAsync()
        {
            // An item transfer takes priority; only when none is present is the selected order
            // line read instead.
            _lastInsertedItem = DataTransferService.GetTransferData(false) as ItemViewModel;
            if (_lastInsertedItem == null)
            {
                _selectedLine = DataTransferService.GetTransferData(true) as PDAOrderLineEntryViewModel;
                // Convert.ToDecimal turns a null price into 0, so a missing line shows "0.00".
                _priceSB.Append(Convert.ToDecimal(_selectedLine?.Price).ToString("0.00"));
            }
            else
            {
                _priceSB.Append(Convert.ToDecimal(_lastInsertedItem?.Price).ToString("0.00"));
            }

            // Marks a line created only for this edit, which must be removed again if the user
            // backs out.
            _isNewTipLine = DataTransferService.GetTransferSecondData() as string == "NewTipLine";
            _currentPdaOrderEntry = DataTransferService.GetCurrentOrderEntryViewModel();

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Leaving without confirming keeps the old price, and a new tip line is deleted first so
        /// no unpriced line stays in the order.
        /// </summary>
        private async Task BackButtonPressed()
        {
            if (_lastInsertedItem == null)
            {
                if (_isNewTipLine)
                {
                    ItemHelper.DeleteLineItem(_currentPdaOrderEntry, _selectedLine);
                }

                await Navigation.NavigateTo("/tableOrder");
            }
            else
            {
                // The item is handed back through the transfer store because the item list page
                // reads it from there.
                DataTransferService.SetTransferData(_lastInsertedItem);
                await Navigation.NavigateTo("/tableItems");
            }
        }

        /// <summary>
        /// Keys are "c" (cancel on the first press, confirm afterwards), "b" (delete last
        /// character), "clear" (reset to "0"), and any other key, which is appended as typed.
        /// </summary>
        private async Task OnNumpadClicked(string button)
        {
            if (!_anyButtonPressedFirstTime)
            {
                _anyButtonPressedFirstTime = true;

                // The prefilled price is discarded on the first key: with "12.50" shown, pressing
                // 3 clears it to "0", which the zero check below replaces, giving "3".
                _priceSB.Clear();
                _priceSB.Append("0");

                // A "c" pressed before any other key leaves the page without changing the price,
                // using the same paths as the back button.
                if (button.Equals("c"))
                {
                    if (_lastInsertedItem == null)
                    {
                        if (_isNewTipLine)
                        {
                            ItemHelper.DeleteLineItem(_currentPdaOrderEntry, _selectedLine);
                        }

                        await Navigation.NavigateTo("/tableOrder");
                    }
                    else
                    {
                        DataTransferService.SetTransferData(_lastInsertedItem);
                        await Navigation.NavigateTo("/tableItems");
                    }

                    return;
                }
            }

            if (button.Equals("b"))
            {
                // Example: "3.5" becomes "3."; emptying the buffer puts back "0", so the display
                // never goes blank.
                if (_priceSB.Length > 0)
                {
                    _priceSB.Remove(_priceSB.Length - 1, 1);
                }

                if (_priceSB.Length == 0)
                {
                    _priceSB.Append("0");
                }

                return;
            }

            if (button.Equals("c"))
            {
                PDAOrderLineEntryViewModel newLine = null;
                var currentPrice = _priceSB.ToString();
                if (_lastInsertedItem == null)
                {
                    // Finds the line in the stored order by ID, so the edit is made on the order's
                    // own line and not only on the transferred copy.
                    newLine = _currentPdaOrderEntry.OrderLines.FirstOrDefault(x => x.ID.Equals(_selectedLine.ID));
                }
                else
                {
                    newLine  = _currentPdaOrderEntry.OrderLines.FirstOrDefault(x => x.ID.Equals(_lastInsertedItem.OrderLineID));

                    // The item's price string is updated here, before parsing, so it changes even
                    // when no matching line exists or parsing fails.
                    _lastInsertedItem.Price = currentPrice;
                }

                if (newLine != null)
                {
                    // decimal.TryParse parses with the current culture, so the decimal separator
                    // typed on the numpad must match it.
                    if (!decimal.TryParse(currentPrice, out var priceAsDecimal))
                    {
                        return;
                    }
                    // The price before this edit is kept in OriginPrice before Price is
                    // overwritten.
                    newLine.OriginPrice = newLine.Price;
                    newLine.Price = priceAsDecimal;
                    newLine.PriceStr = currentPrice;
                    // The line total is the new unit price times the quantity, for example 2.50 ×
                    // 3 gives "7.50".
                    newLine.TTotalVal = (priceAsDecimal * Convert.ToDecimal(newLine.AQty)).ToString("0.00");
                    newLine.HasCustomPriceSet = true;


                    // The order total is recalculated and stored first, so the local change is
                    // kept even if the server call below fails.
                    _currentPdaOrderEntry.CalculateOrderTotal();
                    DataTransferService.SetCurrentOrderEntryViewModel(_currentPdaOrderEntry);


                    // Only lines that already exist on the server are sent; new lines stay local
                    // until the order itself is sent.
                    if (!newLine.IsNewLine)
                    {
                        var globalData = DataTransferService.GetGlobalData();
                        var ids = globalData.InitialDataDto;
                        // The request carries the typed price string, the whole order, the initial
                        // data, the section and cashier IDs, and a list holding only the changed
                        // line.
                        var serverRequest = new ServerRequestDto
                        {
                            Domain = "Hercules",
                            Logic = "PDAServer",
                            Operation = "ChangeLinesPricePDANew",
                            Args = new object[] {currentPrice,
                                _currentPdaOrderEntry,
                                ids,
                                globalData.SectionId,
                                globalData.CashierId,
                                new List<PDAOrderLineEntryDto>
                                {
                                    newLine.ToSinglePDAOrderLineEntryDto()
                                }
                            }
                        };

                        var orderChangeResult = await _pylonNewOrderWebService.ServerRequest(serverRequest);
                        if (orderChangeResult.Success)
                        {
                            // On success the server's version of the order replaces the local one
                            // and its totals are recalculated. On failure the locally changed
                            // order stored above remains.
                            _currentPdaOrderEntry = orderChangeResult.Data.ToPDAOrderEntrySingleViewModel();

                            _currentPdaOrderEntry.CalculateOrderTotal();

                            DataTransferService.SetCurrentOrderEntryViewModel(_currentPdaOrderEntry);
                        }
                    }
                    

                    // The return path is the same as for the back button, except that no tip line
                    // is deleted because the price was accepted.
                    if (_lastInsertedItem == null)
                    {
                        await Navigation.NavigateTo("/tableOrder");
                    }
                    else
                    {
                        DataTransferService.SetTransferData(_lastInsertedItem);
                        await Navigation.NavigateTo("/tableItems");
                    }

                    return;
                }
            }
            else if (button.Equals("clear"))
            {
                _priceSB.Clear();
                _priceSB.Append("0");
                return;
            }

            // When the buffer starts with '0', its last character is dropped before the key is
            // appended; for the buffer "0" this replaces the placeholder, so 7 gives "7" instead
            // of "07".
            if (_priceSB.Length > 0)
            {
                if (_priceSB[0].Equals('0'))
                {
                    _priceSB.Remove(_priceSB.Length - 1, 1);
                }
            }

            _priceSB.Append(button);
        }

        /// <summary>
        /// Builds, in order, the title bar with back button, the heading, the hint text, the price
        /// with a euro icon, and a decimal numpad. The sequence numbers are fixed so that the
        /// renderer can match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InfoBar>(0);
            builder.AddComponentParameter(1, "Title", StringResources.sChangePrice);
            builder.AddComponentParameter(2, "IsBackButtonVisible", true);
            builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n\n");

            builder.OpenComponent<Div>(5);
            builder.AddComponentParameter(6, "TextColor", TextColor.Primary);
            builder.AddComponentParameter(7, "Class", "item-category-nav__container");
            builder.AddComponentParameter(8, "Flex", Flex.JustifyContent.Center);
            builder.AddComponentParameter(9, "Margin", Margin.IsAuto.OnX.Is4.FromTop);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.OpenComponent<Heading>(11);
                titleBuilder.AddComponentParameter(12, "Size", HeadingSize.Is3);
                titleBuilder.AddComponentParameter(13, "TextWeight", TextWeight.SemiBold);
                titleBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(headingBuilder =>
                {
                    headingBuilder.AddContent(15, StringResources.sEditUnitPrice);
                }));
                titleBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\n\n");

            builder.OpenComponent<Div>(17);
            builder.AddComponentParameter(18, "Flex", Flex.JustifyContent.Center);
            builder.AddComponentParameter(19, "Margin", Margin.IsAuto.OnX.Is1.OnY);
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(detailBuilder =>
            {
                detailBuilder.OpenComponent<Blazorise.Text>(21);
                detailBuilder.AddComponentParameter(22, "TextSize", TextSize.ExtraSmall);
                detailBuilder.AddComponentParameter(23, "Style", "color:gray;");
                detailBuilder.AddComponentParameter(24, "TextWeight", TextWeight.SemiBold);
                detailBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.AddContent(26, StringResources.sEditUnitPriceDetail);
                }));
                detailBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(27, "\n\n    ");

            builder.OpenComponent<Div>(28);
            builder.AddComponentParameter(29, "Flex", Flex.JustifyContent.Center);
            builder.AddComponentParameter(30, "Margin", Margin.IsAuto.OnX.Is5.OnY);
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(priceBuilder =>
            {
                priceBuilder.OpenComponent<Heading>(32);
                priceBuilder.AddComponentParameter(33, "Size", HeadingSize.Is1);
                priceBuilder.AddComponentParameter(34, "TextWeight", TextWeight.SemiBold);
                priceBuilder.AddAttribute(35, "ChildContent", (RenderFragment)(headingBuilder =>
                {
                    headingBuilder.OpenComponent<Blazorise.Text>(36);
                    headingBuilder.AddComponentParameter(37, "TextColor", TextColor.Primary);
                    headingBuilder.AddComponentParameter(38, "TextSize", TextSize.Heading1);
                    headingBuilder.AddComponentParameter(39, "TextWeight", TextWeight.SemiBold);
                    headingBuilder.AddAttribute(40, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        // The buffer is rendered on each pass, so edits made in OnNumpadClicked
                        // show on the re-render that follows the callback.
                        textBuilder.AddContent(41, _priceSB);
                        textBuilder.AddContent(42, " ");
                        textBuilder.OpenComponent<Icon>(43);
                        textBuilder.AddComponentParameter(44, "Class", "icon-size");
                        textBuilder.AddComponentParameter(45, "Name", IconName.Euro);
                        textBuilder.CloseComponent();
                    }));
                    headingBuilder.CloseComponent();
                }));
                priceBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(46, "\n\n");

            builder.OpenComponent<Numpad>(47);
            // Each key press reaches OnNumpadClicked as a string, and the awaited handler runs
            // before the page re-renders.
            builder.AddComponentParameter(48, "NumpadClicked", EventCallback.Factory.Create<string>(this, OnNumpadClicked));
            builder.AddComponentParameter(49, "UseDecimals", true);
            builder.CloseComponent();
        }
    }
}
