/*
 * One-way mapping from table-per-section DTOs to view models, carrying each table's id and code,
 * cashier, customer, covers, reservation flag, open time, running total and order fields. The
 * thirteen properties are copied one to one with no formatting, so RunTotal and OpenTime keep
 * their DTO types and values. There is no reverse method.
 */
using GalteNo.Shared.Dtos.Sections;
using GalteNo.Shared.ViewModels;

namespace GalteNo.Models.Extensions
{
    public static class TablesPerSectionExtension
    {
        /// <summary>
        /// Extension to convert TablesPerSectionDto to TablesPerSectionViewModel
        /// </summary>
        /// <param name="tablePerSectionDtoList"></param>
        /// <returns></returns>
        public static List<TablesPerSectionViewModel> ToTablesPerSectionList(this List<TablesPerSectionDto> tablePerSectionDtoList)
        {
            // A null or empty list returns a new empty list, so a section with no tables renders
            // as an empty collection.
            if (tablePerSectionDtoList == null || tablePerSectionDtoList.Count == 0)
            {
                return new List<TablesPerSectionViewModel>();
            }

            List<TablesPerSectionViewModel> tablePerSectionModelList = new List<TablesPerSectionViewModel>();
            foreach (var tablePerSection in tablePerSectionDtoList)
            {
                // Each DTO maps to one view model, in input order, with no sorting or filtering.
                // Two DTOs with the same TableId both appear.
                tablePerSectionModelList.Add(new TablesPerSectionViewModel
                {
                    TableId = tablePerSection.TableId,
                    CashierId = tablePerSection.CashierId,
                    CashierName = tablePerSection.CashierName,
                    CustomerName = tablePerSection.CustomerName,
                    Color = tablePerSection.Color,
                    Covers = tablePerSection.Covers,
                    IsReserved = tablePerSection.IsReserved,
                    OpenTime = tablePerSection.OpenTime,
                    RunTotal = tablePerSection.RunTotal,
                    OrderID = tablePerSection.OrderID,
                    TableCode = tablePerSection.TableCode,
                    Order = tablePerSection.Order,
                    RsarID = tablePerSection.RsarID,
                });
            }
            return tablePerSectionModelList;
        }
    }
}
