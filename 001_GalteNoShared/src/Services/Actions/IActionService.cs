/*
 * Contract for handling one ActionDto and returning an untyped result object.
 */
using GalteNo.Shared.Dtos.Server;

namespace GalteNo.Shared.Services.Actions;

public interface IActionService
{
    object Process(ActionDto actionDto);
}
