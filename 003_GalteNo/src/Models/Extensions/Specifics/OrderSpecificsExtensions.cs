/*
 * Converts order "specifics" between DTO and view-model form, both as single objects and as lists.
 * All four methods copy the same thirteen properties, covering the specific itself, its price and
 * price list, and the owning group's id, name, display order, mandatory flag and maximum
 * selection. Values pass through as they are, Price included, with no formatting or sorting. The
 * list methods repeat the assignments inline instead of calling the single-object methods, so a
 * property added to one mapping has to be added in all four places.
 */
using GalteNo.Shared.Dtos.Specifics;
using GalteNo.Shared.ViewModels.Specifics;

namespace GalteNo.Models.Extensions.Specifics
{
    public static class OrderSpecificsExtensions
    {
        /// <summary>
        /// Extension to convert OrderSpecificsViewModel to OrderSpecificsDto
        /// </summary>
        /// <param name="orderSpecificsViewModel"></param>
        /// <returns></returns>
        public static OrderSpecificsDto ToOrderSpecificsDto(this OrderSpecificsViewModel orderSpecificsViewModel)
        {
            // A null view model produces a DTO with all properties at their defaults, never null.
            if (orderSpecificsViewModel == null)
            {
                return new OrderSpecificsDto();
            }

            // Chargeable, Price and PriceListID travel together, so a specific keeps its charge
            // setting and price source across the conversion.
            return new OrderSpecificsDto
            {
                Chargeable = orderSpecificsViewModel.Chargeable,
                DisplayOrder = orderSpecificsViewModel.DisplayOrder,
                Price = orderSpecificsViewModel.Price,
                PriceListID = orderSpecificsViewModel.PriceListID,
                ResOrderSpecificsDisplayOrder = orderSpecificsViewModel.ResOrderSpecificsDisplayOrder,
                ResOrderSpecificsID = orderSpecificsViewModel.ResOrderSpecificsID,
                ResOrderSpecificsIsMandatory = orderSpecificsViewModel.ResOrderSpecificsIsMandatory,
                ResOrderSpecificsMaxSelection = orderSpecificsViewModel.ResOrderSpecificsMaxSelection,
                ResOrderSpecificsName = orderSpecificsViewModel.ResOrderSpecificsName,
                SpecificIsDefault = orderSpecificsViewModel.SpecificIsDefault,
                SpecificsDescription = orderSpecificsViewModel.SpecificsDescription,
                SpecificsID = orderSpecificsViewModel.SpecificsID,
                SpecificsItemID = orderSpecificsViewModel.SpecificsItemID,
            };
        }

        /// <summary>
        /// Extension to convert OrderSpecificsDto to OrderSpecificsViewModel
        /// </summary>
        /// <param name="orderSpecificsDto"></param>
        /// <returns></returns>
        public static OrderSpecificsViewModel ToOrderSpecificsModel(this OrderSpecificsDto orderSpecificsDto)
        {
            // Null DTO input yields an empty view model, mirroring ToOrderSpecificsDto.
            if (orderSpecificsDto == null)
            {
                return new OrderSpecificsViewModel();
            }

            // Same thirteen assignments in the opposite direction, so converting a view model to a
            // DTO and back returns the same values for these properties.
            return new OrderSpecificsViewModel
            {
                Chargeable = orderSpecificsDto.Chargeable,
                DisplayOrder = orderSpecificsDto.DisplayOrder,
                Price = orderSpecificsDto.Price,
                PriceListID = orderSpecificsDto.PriceListID,
                ResOrderSpecificsDisplayOrder = orderSpecificsDto.ResOrderSpecificsDisplayOrder,
                ResOrderSpecificsID = orderSpecificsDto.ResOrderSpecificsID,
                ResOrderSpecificsIsMandatory = orderSpecificsDto.ResOrderSpecificsIsMandatory,
                ResOrderSpecificsMaxSelection = orderSpecificsDto.ResOrderSpecificsMaxSelection,
                ResOrderSpecificsName = orderSpecificsDto.ResOrderSpecificsName,
                SpecificIsDefault = orderSpecificsDto.SpecificIsDefault,
                SpecificsDescription = orderSpecificsDto.SpecificsDescription,
                SpecificsID = orderSpecificsDto.SpecificsID,
                SpecificsItemID = orderSpecificsDto.SpecificsItemID,
            };
        }

