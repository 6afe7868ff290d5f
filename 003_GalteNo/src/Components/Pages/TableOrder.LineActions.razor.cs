/*
 * Runs the line buttons of the table order page. Most handlers take the selected line or lines
 * from the order view model and then do one of two things: store the line in DataTransferService
 * and navigate to an edit page, or change the order in place through ItemHelper or a server
 * request. A price change first asks the server whether the item's price may be altered. The line
 * discount can open a category modal, and the choice in that modal comes back through
 * SetDiscountByCategory or OnManualClicked, which use the isOrderDiscount flag and _selectedLine.
 * After most actions the selection is cleared and the visibility of the order actions is
 * refreshed.
 */
using GalteNo.Cryptography;
using GalteNo.Shared.Services;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using System.Linq;
using Microsoft.AspNetCore.Components.Web;
using static GalteNo.StringResources;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Helpers.Orders;

namespace GalteNo.Components.Pages
{
    public partial class TableOrder : ComponentBase
    {
        private async Task ChangePriceClicked()
        {
            // Only the first selected line is used, even when several are selected. With no line
            // selected the click does nothing.
            _selectedLine = _pDAOrderEntryViewModel.OrderLines.FirstOrDefault(x => x.IsLineSelected);
            if (_selectedLine is null)
                return;

            ServerRequestDto serverRequest = new ServerRequestDto()
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "AllowItemChangePrice",
                Args = new object[] { _selectedLine.ItemID }
            };

            // The bool web service returns the permission in response.Data. If the request fails,
            // nothing else happens and the selection stays as it is.
            var response = await _pylonBoolWebService.ServerRequest(serverRequest);
            if (response.Success)
            {
                if (response.Data)
                {
                    // The line is stored in DataTransferService before NavigateTo, since this is
                    // the only route shown by which the price page gets it.
                    DataTransferService.SetTransferData(_selectedLine);
                    await Navigation.NavigateTo("/changeItemPrice");
                    _pDAOrderEntryViewModel.ClearSelectedLines();
                    CheckForOrderActionsVisibility();
                }
                else
                    await NotificationService.ShowErrorMessage(sAlterPriceNotAllowed);
            }
        }

        private async Task ItemDiscountClicked()
        {
            _selectedLine = _pDAOrderEntryViewModel.OrderLines.FirstOrDefault(x => x.IsLineSelected);
            if (_selectedLine is null)
                return;

            // ProcessAction returns an object that is cast to a tuple whose Item2 holds the
            // category percents. If the tuple is null, the ?. yields null, null > 0 is false, and
            // the manual discount page opens.
            _discountParams = (Tuple<bool, List<decimal>>)PdaActionManagerService.ProcessAction(Shared.Dtos.Server.ActionDto.PDARestActionsEnum.LineDiscount);

            if (_discountParams?.Item2.Count > 0)
            {
                // False marks the modal as a line discount, so the modal callbacks act on
                // _selectedLine rather than on the whole order.
                isOrderDiscount = false;
                await _modalDiscCatRef.Show();
            }
            else
            {
                DataTransferService.SetTransferData(_selectedLine);
                await Navigation.NavigateTo("/setItemDiscount");
            }

            // The selection flags are cleared here, but _selectedLine still holds the line for the
            // modal callbacks that run later.
            _pDAOrderEntryViewModel.ClearSelectedLines();
            CheckForOrderActionsVisibility();
        }

        private async Task QuantityClicked()
        {
            _selectedLine = _pDAOrderEntryViewModel.OrderLines.FirstOrDefault(x => x.IsLineSelected);
            if (_selectedLine is null)
                return;

            DataTransferService.SetTransferData(_selectedLine);
            await Navigation.NavigateTo("/changeItemQty");

            _pDAOrderEntryViewModel.ClearSelectedLines();
            CheckForOrderActionsVisibility();
        }

        private async Task ReturnItemClicked()
        {
            _selectedLine = _pDAOrderEntryViewModel.OrderLines.FirstOrDefault(x => x.IsLineSelected);
            if (_selectedLine is null)
                return;
            // DuplicateItems gets a one-item list, so [0] is the new copy of the selected line.
            // The copy, not the original, goes to the quantity page, tagged with "ItemReturn" as
            // the second transfer value.
            var returnLine = ItemHelper.DuplicateItems(_pDAOrderEntryViewModel, new List<PDAOrderLineEntryViewModel> { _selectedLine })[0];

            DataTransferService.SetTransferData(returnLine);
            DataTransferService.SetTransferSecondData("ItemReturn");
            await Navigation.NavigateTo("/changeItemQty");

            _pDAOrderEntryViewModel.ClearSelectedLines();
            CheckForOrderActionsVisibility();
        }

