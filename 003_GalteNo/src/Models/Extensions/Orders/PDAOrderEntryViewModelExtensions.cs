/*
 * Converts order headers between the view model form and the DTO form, both as lists and as single
 * objects, copying each field one to one. Room details go through the room conversion methods, and
 * order lines go through PDAOrderLineViewModelExtensions, so the shape of a header's lines depends
 * on the direction. Turning DTOs into view models nests add-on lines under their main lines, while
 * turning view models into DTOs keeps that nesting inside each line's LinkedLines. A null argument
 * yields an empty list from the list methods and a new default object from the single methods.
 */
using GalteNo.Models.Extensions.Room;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.ViewModels.Orders;
using GalteNo.Shared.ViewModels.Room;

namespace GalteNo.Models.Extensions.Orders;

public static class PDAOrderEntryViewModelExtensions
{
    /// <summary>
    /// Builds one DTO per view model, in input order. A null element in the list is not skipped,
    /// and reading its fields throws NullReferenceException. Amounts and flags such as BalanceDue,
    /// RunTotal and Locked are copied as they are, with no rounding to ValueDecimals.
    /// </summary>
    public static List<PDAOrderEntryDto> ToPDAOrderEntryDto(this List<PDAOrderEntryViewModel> pdaOrderEntryViewModelList)
    {
        // A null list gives a new empty list rather than null, so callers can enumerate the result
        // without a check.
        if (pdaOrderEntryViewModelList == null)
        {
            return [];
        }

        List<PDAOrderEntryDto> lpdaOrderEntryDto = [];
        foreach (var pdaOrderEntryViewModel in pdaOrderEntryViewModelList)
        {
            // OrderLines goes through ToPDAOrderLineEntryDto, which turns a null list into an
            // empty one and carries each line's add-ons in its LinkedLines instead of flattening
            // them back to the top level. Two lines nested one under the other in the view model
            // therefore come out as a main DTO line holding one linked DTO line.
            lpdaOrderEntryDto.Add(new PDAOrderEntryDto
                {
                    BalanceDue = pdaOrderEntryViewModel.BalanceDue,
                    RoomCode = pdaOrderEntryViewModel.RoomCode,
                    DcsrID = pdaOrderEntryViewModel.DcsrID,
                    AllowToGoOnItems = pdaOrderEntryViewModel.AllowToGoOnItems,
                    Remarks = pdaOrderEntryViewModel.Remarks,
                    BillingOnAccount = pdaOrderEntryViewModel.BillingOnAccount,
                    RoomInfo = pdaOrderEntryViewModel.RoomInfo.ToRoomInfoDto(),
                    BUID = pdaOrderEntryViewModel.BUID,
                    CashID = pdaOrderEntryViewModel.CashID,
                    CashierOrderLock = pdaOrderEntryViewModel.CashierOrderLock,
                    ComputerName = pdaOrderEntryViewModel.ComputerName,
                    CustomerStr = pdaOrderEntryViewModel.CustomerStr,
                    Description = pdaOrderEntryViewModel.Description,
                    HlblID = pdaOrderEntryViewModel.HlblID,
                    ID = pdaOrderEntryViewModel.ID,
                    Locked = pdaOrderEntryViewModel.Locked,
                    OrderLines = pdaOrderEntryViewModel.OrderLines.ToPDAOrderLineEntryDto(),
                    OrderNo = pdaOrderEntryViewModel.OrderNo,
                    PricelistID = pdaOrderEntryViewModel.PricelistID,
                    PricelistName = pdaOrderEntryViewModel.PricelistName,
                    ResCovers = pdaOrderEntryViewModel.ResCovers,
                    Room = pdaOrderEntryViewModel.Room,
                    RsrvID = pdaOrderEntryViewModel.RsrvID,
                    RunTotal = pdaOrderEntryViewModel.RunTotal,
                    StartingBalance = pdaOrderEntryViewModel.StartingBalance,
                    TotalDiscount = pdaOrderEntryViewModel.TotalDiscount,
                    TotalPayment = pdaOrderEntryViewModel.TotalPayment,
                    ValueDecimals = pdaOrderEntryViewModel.ValueDecimals
                });
        }

        return lpdaOrderEntryDto;
    }