        /// <summary>
        /// Extension to convert List<OrderSpecificsViewModel> to List<OrderSpecificsDto>
        /// </summary>
        /// <param name="orderSpecificsViewModelList"></param>
        /// <returns></returns>
        public static List<OrderSpecificsDto> ToOrderSpecificsDtoList(this List<OrderSpecificsViewModel> orderSpecificsViewModelList)
        {
            // Only null is handled up front. An empty list passes through the loop and comes back
            // as a new empty list, the same result the other files get with an explicit Count
            // check.
            if (orderSpecificsViewModelList == null)
            {
                return new List<OrderSpecificsDto>();
            }

            List<OrderSpecificsDto> orderSpecificsDtoList = new List<OrderSpecificsDto>();
            // Elements are mapped in input order and nothing is filtered, so a list of three view
            // models always yields three DTOs. A null element throws when its properties are read.
            foreach (var orderSpecificsViewModel in orderSpecificsViewModelList)
            {
                // Same mapping as ToOrderSpecificsDto, written out inline.
                orderSpecificsDtoList.Add(new OrderSpecificsDto()
                {
                    Chargeable = orderSpecificsViewModel.Chargeable,
                    DisplayOrder = orderSpecificsViewModel.DisplayOrder,
                    Price = orderSpecificsViewModel.Price,
                    PriceListID = orderSpecificsViewModel.PriceListID,
                    ResOrderSpecificsDisplayOrder = orderSpecificsViewModel.ResOrderSpecificsDisplayOrder,
                    ResOrderSpecificsID = orderSpecificsViewModel.ResOrderSpecificsID,
                    ResOrderSpecificsIsMandatory = orderSpecificsViewModel.ResOrderSpecificsIsMandatory,
                    ResOrderSpecificsMaxSelection = orderSpecificsViewModel.ResOrderSpecificsMaxSelection,
                    ResOrderSpecificsName = orderSpecificsViewModel.ResOrderSpecificsName,
                    SpecificIsDefault = orderSpecificsViewModel.SpecificIsDefault,
                    SpecificsDescription = orderSpecificsViewModel.SpecificsDescription,
                    SpecificsID = orderSpecificsViewModel.SpecificsID,
                    SpecificsItemID = orderSpecificsViewModel.SpecificsItemID,
                });
            }
            return orderSpecificsDtoList;
        }

        /// <summary>
        /// Extension to convert List<OrderSpecificsDto> to List<OrderSpecificsViewModel>
        /// </summary>
        /// <param name="orderSpecificsDtoList"></param>
        /// <returns></returns>
        public static List<OrderSpecificsViewModel> ToOrderSpecificsModelList(this List<OrderSpecificsDto> orderSpecificsDtoList)
        {
            // Null gives an empty view-model list, so callers can bind the result straight away.
            if (orderSpecificsDtoList == null)
            {
                return new List<OrderSpecificsViewModel>();
            }

            List<OrderSpecificsViewModel> orderSpecificsViewModelList = new List<OrderSpecificsViewModel>();
            // Input order is kept, including the ResOrderSpecificsDisplayOrder and DisplayOrder
            // values. Any sorting by them is left to whoever consumes the list.
            foreach (var orderSpecificsDto in orderSpecificsDtoList)
            {
                orderSpecificsViewModelList.Add(new OrderSpecificsViewModel()
                {
                    Chargeable = orderSpecificsDto.Chargeable,
                    DisplayOrder = orderSpecificsDto.DisplayOrder,
                    Price = orderSpecificsDto.Price,
                    PriceListID = orderSpecificsDto.PriceListID,
                    ResOrderSpecificsDisplayOrder = orderSpecificsDto.ResOrderSpecificsDisplayOrder,
                    ResOrderSpecificsID = orderSpecificsDto.ResOrderSpecificsID,
                    ResOrderSpecificsIsMandatory = orderSpecificsDto.ResOrderSpecificsIsMandatory,
                    ResOrderSpecificsMaxSelection = orderSpecificsDto.ResOrderSpecificsMaxSelection,
                    ResOrderSpecificsName = orderSpecificsDto.ResOrderSpecificsName,
                    SpecificIsDefault = orderSpecificsDto.SpecificIsDefault,
                    SpecificsDescription = orderSpecificsDto.SpecificsDescription,
                    SpecificsID = orderSpecificsDto.SpecificsID,
                    SpecificsItemID = orderSpecificsDto.SpecificsItemID,
                });
            }
            return orderSpecificsViewModelList;
        }
    }
}