        private Task DuplicateClicked()
        { 
            // Unlike the single-line actions, every selected line is duplicated. With nothing
            // selected, an empty list is passed on.
            var transLinesToDuplicate = _pDAOrderEntryViewModel.OrderLines.Where(x => x.IsLineSelected).ToList();
            ItemHelper.DuplicateItems(_pDAOrderEntryViewModel, transLinesToDuplicate);

            _pDAOrderEntryViewModel.ClearSelectedLines();
            CheckForOrderActionsVisibility();
            return Task.CompletedTask;
        }

        private Task DeleteLineClicked()
        {
            var transLinesToDelete = _pDAOrderEntryViewModel.OrderLines.Where(x => x.IsLineSelected).ToList();
            ItemHelper.DeleteLineItems(_pDAOrderEntryViewModel, transLinesToDelete);

            _pDAOrderEntryViewModel.ClearSelectedLines();

            // The changed view model is stored as the current order. MakeOrderActionsVisible is
            // called here, where the other actions use CheckForOrderActionsVisibility.
            DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
            MakeOrderActionsVisible();
            return Task.CompletedTask;
        }

        private async Task RoomBillingClicked()
        {
            await Navigation.NavigateTo("/roomBilling");
        }

        private async Task OnManualClicked() 
        {
            // isOrderDiscount was set by whichever action opened the modal. The order case passes
            // no line to the next page.
            if (isOrderDiscount)
                await Navigation.NavigateTo("/setOrderDiscount");
            else
            {
                DataTransferService.SetTransferData(_selectedLine);
                await Navigation.NavigateTo("/setItemDiscount");
            }
        }

        private async Task SetDiscountByCategory(decimal discCatPercent)
        {
            if (isOrderDiscount)
                await SetOrderDiscountByCategory(discCatPercent);
            else
                await SetLineDiscountByCategory(discCatPercent);

            // The modal is hidden only after the discount step finishes, and this happens even
            // when the server call did not succeed.
            await _modalDiscCatRef.Hide();
        }

        private async Task SetOrderDiscountByCategory(decimal discCatPercent)
        {
            var globalData = DataTransferService.GetGlobalData();

            // The arguments are the percent, true, the whole order, the initial data, then the
            // section and cashier ids from the global data.
            ServerRequestDto serverRequest = new ServerRequestDto()
            { 
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "SetOrderDiscountPDANew",
                Args = new object[] { Convert.ToDecimal(discCatPercent.ToString()), true, _pDAOrderEntryViewModel, _initialDataDto, globalData.SectionId, globalData.CashierId }
            };

            var response = await _pylonNewOrderWebService.ServerRequest(serverRequest);
            if (response.Success)
            {
                // On success the server result replaces the whole view model, and RoomInfo is set
                // to a new empty RoomInfoViewModel. On failure the order stays unchanged.
                _pDAOrderEntryViewModel = response.Data.ToPDAOrderEntrySingleViewModel();
                _pDAOrderEntryViewModel.RoomInfo = new Shared.ViewModels.Room.RoomInfoViewModel();

                DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
            }
        }

        private async Task SetLineDiscountByCategory(decimal discCatPercent)
        {
            // Only lines already saved on the server go through the server discount call; a new
            // line takes the percent itself, as the manual discount page sets it, and the server
            // applies it when the order is saved.
            if (!_selectedLine.IsNewLine)
            {
                var globalData = DataTransferService.GetGlobalData();
                InitialDataDto _initialData = globalData.InitialDataDto;

                ServerRequestDto serverRequest = new ServerRequestDto()
                {
                    Domain = "Hercules",
                    Logic = "PDAServer",
                    Operation = "SetItemDiscountPDANew",
                    Args = new object[] { true, discCatPercent, _pDAOrderEntryViewModel, _initialData, globalData.SectionId, globalData.CashierId, new List<PDAOrderLineEntryDto>() { _selectedLine.ToSinglePDAOrderLineEntryDto() } }
                };

                var response = await _pylonNewOrderWebService.ServerRequest(serverRequest);
                // A failed response leaves the view model as it was, but the totals are still
                // recalculated below.
                if (response.Success)
                    _pDAOrderEntryViewModel = response.Data.ToPDAOrderEntrySingleViewModel();
            }
            else
            {
                // The line value is cleared so that only the percent is kept, and DiscKindLine is
                // set to 1 along with it.
                _selectedLine.TDiscLineVal = null;
                _selectedLine.TDiscLinePerc = discCatPercent;
                _selectedLine.DiscKindLine = 1;
                // Worked example: with AQty 2, Price 5.50 and percent 10, the calculation is 11.00
                // × 90 / 100 = 9.90, giving "9.90".
                _selectedLine.TTotalVal = (Convert.ToDecimal(_selectedLine.AQty * _selectedLine.Price) * (100 - discCatPercent) / 100).ToString("0.00");
            }

            // Totals are recalculated for both branches before the model is stored as the current
            // order.
            _pDAOrderEntryViewModel.CalculateOrderTotal();
            DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
        }
    }
}
