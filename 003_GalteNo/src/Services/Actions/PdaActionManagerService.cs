using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Actions;

namespace GalteNo.Services.Actions
{
    public class PdaActionManagerService : IPdaActionManagerService
    {
        private List<ActionDto> _actions = new();
        private readonly Dictionary<ActionDto.PDARestActionsEnum, IActionService> _services = new();

        /// <inheritdoc />
        public void InitializeActions(List<ActionDto> actions)
        {
            _actions = actions;
            _services.Clear();

            foreach (var action in actions)
            {
                if (!action.PdaAction.HasValue)
                    continue;

                if (_services.ContainsKey(action.PdaAction.Value))
                    continue;

                var service = CreateServiceForAction(action);
                _services[action.PdaAction.Value] = service;
            }
        }

        private IActionService CreateServiceForAction(ActionDto action)
        {
            return action.PdaAction switch
            {
                ActionDto.PDARestActionsEnum.DISCOUNT or
                    ActionDto.PDARestActionsEnum.PERCENT_DISCOUNT => new DiscountService(),
                ActionDto.PDARestActionsEnum.PRICE_LIST => new ChangePriceListService(),
                ActionDto.PDARestActionsEnum.TRANSFER => new TransferService(),
                ActionDto.PDARestActionsEnum.TIP_CHARGEITEM => new TipsService(),
                _ => null
            };
        }

        /// <inheritdoc />
        public object? ProcessAction(ActionDto.PDARestActionsEnum actionType)
        {
            if (!_services.TryGetValue(actionType, out var service)) return null;

            var action = _actions.FirstOrDefault(a => a.PdaAction == actionType);
            if (action == null) return null;

            return service.Process(action);
        }
    }
}
