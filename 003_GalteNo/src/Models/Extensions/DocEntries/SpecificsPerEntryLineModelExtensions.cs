/*
 * Maps one entry-line specific between view model and DTO, copying ID, RtelID, RocpID and Notes. A
 * null input yields a new empty object, not null, so a round trip that starts from null ends with
 * a default instance.
 */
using GalteNo.Shared.Dtos.DocEntries;
using GalteNo.Shared.ViewModels.DocEntries;

namespace GalteNo.Models.Extensions.DocEntries;

public static class SpecificsPerEntryLineModelExtensions
{
    public static SpecificsPerEntryLineDto ToSpecificsPerEntryLineModelDto(this SpecificsPerEntryLineViewModel model)
    {
        if (model == null) return new SpecificsPerEntryLineDto();
        return new SpecificsPerEntryLineDto
        {
            ID = model.ID,
            RtelID = model.RtelID,
            RocpID = model.RocpID,
            Notes = model.Notes
        };
    }

    /// <summary>
    /// Mirror of the method above; the four copied fields must be kept matched in both.
    /// </summary>
    public static SpecificsPerEntryLineViewModel ToSpecificsPerEntryLineViewModel(this SpecificsPerEntryLineDto dto)
    {
        if (dto == null) return new SpecificsPerEntryLineViewModel();
        return new SpecificsPerEntryLineViewModel
        {
            ID = dto.ID,
            RtelID = dto.RtelID,
            RocpID = dto.RocpID,
            Notes = dto.Notes
        };
    }
}
