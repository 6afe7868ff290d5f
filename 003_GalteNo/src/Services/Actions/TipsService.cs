/*
 * Returns an action's tip charge item parameter as text. It returns an empty string when the
 * parameter data, the key or its value is missing.
 */
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Actions;

namespace GalteNo.Services.Actions
{
    public class TipsService : IActionService
    {
        /// <inheritdoc />
        public object Process(ActionDto actionDto)
        {
            if (actionDto.ParamData != null &&
                actionDto.ParamData.TryGetValue(StringResources.sTipChargeItem, out var tipChargeItemData))
                return tipChargeItemData?.ToString() ?? string.Empty;

            return string.Empty;
        }
    }
}
