/*
 * Keeps the PDA action list and one IActionService per action type, and runs the matching service
 * on request. InitializeActions must be called first: it replaces the stored list and rebuilds the
 * service map. ProcessAction then looks up the service and the first stored action of the
 * requested type, and returns whatever that service's Process produces.
 */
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
            // The list is kept by reference rather than copied, so later changes to the caller's
            // list are seen by ProcessAction.
            _actions = actions;
            _services.Clear();

            foreach (var action in actions)
            {
                // Actions without a PdaAction are skipped. When several actions share a type, only
                // the first one creates a service.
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
            // Both discount kinds map to DiscountService, and any type not listed gives null.
            return action.PdaAction switch
            {
                ActionDto.PDARestActionsEnum.OrderDiscount or
                    ActionDto.PDARestActionsEnum.LineDiscount => new DiscountService(),
                ActionDto.PDARestActionsEnum.ChangePricelist => new ChangePriceListService(),
                ActionDto.PDARestActionsEnum.Transfer => new TransferService(),
                ActionDto.PDARestActionsEnum.Tip => new TipsService(),
                _ => null
            };
        }

        /// <inheritdoc />
        public object? ProcessAction(ActionDto.PDARestActionsEnum actionType)
        {
            // Returns null when the type has no service or no stored action of that type.
            if (!_services.TryGetValue(actionType, out var service)) return null;

            var action = _actions.FirstOrDefault(a => a.PdaAction == actionType);
            if (action == null) return null;

            return service.Process(action);
        }
    }
}
