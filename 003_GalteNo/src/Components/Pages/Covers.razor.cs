/*
 * Blazor page where the user types a cover count on a numpad and records it on the current order.
 * At initialisation it reads, from the shared global data, the route to open afterwards and the
 * section setup for the current section. Digit buttons build up a text buffer, and "b" deletes its
 * last character. "c" confirms the count: it checks the limit, gets the cover item if the section
 * has one, sends the new count to the server, adds an order line when a cover item is configured,
 * stores the order entry and navigates on. The other members read _sectionSetup, so
 * OnInitializedAsync must run first.
 */
#nullable disable
using GalteNo;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json;
using System.Text;

namespace GalteNo.Components.Pages
{
    [Authorize]
    [Route("/covers")]
    public partial class Covers : ComponentBase
    {
        /// <summary>
        /// Holds the digits typed so far. Only OnNumpadClicked changes it, and it is parsed as an
        /// integer on confirmation.
        /// </summary>
        private StringBuilder _coversSB = new StringBuilder("");
        private string _navigateToAfterCover;
        private SectionsSetupDto _sectionSetup;
        private InitialDataDto _initialDataDto;

        [Inject]
        protected IGlobalDataService DataTransferService { get; set; }

        [Inject]
        protected ICustomNavigationManager Navigation { get; set; }

        [Inject]
        private IPylonWebService<int> _pylonWebService { get; set; }

        [Inject]
        private IPylonWebService<PDAItemDto> _pylonItemWebService { get; set; }

        [Inject]
        protected IMessageNotificationService NotificationService { get; set; }

        protected override Task OnInitializedAsync()
        {
            // Route opened after confirmation. It is read once here and kept for the page's
            // lifetime.
            _navigateToAfterCover = DataTransferService.GetTransferData(true) as string;
            var globalData = DataTransferService.GetGlobalData();
            _initialDataDto = globalData.InitialDataDto;
            // This is null if no setup entry matches the current section.
            _sectionSetup = _initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(globalData.SectionId));

            return base.OnInitializedAsync();
        }

        private async Task BackButtonPressed()
        {
            await Navigation.NavigateToLogin("/tableOrder");
        }

        /// <summary>
        /// Returns the cover item cached in global data, or else asks the server for it. Only a
        /// non-null view model is cached, so a failed request returns whatever was cached, which is
        /// null on a first call.
        /// </summary>
        private async Task<ItemViewModel> GetCoverItem()
        {
            var globalData = DataTransferService.GetGlobalData();
            if (globalData.CoverItem != null)
            {
                return globalData.CoverItem;
            }

            var selectedId = string.Empty;
            // The section's default price list is used, and the series price list only when that
            // is empty.
            if (string.IsNullOrEmpty(_sectionSetup.DefaultPriceListId))
            {
                selectedId = _sectionSetup.DefaultSeriesPriceListId;
            }
            else
            {
                selectedId = _sectionSetup.DefaultPriceListId;
            }

            var serverRequestDto = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetPDASingleItemItem",
                Args = new object[]
                {
                    _sectionSetup.CoverItemId,
                    _sectionSetup.BUId,
                    globalData.SectionId,
                    selectedId,
                    _initialDataDto.RestaurantParams.ForbidItemSell,
                    _sectionSetup.DefaultRestDcsrTypeId,
                    null,
                },
            };

            // A new CancellationToken is a default token that is never cancelled.
            var response = await _pylonItemWebService.ServerRequest(serverRequestDto, new CancellationToken());

            if (response.Success)
            {
                var vm = response.Data.ToItemSingleViewModel();
                if (vm != null)
                    globalData.CoverItem = vm;
            }

            return globalData.CoverItem;
        }

        private async Task OnNumpadClicked(string button)
        {
            // Backspace. It does nothing on an empty buffer.
            if (button.Equals("b"))
            {
                if (_coversSB.Length > 0)
                {
                    _coversSB.Remove(_coversSB.Length - 1, 1);
                }

                return;
            }

            if (button.Equals("c"))
            {
                var globalData = DataTransferService.GetGlobalData();
                ItemViewModel coverItem = null;

                // With an empty buffer, confirming skips validation and sends the existing global
                // cover count unchanged.
                if (_coversSB.Length > 0)
                {
                    // The buffer holds only digit buttons, e.g. "12" parses to 12.
                    var cover = Convert.ToInt32(_coversSB.ToString());
                    if (cover > 100)
                    {
                        await NotificationService.ShowErrorMessage(StringResources.sSeatError);
                        return;
                    }

                    if (!string.IsNullOrEmpty(_sectionSetup.CoverItemId))
                    {
                        coverItem = await GetCoverItem();
                        if (coverItem == null)
                            return;
                    }

                    // With a cover item, the typed count adds to the existing covers: 4 recorded
                    // plus 2 typed gives 6. Without one, the typed count replaces the total.
                    if (!string.IsNullOrEmpty(_sectionSetup.CoverItemId))
                        globalData.Covers += cover;
                    else
                        globalData.Covers = cover;
                }

                var currentOrderEntry = DataTransferService.GetCurrentOrderEntryViewModel();
                // Convert.ToInt16 throws OverflowException if the accumulated total exceeds 32767.
                currentOrderEntry.ResCovers = Convert.ToInt16(globalData.Covers);
                var updateCoversDto = new ServerRequestDto
                {
                    Domain = "Hercules",
                    Logic = "PDAServer",
                    Operation = "UpdateResCoversPDANew",
                    Args = new object[] { currentOrderEntry.ID, globalData.Covers },
                };

                var response1 = await _pylonWebService.ServerRequest(updateCoversDto);

                if (!string.IsNullOrEmpty(_sectionSetup.CoverItemId) && _coversSB.Length > 0)
                {
                    // The order line quantity is the newly typed count, not the accumulated total.
                    CreateNewOrderLine(coverItem, currentOrderEntry, Convert.ToInt32(_coversSB.ToString()));
                }
                
                DataTransferService.SetCurrentOrderEntryViewModel(currentOrderEntry);
                await Navigation.NavigateTo(_navigateToAfterCover);
            }
            else
            {
                if (_coversSB.Length > 0)
                {
                    // A leading zero is dropped. With a buffer of "0", pressing "5" removes the
                    // zero and gives "5" instead of "05".
                    if (_coversSB[0].Equals('0'))
                    {
                        _coversSB.Remove(_coversSB.Length - 1, 1);
                    }
                }

                _coversSB.Append(button);
            }
        }

        /// <summary>
        /// Adds a cover line to the order with a fresh GUID as ID. Its line total is quantity times
        /// price, formatted to two decimals: 3 at 2.50 gives "7.50".
        /// </summary>
        void CreateNewOrderLine(ItemViewModel item, PDAOrderEntryViewModel currentPdaOrderEntry, int qty)
        {
            var newOrderLine = new PDAOrderLineEntryViewModel()
            {
                ID = Guid.NewGuid().ToString(),
                AQty = qty,
                Price = Convert.ToDecimal(item.Price),
                ItemCode = item.Code,
                ItemID = item.Id,
                ItemDescription = item.Name,
                Color = 0,
                TTotalVal = (qty * Convert.ToDecimal(item.Price)).ToString("0.00")
            };
            currentPdaOrderEntry.OrderLines.Add(newOrderLine);

            // RunTotal is recomputed over every line, not just the new one, so earlier lines count
            // too.
            currentPdaOrderEntry.RunTotal = currentPdaOrderEntry.OrderLines.Sum(x => (x.AQty * x.Price));
        }
    }
}
