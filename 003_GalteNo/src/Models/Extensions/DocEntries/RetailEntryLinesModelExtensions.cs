/*
 * Maps retail entry lines between view model and DTO, copying identifiers, scan and item data, and
 * four enums converted through their Int16 value. Unlike the header mapping, the enums have no
 * null check. Convert.ToInt16 returns 0 for a null object, so a null enum in the source becomes
 * the value 0 in the target, not null. A null input object gives a new default instance.
 */
using GalteNo.Shared.Dtos.DocEntries;
using GalteNo.Shared.ViewModels.DocEntries;

namespace GalteNo.Models.Extensions.DocEntries
{
    public static class RetailEntryLinesModelExtensions
    {
        /// <summary>
        /// A null model gives a default DTO.
        /// </summary>
        public static RetailEntryLinesDto ToRetailEntryLinesDto(this RetailEntryLinesViewModel model)
        {
            if (model == null)
            {
                return new RetailEntryLinesDto();
            }

            // Each enum must have the same numeric value in both enum types for this cast to land
            // on the matching member.
            return new RetailEntryLinesDto
            {
                ID = model.ID,
                RtdeID = model.RtdeID,
                CmdtType = (RetailEntryLinesDto.CommTypeBehaviourEnum?)Convert.ToInt16(model.CmdtType),
                LineNum = model.LineNum,
                LineType = (RetailEntryLinesDto.CommLineTypeEnum?)Convert.ToInt16(model.LineType),
                ScanCode = model.ScanCode,
                ScanCodeType = (RetailEntryLinesDto.ItemScanCodeTypeEnum?)Convert.ToInt16(model.ScanCodeType),
                ScanPropData = model.ScanPropData,
                ItemID = model.ItemID,
                ItemCode = model.ItemCode,
                ItemDescription = model.ItemDescription,
                ItemType = (RetailEntryLinesDto.ItemTypeEnum?)Convert.ToInt16(model.ItemType),
                VtctID = model.VtctID,
            };
        }

        /// <summary>
        /// A null DTO gives a default view model.
        /// </summary>
        public static RetailEntryLinesViewModel ToRetailEntryLineViewModel(this RetailEntryLinesDto dto)
        {
            if (dto == null)
            {
                return new RetailEntryLinesViewModel();
            }

            // Same enum rule as the forward mapping: any source enum that is null arrives here as
            // 0.
            return new RetailEntryLinesViewModel
            {
                ID = dto.ID,
                RtdeID = dto.RtdeID,
                CmdtType = (RetailEntryLinesViewModel.CommTypeBehaviourEnum?)Convert.ToInt16(dto.CmdtType),
                LineNum = dto.LineNum,
                LineType = (RetailEntryLinesViewModel.CommLineTypeEnum?)Convert.ToInt16(dto.LineType),
                ScanCode = dto.ScanCode,
                ScanCodeType = (RetailEntryLinesViewModel.ItemScanCodeTypeEnum?)Convert.ToInt16(dto.ScanCodeType),
                ScanPropData = dto.ScanPropData,
                ItemID = dto.ItemID,
                ItemCode = dto.ItemCode,
                ItemDescription = dto.ItemDescription,
                ItemType = (RetailEntryLinesViewModel.ItemTypeEnum?)Convert.ToInt16(dto.ItemType),
                VtctID = dto.VtctID,
            };
        }
    }
}
