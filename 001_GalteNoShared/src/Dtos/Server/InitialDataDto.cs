/*
 * Bundles setup data in one object: company and member IDs, measurement units, role and subnet
 * key, permitted actions, section IDs with their setups, restaurant parameters and courses.
 */
using GalteNo.Shared.Dtos.Sections;
using System.Collections.Generic;

namespace GalteNo.Shared.Dtos.Server
{
    public class InitialDataDto
    {
        public int MaxEFTPosNumber { get; set; }

        public string? CompId { get; set; }

        public string? CmbrId { get; set; } = null;

        /// <summary>
        /// The measurement-unit and action lists start empty, while SectionIDList,
        /// SectionsSetupList and CoursesList may be null, so check those before iterating.
        /// </summary>
        public List<MeasurementUnitDto> MeasurementUnitList { get; set; } = new List<MeasurementUnitDto>();
        public string? PDARoleId { get; set; }
        public string? SubnetKey { get; set; }

        //Available HERMESRole Actions
        public List<ActionDto> PdaRestActionsList { get; set; } = new List<ActionDto>();
        public bool IsCompany1155 { get; set; }
        public List<string>? SectionIDList { get; set; }

        public List<SectionsSetupDto>? SectionsSetupList { get; set; }

        public RestaurantParamsDto? RestaurantParams { get; set; }
        public List<CourceDto>? CoursesList { get; set; }
    }
}
