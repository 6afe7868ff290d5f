/*
 * Converts order lines between view model and DTO form and, in the DTO-to-view-model direction,
 * rebuilds the link between main lines and their add-on lines. The view model keeps TTotalVal as
 * text and AQty as a value that can be null, so going to DTOs turns both into decimals, with null
 * becoming 0. Going back, TTotalVal is written as two-decimal text. A line's price falls back to
 * parsing PriceStr when Price is null, with "-" meaning 0. The DTO-to-view-model method needs main
 * lines added before their add-ons, and it gets that order by sorting on LinkedLineID.
 */
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.ViewModels.Orders;

namespace GalteNo.Models.Extensions.Orders;

public static class PDAOrderLineViewModelExtensions
{
    /// <summary>
    /// Converts each view model line to a DTO in input order, and converts its LinkedLines
    /// recursively through this same method, so add-ons at any depth come out nested as they went
    /// in. Nothing is flattened: the top level of the result holds only the lines that were at the
    /// top level of the input. Convert.ToDecimal on text uses the current culture, so for TTotalVal
    /// "12.50" parses to 12.50 where '.' is the decimal separator, and text that is not a number
    /// throws FormatException.
    /// </summary>
    public static List<PDAOrderLineEntryDto> ToPDAOrderLineEntryDto(this List<PDAOrderLineEntryViewModel> pdaOrderLineViewModelList)
    {
        // A null list, including a line's null LinkedLines during recursion, gives an empty list,
        // so a line with no add-ons still gets an empty, non-null LinkedLines in the DTO.
        if (pdaOrderLineViewModelList == null)
        {
            return [];
        }

        List<PDAOrderLineEntryDto> lpdaOrderLineEntryViewModel = [];
        foreach (var pdaOrderLineViewModel in pdaOrderLineViewModelList)
        {
            // Price prefers the numeric Price, and only when it is null is PriceStr parsed. For
            // example, Price null with PriceStr "4.20" gives 4.20, PriceStr "-" gives 0, and a
            // null PriceStr also gives 0 because Convert.ToDecimal returns 0 for a null string.
            lpdaOrderLineEntryViewModel.Add(new PDAOrderLineEntryDto
                {
                    AllowEdit = pdaOrderLineViewModel.AllowEdit,
                    AlterMsntID = pdaOrderLineViewModel.AlterMsntID,
                    AllowChangePrice = pdaOrderLineViewModel.AllowChangePrice,
                    DiscountType = pdaOrderLineViewModel.DiscountType,
                    AMsntID = pdaOrderLineViewModel.AMsntID,
                    ID = pdaOrderLineViewModel.ID,
                    AQty = pdaOrderLineViewModel.AQty == null ? 0 : Convert.ToDecimal(pdaOrderLineViewModel.AQty),
                    Seat = pdaOrderLineViewModel.Seat,
                    AQtyStr = pdaOrderLineViewModel.AQtyStr,
                    Color = pdaOrderLineViewModel.Color,
                    IsNewLine = pdaOrderLineViewModel.IsNewLine,
                    HasCustomPriceSet = pdaOrderLineViewModel.HasCustomPriceSet,
                    IsAltMeasure = pdaOrderLineViewModel.IsAltMeasure,
                    ItemCode = pdaOrderLineViewModel.ItemCode,
                    ItemDescription = pdaOrderLineViewModel.ItemDescription,
                    ItemID = pdaOrderLineViewModel.ItemID,
                    Kit = pdaOrderLineViewModel.Kit,
                    LinkedLineID = pdaOrderLineViewModel.LinkedLineID,
                    MeasurementUnitDecimals = pdaOrderLineViewModel.MeasurementUnitDecimals,
                    PaidStatus = pdaOrderLineViewModel.PaidStatus,
                    PrepCommand = pdaOrderLineViewModel.PrepCommand,
                    PriceStr = pdaOrderLineViewModel.PriceStr,
                    OriginPrice = pdaOrderLineViewModel.OriginPrice,
                    Price = pdaOrderLineViewModel.Price ?? (pdaOrderLineViewModel.PriceStr != "-" ? Convert.ToDecimal(pdaOrderLineViewModel.PriceStr) : 0),
                    RsmcCode = pdaOrderLineViewModel.RsmcCode,
                    LinkedLines = ToPDAOrderLineEntryDto(pdaOrderLineViewModel.LinkedLines),
                    RsmcID = pdaOrderLineViewModel.RsmcID,
                    RtdeID = pdaOrderLineViewModel.RtdeID,
                    Specs = pdaOrderLineViewModel.Specs,
                    TTotalVal = pdaOrderLineViewModel.TTotalVal == null ? 0 : Convert.ToDecimal(pdaOrderLineViewModel.TTotalVal),
                    TTotalValStr = pdaOrderLineViewModel.TTotalValStr,
                    TDiscLinePerc = pdaOrderLineViewModel.TDiscLinePerc,
                    TDiscLineVal = pdaOrderLineViewModel.TDiscLineVal,
                    DiscKindLine = pdaOrderLineViewModel.DiscKindLine,
                    IsSentToPrepCenter = pdaOrderLineViewModel.IsSentToPrepCenter,
                    SpecificsPerEntryLines = pdaOrderLineViewModel.SpecificsPerEntryLines.ToPDASpecificsPerEntryLineDto()
                });
        }

        return lpdaOrderLineEntryViewModel;
    }

