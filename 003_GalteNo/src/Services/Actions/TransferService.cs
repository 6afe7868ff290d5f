/*
 * Returns whether an action's send-to-prep-center parameter is set. The result is true only when
 * the value parses as the short 1; missing data or any other value gives false.
 */
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Actions;

namespace GalteNo.Services.Actions
{
    public class TransferService : IActionService
    {
        /// <inheritdoc />
        public object Process(ActionDto actionDto)
        {
            var sendToPrepCenter = false;

            if (actionDto.ParamData != null &&
                actionDto.ParamData.TryGetValue(StringResources.sSendToPrepCenter, out var sendToPrepCenterData))
                if (short.TryParse(sendToPrepCenterData?.ToString(), out var result))
                    sendToPrepCenter = result == 1;

            return sendToPrepCenter;
        }
    }
}
