/*
 * Extension methods that turn lists of PDA item DTOs, or a single one, into item view models for
 * display. Both methods build the view model with the same eleven property assignments, so a field
 * added to one mapping must also be added to the other. Price becomes a two-decimal string, RsmcId
 * is stored as CourseId, and Quantity starts at zero. Null input never yields null: it yields an
 * empty list or a blank view model.
 */
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.ViewModels.Items;

namespace GalteNo.Models.Extensions.Orders
{
    public static class PDAItem
    {
        /// <summary>
        /// Extension to convert PDAItemDto to ItemViewModel
        /// </summary>
        /// <param name="pDAItemDtos"></param>
        /// <returns></returns>
        public static List<ItemViewModel> ToItemViewModelList(this List<PDAItemDto> pDAItemDtos)
        {
            // A null or empty source gives a new empty list, so callers can iterate the result
            // without a null check.
            if (pDAItemDtos == null || pDAItemDtos.Count == 0)
            {
                return new List<ItemViewModel>();
            }

            List<ItemViewModel> pDAItemViewModels = new List<ItemViewModel>();

            foreach (var pDAItem in pDAItemDtos)
            {
                // Each item gets Quantity 0 whatever the source holds. A Price of 12.5 becomes
                // "12.50" (the decimal separator follows the current culture), and a null Price
                // stays null through the ?. operator.
                pDAItemViewModels.Add(new ItemViewModel
                {
                    Id = pDAItem.Id,
                    Name = pDAItem.Name,
                    Code = pDAItem.Code,
                    Price = pDAItem.Price?.ToString("0.00"),
                    ChangePrice = pDAItem.ChangePrice,
                    CourseId = pDAItem.RsmcId,
                    SALALTERMUPRICE = pDAItem.SalAlterMuPrice,
                    MsntID = pDAItem.MsntID,
                    Quantity = default(decimal),
                    AutoSpecs = pDAItem.AutoSpecs,
                    DiscountType = pDAItem.DiscountType
                });
            }
            return pDAItemViewModels;
        }

        public static ItemViewModel ToItemSingleViewModel(this PDAItemDto pDAItemDto)
        {
            // A null DTO yields a view model with all properties at their defaults instead of
            // null.
            if(pDAItemDto == null)
            {
                return new ItemViewModel();
            }

            ItemViewModel itemViewModel = new ItemViewModel
            {
                Id = pDAItemDto.Id,
                Name = pDAItemDto.Name,
                Code = pDAItemDto.Code,
                Price = pDAItemDto.Price?.ToString("0.00"),
                ChangePrice = pDAItemDto.ChangePrice,
                CourseId = pDAItemDto.RsmcId,
                SALALTERMUPRICE = pDAItemDto.SalAlterMuPrice,
                MsntID = pDAItemDto.MsntID,
                Quantity = default(decimal),
                AutoSpecs = pDAItemDto.AutoSpecs,
                DiscountType = pDAItemDto.DiscountType
            };

            return itemViewModel;
        }
    }
}