    /// <summary>
    /// Maps one line with the same rules as the list method and recurses into LinkedLines through
    /// it. A null line yields a new default DTO rather than null.
    /// </summary>
    public static PDAOrderLineEntryDto ToSinglePDAOrderLineEntryDto(this PDAOrderLineEntryViewModel pdaOrderLineViewModel)
    {
        if (pdaOrderLineViewModel == null)
        {
            return new PDAOrderLineEntryDto();
        }

        return new PDAOrderLineEntryDto
            {
                AllowEdit = pdaOrderLineViewModel.AllowEdit,
                AlterMsntID = pdaOrderLineViewModel.AlterMsntID,
                AllowChangePrice = pdaOrderLineViewModel.AllowChangePrice,
                AMsntID = pdaOrderLineViewModel.AMsntID,
                DiscountType = pdaOrderLineViewModel.DiscountType,
                ID = pdaOrderLineViewModel.ID,
                AQty = pdaOrderLineViewModel.AQty == null ? 0 : Convert.ToDecimal(pdaOrderLineViewModel.AQty),
                Seat = pdaOrderLineViewModel.Seat,
                AQtyStr = pdaOrderLineViewModel.AQtyStr,
                Color = pdaOrderLineViewModel.Color,
                IsNewLine = pdaOrderLineViewModel.IsNewLine,
                IsAltMeasure = pdaOrderLineViewModel.IsAltMeasure,
                ItemCode = pdaOrderLineViewModel.ItemCode,
                HasCustomPriceSet = pdaOrderLineViewModel.HasCustomPriceSet,
                ItemDescription = pdaOrderLineViewModel.ItemDescription,
                ItemID = pdaOrderLineViewModel.ItemID,
                Kit = pdaOrderLineViewModel.Kit,
                LinkedLineID = pdaOrderLineViewModel.LinkedLineID,
                MeasurementUnitDecimals = pdaOrderLineViewModel.MeasurementUnitDecimals,
                PaidStatus = pdaOrderLineViewModel.PaidStatus,
                PrepCommand = pdaOrderLineViewModel.PrepCommand,
                PriceStr = pdaOrderLineViewModel.PriceStr,
                OriginPrice = pdaOrderLineViewModel.OriginPrice,
                Price = pdaOrderLineViewModel.Price ?? (pdaOrderLineViewModel.PriceStr != "-" ? Convert.ToDecimal(pdaOrderLineViewModel.PriceStr) : 0),
                RsmcCode = pdaOrderLineViewModel.RsmcCode,
                RsmcID = pdaOrderLineViewModel.RsmcID,
                RtdeID = pdaOrderLineViewModel.RtdeID,
                Specs = pdaOrderLineViewModel.Specs,
                TTotalVal = pdaOrderLineViewModel.TTotalVal == null ? 0 : Convert.ToDecimal(pdaOrderLineViewModel.TTotalVal),
                TTotalValStr = pdaOrderLineViewModel.TTotalValStr,
                TDiscLinePerc = pdaOrderLineViewModel.TDiscLinePerc,
                TDiscLineVal = pdaOrderLineViewModel.TDiscLineVal,
                DiscKindLine = pdaOrderLineViewModel.DiscKindLine,
                IsSentToPrepCenter = pdaOrderLineViewModel.IsSentToPrepCenter,
                SpecificsPerEntryLines = pdaOrderLineViewModel.SpecificsPerEntryLines.ToPDASpecificsPerEntryLineDto(),
                LinkedLines = ToPDAOrderLineEntryDto(pdaOrderLineViewModel.LinkedLines)
            };
    }

