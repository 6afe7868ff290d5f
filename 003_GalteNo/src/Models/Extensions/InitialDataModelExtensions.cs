/*
 * Converts between the stored InitialDataModel, whose list and parameter fields are held as JSON
 * strings, and InitialDataDto, which carries them as typed objects. It also maps course DTOs to
 * view models. ToInitialDataDto deserializes each JSON column and ToInitialDataModel serializes
 * each one back, using System.Text.Json defaults in both directions. Scalar fields such as CompId
 * and SubnetKey are copied across unchanged.
 */
using GalteNo.Models.Entities;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.ViewModels.Items;
using System.Text.Json;

namespace GalteNo.Models.Extensions
{
    public static class InitialDataModelExtensions
    {
        public static InitialDataDto ToInitialDataDto(this InitialDataModel initialDataModel)
        {
            // A null model yields an empty DTO rather than null, so callers can read properties
            // without a null check.
            if (initialDataModel == null)
                return new InitialDataDto();

            // A null JSON column falls back to "[]", so its list comes out empty instead of
            // throwing. RestaurantParams falls back to "null", which deserializes to a null
            // object. A column holding malformed JSON throws JsonException here.
            return new InitialDataDto
            {
                MaxEFTPosNumber = initialDataModel.MaxEFTPosNumber,
                CmbrId = initialDataModel.CmbrId,
                IsCompany1155 = initialDataModel.IsCompany1155,
                CompId = initialDataModel.CompId,
                PDARoleId = initialDataModel.PDARoleId,
                SubnetKey = initialDataModel.SubnetKey,
                SectionIDList = JsonSerializer.Deserialize<List<string>>(initialDataModel.SectionIDList ?? "[]")?.ToList(),
                SectionsSetupList = JsonSerializer.Deserialize<List<SectionsSetupDto>>(initialDataModel.SectionsSetupList ?? "[]"),
                RestaurantParams = JsonSerializer.Deserialize<RestaurantParamsDto>(initialDataModel.RestaurantParams ?? "null"),
                CoursesList = JsonSerializer.Deserialize<List<CourceDto>>(initialDataModel.CoursesList ?? "[]"),
                MeasurementUnitList = JsonSerializer.Deserialize<List<MeasurementUnitDto>>(initialDataModel.MeasurementUnitList ?? "[]"),
                PdaRestActionsList = JsonSerializer.Deserialize<List<ActionDto>>(initialDataModel.PdaRestActionsList ?? "[]")
            };
        }

        public static InitialDataModel ToInitialDataModel(this InitialDataDto initialDataDto)
        {
            if (initialDataDto == null)
                return new InitialDataModel();

            // Each object is serialized as it is, so a null list or null RestaurantParams is
            // stored as the JSON text "null". ToInitialDataDto reads that back as null, not as an
            // empty list.
            return new InitialDataModel
            {
                MaxEFTPosNumber = initialDataDto.MaxEFTPosNumber,
                CmbrId = initialDataDto.CmbrId,
                IsCompany1155 = initialDataDto.IsCompany1155,
                CompId = initialDataDto.CompId,
                PDARoleId = initialDataDto.PDARoleId,
                SubnetKey = initialDataDto.SubnetKey,
                SectionIDList = JsonSerializer.Serialize(initialDataDto.SectionIDList),
                SectionsSetupList = JsonSerializer.Serialize(initialDataDto.SectionsSetupList),
                RestaurantParams = JsonSerializer.Serialize(initialDataDto.RestaurantParams),
                CoursesList = JsonSerializer.Serialize(initialDataDto.CoursesList),
                MeasurementUnitList = JsonSerializer.Serialize(initialDataDto.MeasurementUnitList),
                PdaRestActionsList = JsonSerializer.Serialize(initialDataDto.PdaRestActionsList)
            };
        }

        public static List<CourseViewModel> ToCoursesListViewModel(
            this List<CourceDto>? coursesDtoList)
        {
            // A null list returns a new empty list. Otherwise only Id, Name and Code are carried
            // to each view model, in input order.
            if (coursesDtoList == null)
                return [];

            List<CourseViewModel> courseListViewModel = [];

            foreach (var course in coursesDtoList)
                courseListViewModel.Add(new CourseViewModel
                {
                    Id = course.Id,
                    Name = course.Name,
                    Code = course.Code
                });

            return courseListViewModel;
        }
    }
}