    /// <summary>
    /// Builds one view model per DTO, keeping input order. Its order lines go through
    /// ToPDAOrderLineEntryViewModel, which regroups the flat DTO line list: lines with a
    /// LinkedLineID move under the main line whose ID matches, and add-ons whose main line is
    /// missing are left out. For example, DTO lines A and B with B.LinkedLineID equal to A.ID
    /// become one top-level view model line A whose LinkedLines holds B.
    /// </summary>
    public static List<PDAOrderEntryViewModel> ToPDAOrderEntryViewModel(this List<PDAOrderEntryDto> pdaOrderEntryDtoList)
    {
        // Null gives an empty list, the same rule as in the opposite direction.
        if (pdaOrderEntryDtoList == null)
        {
            return [];
        }

        List<PDAOrderEntryViewModel> lpdaOrderEntryViewModel = [];
        var mapper = new Shared.Mappers.PylonPropertyMapper<RoomInfoViewModel>();
        foreach (var pdaOrderEntryDto in pdaOrderEntryDtoList)
        {
            // RoomInfo is handed to ToRoomInfoViewModel as it is, null included, so that method
            // decides what a missing room becomes.
            lpdaOrderEntryViewModel.Add(new PDAOrderEntryViewModel
                {
                    BalanceDue = pdaOrderEntryDto.BalanceDue,
                    DcsrID = pdaOrderEntryDto.DcsrID,
                    RoomCode = pdaOrderEntryDto.RoomCode,
                    RoomInfo = pdaOrderEntryDto.RoomInfo.ToRoomInfoViewModel(),
                    AllowToGoOnItems = pdaOrderEntryDto.AllowToGoOnItems,
                    Remarks = pdaOrderEntryDto.Remarks,
                    BillingOnAccount = pdaOrderEntryDto.BillingOnAccount,
                    BUID = pdaOrderEntryDto.BUID,
                    CashID = pdaOrderEntryDto.CashID,
                    CashierOrderLock = pdaOrderEntryDto.CashierOrderLock,
                    ComputerName = pdaOrderEntryDto.ComputerName,
                    CustomerStr = pdaOrderEntryDto.CustomerStr,
                    Description = pdaOrderEntryDto.Description,
                    HlblID = pdaOrderEntryDto.HlblID,
                    ID = pdaOrderEntryDto.ID,
                    Locked = pdaOrderEntryDto.Locked,
                    OrderLines = pdaOrderEntryDto.OrderLines.ToPDAOrderLineEntryViewModel(),
                    OrderNo = pdaOrderEntryDto.OrderNo,
                    PricelistID = pdaOrderEntryDto.PricelistID,
                    PricelistName = pdaOrderEntryDto.PricelistName,
                    ResCovers = pdaOrderEntryDto.ResCovers,
                    Room = pdaOrderEntryDto.Room,
                    RsrvID = pdaOrderEntryDto.RsrvID,
                    RunTotal = pdaOrderEntryDto.RunTotal,
                    StartingBalance = pdaOrderEntryDto.StartingBalance,
                    TotalDiscount = pdaOrderEntryDto.TotalDiscount,
                    TotalPayment = pdaOrderEntryDto.TotalPayment,
                    ValueDecimals = pdaOrderEntryDto.ValueDecimals
                });
        }

        return lpdaOrderEntryViewModel;
    }