    /// <summary>
    /// Turns a flat DTO line list into main lines with their add-ons nested in LinkedLines. A line
    /// with a null or empty LinkedLineID is a main line and goes to the top level. Any other line
    /// is attached to the first top-level line whose ID equals its LinkedLineID. Only top-level
    /// lines are searched, so an add-on linked to another add-on, or to an ID not in the list, is
    /// dropped without error, and the result can be shorter than the input.
    /// </summary>
    public static List<PDAOrderLineEntryViewModel> ToPDAOrderLineEntryViewModel(this List<PDAOrderLineEntryDto> pdaOrderLineDtoList)
    {
        if (pdaOrderLineDtoList == null)
        {
            return [];
        }

        List<PDAOrderLineEntryViewModel> pdaOrderLineEntryViewModelList = [];
        // Sorting by LinkedLineID puts null and empty IDs first, because the default string
        // comparer ranks null below "" and "" below any other text. This way every main line is in
        // the result before the first add-on looks for its parent, and without the sort an add-on
        // listed ahead of its main line would find nothing and be lost. OrderBy is stable, so main
        // lines keep their input order and the add-ons of one main line keep theirs.
        foreach (var pdaOrderLineDto in pdaOrderLineDtoList.OrderBy(x => x.LinkedLineID))
        {
            if (!string.IsNullOrEmpty(pdaOrderLineDto.LinkedLineID))
            {
                // Matching calls Equals on each main line's ID, so a main line with a null ID
                // throws NullReferenceException once an add-on's search reaches it. When IDs are
                // duplicated, the add-on goes to the first matching line in sorted order.
                var filteredOrderLines = pdaOrderLineEntryViewModelList.Where(x => x.ID.Equals(pdaOrderLineDto.LinkedLineID)).FirstOrDefault();
                // A null result means no main line matched, and the add-on is skipped.
                if (filteredOrderLines != null)
                {
                    // Add-on lines get AQtyStr and PriceStr parsed and reformatted to two
                    // decimals, for example "3.5" becomes "3.50". Main lines keep both strings as
                    // they came. A PriceStr of "-" is kept and counts as a price of 0. Any other
                    // string that is not a number throws here, and a null string turns into "0.00".
                    filteredOrderLines.LinkedLines.Add(new PDAOrderLineEntryViewModel
                    {
                        AllowEdit = pdaOrderLineDto.AllowEdit,
                        AllowChangePrice = pdaOrderLineDto.AllowChangePrice,
                        AlterMsntID = pdaOrderLineDto.AlterMsntID,
                        AMsntID = pdaOrderLineDto.AMsntID,
                        ID = pdaOrderLineDto.ID,
                        AQty = pdaOrderLineDto.AQty,
                        DiscountType = pdaOrderLineDto.DiscountType,
                        Seat = pdaOrderLineDto.Seat,
                        AQtyStr = Convert.ToDecimal(pdaOrderLineDto.AQtyStr).ToString("0.00"),
                        Color = pdaOrderLineDto.Color,
                        IsNewLine = pdaOrderLineDto.IsNewLine,
                        HasCustomPriceSet = pdaOrderLineDto.HasCustomPriceSet,
                        IsAltMeasure = pdaOrderLineDto.IsAltMeasure,
                        ItemCode = pdaOrderLineDto.ItemCode,
                        ItemDescription = pdaOrderLineDto.ItemDescription,
                        ItemID = pdaOrderLineDto.ItemID,
                        Kit = pdaOrderLineDto.Kit,
                        LinkedLineID = pdaOrderLineDto.LinkedLineID,
                        MeasurementUnitDecimals = pdaOrderLineDto.MeasurementUnitDecimals,
                        PaidStatus = pdaOrderLineDto.PaidStatus,
                        PrepCommand = pdaOrderLineDto.PrepCommand,
                        PriceStr = pdaOrderLineDto.PriceStr != "-" ? Convert.ToDecimal(pdaOrderLineDto.PriceStr).ToString("0.00") : pdaOrderLineDto.PriceStr,
                        OriginPrice = pdaOrderLineDto.OriginPrice,
                        Price = pdaOrderLineDto.Price ?? (pdaOrderLineDto.PriceStr != "-" ? Convert.ToDecimal(pdaOrderLineDto.PriceStr) : 0),
                        RsmcCode = pdaOrderLineDto.RsmcCode,
                        RsmcID = pdaOrderLineDto.RsmcID,
                        RtdeID = pdaOrderLineDto.RtdeID,
                        Specs = pdaOrderLineDto.Specs,
                        TTotalVal = (pdaOrderLineDto.TTotalVal)?.ToString("0.00"),
                        TTotalValStr = pdaOrderLineDto.TTotalValStr,
                        TDiscLinePerc = pdaOrderLineDto.TDiscLinePerc,
                        TDiscLineVal = pdaOrderLineDto.TDiscLineVal,
                        DiscKindLine = pdaOrderLineDto.DiscKindLine,
                        IsSentToPrepCenter = pdaOrderLineDto.IsSentToPrepCenter,
                        SpecificsPerEntryLines = pdaOrderLineDto.SpecificsPerEntryLines.ToPDASpecificsPerEntryLineViewModel()
                    });
                }
            }
            else
            {
                // Main lines keep AQtyStr and PriceStr unchanged, while TTotalVal is formatted
                // with two decimals in the current culture, so 7.5 becomes "7.50" and null stays
                // null. LinkedLines is never assigned in this method, so add-ons go into whatever
                // list the new view model's LinkedLines already holds.
                pdaOrderLineEntryViewModelList.Add(new PDAOrderLineEntryViewModel
                {
                    AllowEdit = pdaOrderLineDto.AllowEdit,
                    AllowChangePrice = pdaOrderLineDto.AllowChangePrice,
                    AlterMsntID = pdaOrderLineDto.AlterMsntID,
                    AMsntID = pdaOrderLineDto.AMsntID,
                    ID = pdaOrderLineDto.ID,
                    DiscountType = pdaOrderLineDto.DiscountType,
                    AQty = pdaOrderLineDto.AQty,
                    Seat = pdaOrderLineDto.Seat,
                    AQtyStr = pdaOrderLineDto.AQtyStr,
                    Color = pdaOrderLineDto.Color,
                    IsNewLine = pdaOrderLineDto.IsNewLine,
                    HasCustomPriceSet = pdaOrderLineDto.HasCustomPriceSet,
                    IsAltMeasure = pdaOrderLineDto.IsAltMeasure,
                    ItemCode = pdaOrderLineDto.ItemCode,
                    ItemDescription = pdaOrderLineDto.ItemDescription,
                    ItemID = pdaOrderLineDto.ItemID,
                    Kit = pdaOrderLineDto.Kit,
                    LinkedLineID = pdaOrderLineDto.LinkedLineID,
                    MeasurementUnitDecimals = pdaOrderLineDto.MeasurementUnitDecimals,
                    PaidStatus = pdaOrderLineDto.PaidStatus,
                    PrepCommand = pdaOrderLineDto.PrepCommand,
                    IsSentToPrepCenter = pdaOrderLineDto.IsSentToPrepCenter,
                    PriceStr = pdaOrderLineDto.PriceStr,
                    OriginPrice = pdaOrderLineDto.OriginPrice,
                    Price = pdaOrderLineDto.Price ?? (pdaOrderLineDto.PriceStr != "-" ? Convert.ToDecimal(pdaOrderLineDto.PriceStr) : 0),
                    RsmcCode = pdaOrderLineDto.RsmcCode,
                    RsmcID = pdaOrderLineDto.RsmcID,
                    RtdeID = pdaOrderLineDto.RtdeID,
                    Specs = pdaOrderLineDto.Specs,
                    TTotalVal = (pdaOrderLineDto.TTotalVal)?.ToString("0.00"),
                    TTotalValStr = pdaOrderLineDto.TTotalValStr,
                    TDiscLinePerc = pdaOrderLineDto.TDiscLinePerc,
                    TDiscLineVal = pdaOrderLineDto.TDiscLineVal,
                    DiscKindLine = pdaOrderLineDto.DiscKindLine,
                    SpecificsPerEntryLines = pdaOrderLineDto.SpecificsPerEntryLines.ToPDASpecificsPerEntryLineViewModel()
                });
            }
        }

        // Add-on lines appear only inside their main line's LinkedLines, never at the top level of
        // the returned list.
        return pdaOrderLineEntryViewModelList;
    }
}
