/*
 * Converts customer lists between view models and DTOs by copying the same nine fields one to one,
 * in both directions. A null list gives an empty list instead of null, so callers can iterate the
 * result without checking it.
 */
using GalteNo.Shared.Dtos.Customers;
using GalteNo.Shared.ViewModels.Customers;

namespace GalteNo.Models.Extensions.Customers;

public static class OrderCustomerModelExtensions
{
    public static List<OrderCustomerDto> ToOrderCustomerDto(this List<OrderCustomerViewModel> modelList)
    {
        if (modelList == null) return new List<OrderCustomerDto>();
        var list = new List<OrderCustomerDto>();
        // Null elements are not skipped; reading the fields of a null item throws.
        foreach (var item in modelList)
        {
            list.Add(new OrderCustomerDto
            {
                Id = item.Id,
                Code = item.Code,
                CustBranchID = item.CustBranchID,
                CustBranchName = item.CustBranchName,
                Address = item.Address,
                Email = item.Email,
                Name = item.Name,
                TIN = item.TIN,
                Phone = item.Phone
            });
        }
        return list;
    }

    public static List<OrderCustomerViewModel> ToOrderCustomerViewModel(this List<OrderCustomerDto> dtoList)
    {
        if (dtoList == null) return new List<OrderCustomerViewModel>();
        var list = new List<OrderCustomerViewModel>();
        foreach (var item in dtoList)
        {
            // These fields must stay in step with the other direction; a field added to only one
            // mapping is dropped on a round trip.
            list.Add(new OrderCustomerViewModel
            {
                Id = item.Id,
                Code = item.Code,
                CustBranchID = item.CustBranchID,
                CustBranchName = item.CustBranchName,
                Address = item.Address,
                Email = item.Email,
                Name = item.Name,
                TIN = item.TIN,
                Phone = item.Phone
            });
        }
        return list;
    }
}
