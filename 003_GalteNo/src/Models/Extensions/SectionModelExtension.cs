/*
 * Maps section DTOs to SectionViewModel objects, copying identity and table-occupancy counts one
 * to one.
 */
using GalteNo.Shared.Dtos.Sections;
using GalteNo.Shared.ViewModels;

namespace GalteNo.Models.Extensions
{
    public static class SectionModelExtension
    {
        public static List<SectionViewModel> ToSectionModelList(
            this List<SectionDto>? sectionDtoList)
        {
            // Null and empty input both return a fresh empty list. Otherwise the output keeps the
            // input order, with one view model per DTO.
            if (sectionDtoList == null || sectionDtoList.Count == 0)
                return [];

            List<SectionViewModel> sections = [];

            foreach (var sectionDto in sectionDtoList)
                sections.Add(new SectionViewModel
                {
                    Id = sectionDto.Id,
                    Name = sectionDto.Name,
                    Code = sectionDto.Code,
                    Available = sectionDto.Available,
                    Occupied = sectionDto.Occupied,
                    TotalTables = sectionDto.TotalTables
                });

            return sections;
        }
    }
}
