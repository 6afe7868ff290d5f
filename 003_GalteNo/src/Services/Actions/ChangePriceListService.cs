/*
 * Reads the multi-price-list parameter of an action and returns the price list names, split on
 * semicolons.
 */
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Actions;

namespace GalteNo.Services.Actions
{
    public class ChangePriceListService : IActionService
    {
        /// <inheritdoc />
        public object Process(ActionDto actionDto)
        {
            var priceLists = new List<string>();
            // Missing parameter data, a missing key or a null value all give an empty list. Empty
            // segments are dropped, so "A;;B;" yields A and B.
            if (actionDto.ParamData != null &&
                actionDto.ParamData.TryGetValue(StringResources.sMultiPricelists, out var priceListsData) &&
                priceListsData != null)
                priceLists = priceListsData.ToString()?.Split(';', StringSplitOptions.RemoveEmptyEntries).ToList();

            return priceLists;
        }
    }
}