    /// <summary>
    /// Maps one DTO with the same field rules as ToPDAOrderEntryViewModel, so its order lines are
    /// regrouped the same way. A null DTO yields a fresh view model with default values instead of
    /// null, so callers that need to detect a missing order must check before calling.
    /// </summary>
    public static PDAOrderEntryViewModel ToPDAOrderEntrySingleViewModel(this PDAOrderEntryDto pdaOrderEntryDto)
    {
        if (pdaOrderEntryDto == null)
        {
            return new PDAOrderEntryViewModel();
        }

        var mapper = new Shared.Mappers.PylonPropertyMapper<RoomInfoViewModel>();
        return new PDAOrderEntryViewModel
            {
                BalanceDue = pdaOrderEntryDto.BalanceDue,
                DcsrID = pdaOrderEntryDto.DcsrID,
                RoomCode = pdaOrderEntryDto.RoomCode,
                AllowToGoOnItems = pdaOrderEntryDto.AllowToGoOnItems,
                RoomInfo = pdaOrderEntryDto.RoomInfo.ToRoomInfoViewModel(),
                Remarks = pdaOrderEntryDto.Remarks,
                BillingOnAccount = pdaOrderEntryDto.BillingOnAccount,
                BUID = pdaOrderEntryDto.BUID,
                CashID = pdaOrderEntryDto.CashID,
                CashierOrderLock = pdaOrderEntryDto.CashierOrderLock,
                ComputerName = pdaOrderEntryDto.ComputerName,
                CustomerStr = pdaOrderEntryDto.CustomerStr,
                Description = pdaOrderEntryDto.Description,
                HlblID = pdaOrderEntryDto.HlblID,
                ID = pdaOrderEntryDto.ID,
                Locked = pdaOrderEntryDto.Locked,
                OrderLines = pdaOrderEntryDto.OrderLines.ToPDAOrderLineEntryViewModel(),
                OrderNo = pdaOrderEntryDto.OrderNo,
                PricelistID = pdaOrderEntryDto.PricelistID,
                PricelistName = pdaOrderEntryDto.PricelistName,
                ResCovers = pdaOrderEntryDto.ResCovers,
                Room = pdaOrderEntryDto.Room,
                RsrvID = pdaOrderEntryDto.RsrvID,
                RunTotal = pdaOrderEntryDto.RunTotal,
                StartingBalance = pdaOrderEntryDto.StartingBalance,
                TotalDiscount = pdaOrderEntryDto.TotalDiscount,
                TotalPayment = pdaOrderEntryDto.TotalPayment,
                ValueDecimals = pdaOrderEntryDto.ValueDecimals
            };
    }

    /// <summary>
    /// Maps one view model back to a DTO with the same field rules as ToPDAOrderEntryDto, and
    /// add-on lines stay inside each main line's LinkedLines. A null view model yields a default
    /// DTO rather than null.
    /// </summary>
    public static PDAOrderEntryDto ToPDAOrderEntrySingleDto(this PDAOrderEntryViewModel pdaOrderEntryModel)
    {
        if (pdaOrderEntryModel == null)
        {
            return new PDAOrderEntryDto();
        }

        return new PDAOrderEntryDto
            {
                BalanceDue = pdaOrderEntryModel.BalanceDue,
                DcsrID = pdaOrderEntryModel.DcsrID,
                RoomCode = pdaOrderEntryModel.RoomCode,
                Remarks = pdaOrderEntryModel.Remarks,
                RoomInfo = pdaOrderEntryModel.RoomInfo.ToRoomInfoDto(),
                BillingOnAccount = pdaOrderEntryModel.BillingOnAccount,
                BUID = pdaOrderEntryModel.BUID,
                AllowToGoOnItems = pdaOrderEntryModel.AllowToGoOnItems,
                CashID = pdaOrderEntryModel.CashID,
                CashierOrderLock = pdaOrderEntryModel.CashierOrderLock,
                ComputerName = pdaOrderEntryModel.ComputerName,
                CustomerStr = pdaOrderEntryModel.CustomerStr,
                Description = pdaOrderEntryModel.Description,
                HlblID = pdaOrderEntryModel.HlblID,
                ID = pdaOrderEntryModel.ID,
                Locked = pdaOrderEntryModel.Locked,
                OrderLines = pdaOrderEntryModel.OrderLines.ToPDAOrderLineEntryDto(),
                OrderNo = pdaOrderEntryModel.OrderNo,
                PricelistID = pdaOrderEntryModel.PricelistID,
                PricelistName = pdaOrderEntryModel.PricelistName,
                ResCovers = pdaOrderEntryModel.ResCovers,
                Room = pdaOrderEntryModel.Room,
                RsrvID = pdaOrderEntryModel.RsrvID,
                RunTotal = pdaOrderEntryModel.RunTotal,
                StartingBalance = pdaOrderEntryModel.StartingBalance,
                TotalDiscount = pdaOrderEntryModel.TotalDiscount,
                TotalPayment = pdaOrderEntryModel.TotalPayment,
                ValueDecimals = pdaOrderEntryModel.ValueDecimals
            };
    }
}
