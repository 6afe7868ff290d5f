/*
 * Copies the five fields of per-line specifics (ID, Notes, RocpID, RocsID, RtelID) between view
 * model lists and DTO lists, one object per element in input order. A null list gives an empty
 * list in both directions. The order line conversions call these methods for each line's
 * SpecificsPerEntryLines, so a line without specifics still gets an empty list.
 */
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.ViewModels.Orders;

namespace GalteNo.Models.Extensions.Orders;

public static class PDASpecificsPerEntryLineViewModelExtensions
{
    /// <summary>
    /// A null element in the list is not skipped and throws NullReferenceException when its fields
    /// are read.
    /// </summary>
    public static List<PDASpecificsPerEntryLineDto> ToPDASpecificsPerEntryLineDto(this List<PDASpecificsPerEntryLineViewModel> pdaOrderSpecViewModelList)
    {
        if (pdaOrderSpecViewModelList == null)
        {
            return [];
        }

        List<PDASpecificsPerEntryLineDto> lpdaSpecificsPerEntryLineDto = [];
        foreach (var pdaOrderSpecViewModel in pdaOrderSpecViewModelList)
        {
            lpdaSpecificsPerEntryLineDto.Add(new PDASpecificsPerEntryLineDto
                {
                    ID = pdaOrderSpecViewModel.ID,
                    Notes = pdaOrderSpecViewModel.Notes,
                    RocpID = pdaOrderSpecViewModel.RocpID,
                    RocsID = pdaOrderSpecViewModel.RocsID,
                    RtelID = pdaOrderSpecViewModel.RtelID
                });
        }

        return lpdaSpecificsPerEntryLineDto;
    }

    /// <summary>
    /// Performs the same copy in the other direction, with the same null rule, and no field is
    /// reformatted or parsed.
    /// </summary>
    public static List<PDASpecificsPerEntryLineViewModel> ToPDASpecificsPerEntryLineViewModel(this List<PDASpecificsPerEntryLineDto> pdaOrderSpecDtoList)
    {
        if (pdaOrderSpecDtoList == null)
        {
            return [];
        }

        List<PDASpecificsPerEntryLineViewModel> lpdaSpecificsPerEntryLineViewModel = [];
        foreach (var pdaOrderSpecDto in pdaOrderSpecDtoList)
        {
            lpdaSpecificsPerEntryLineViewModel.Add(new PDASpecificsPerEntryLineViewModel
                {
                    ID = pdaOrderSpecDto.ID,
                    Notes = pdaOrderSpecDto.Notes,
                    RocpID = pdaOrderSpecDto.RocpID,
                    RocsID = pdaOrderSpecDto.RocsID,
                    RtelID = pdaOrderSpecDto.RtelID 
                });
        }

        return lpdaSpecificsPerEntryLineViewModel;
    }

}
