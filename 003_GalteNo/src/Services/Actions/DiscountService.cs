/*
 * Returns the discount settings held in an action's parameters as a Tuple of the locker flag and a
 * list of discounts.
 */
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Actions;

namespace GalteNo.Services.Actions
{
    public class DiscountService : IActionService
    {
        /// <inheritdoc />
        public object Process(ActionDto actionDto)
        {
            var discounts = new List<decimal>();
            var isDiscountLocker = false;

            if (actionDto.ParamData != null)
            {
                // Checks the keys sDiscCat suffixed 1 to 4 and keeps only values that parse as
                // positive decimals, in key order. For example, the values 10, 0, abc and 5 give
                // [10, 5].
                for (var i = 1; i <= 4; i++)
                {
                    var discountKey = $"{StringResources.sDiscCat}{i}";

                    if (actionDto.ParamData.TryGetValue(discountKey, out var discountValue))
                        if (decimal.TryParse(discountValue?.ToString(), out var discount) && discount > 0)
                            discounts.Add(discount);
                }

                // The locker flag is true only when its value parses as the short 1. An absent or
                // any other value leaves it false.
                if (actionDto.ParamData.TryGetValue(StringResources.sDiscountLocker, out var discountLocker))
                    if (short.TryParse(discountLocker?.ToString(), out var result))
                        isDiscountLocker = result == 1;
            }

            return Tuple.Create(isDiscountLocker, discounts);
        }
    }
}
