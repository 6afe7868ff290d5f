/*
 * Contract that loads ActionDto items and processes one chosen by its PDARestActionsEnum value,
 * returning an object.
 */
using GalteNo.Shared.Dtos.Server;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace GalteNo.Shared.Services.Actions
{
    public interface IPdaActionManagerService
    {
        void InitializeActions(List<ActionDto> actions);
        object ProcessAction(ActionDto.PDARestActionsEnum actionType);
    }
}
