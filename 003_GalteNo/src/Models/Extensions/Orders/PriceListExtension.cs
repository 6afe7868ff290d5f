/*
 * Turns price list DTOs into view models, copying Id, Name and Code for each one in input order.
 */
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.ViewModels.Orders;

namespace GalteNo.Models.Extensions.Orders;

public static class PriceListExtension
{
    public static List<PriceListViewModel> ToPricelistViewModelList(this List<PriceListDto> priceListDtoList)
    {
        // Null and empty input both return a new empty list, and ToList at the end hands back a
        // fresh copy of the built list.
        if (priceListDtoList == null || priceListDtoList.Count == 0)
        {
            return [];
        }

        List<PriceListViewModel> priceListViewModelList = [];
        foreach (var priceListItem in priceListDtoList)
        {
            priceListViewModelList.Add(new PriceListViewModel
            {
                Id = priceListItem.Id,
                Name = priceListItem.Name,
                Code = priceListItem.Code
            });
        }

        return priceListViewModelList.ToList();
    }
}
