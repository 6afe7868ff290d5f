/*
 * Copies a VAT analysis row between view model and DTO, one method per direction. The row holds
 * its document link, the VAT percent and four total values. A null input gives a new default
 * object.
 */
using GalteNo.Shared.Dtos.DocEntries;
using GalteNo.Shared.ViewModels.DocEntries;

namespace GalteNo.Models.Extensions.DocEntries
{
    public static class RtdeVATAnalysisModelExtensions
    {
        /// <summary>
        /// The percent and totals are copied as they are, with no recalculation or rounding.
        /// </summary>
        public static RtdeVATAnalysisDto ToRtdeVATAnalysisModelDto(this RtdeVATAnalysisViewModel model)
        {
            if (model == null)
            {
                return new RtdeVATAnalysisDto();
            }

            return new RtdeVATAnalysisDto
            {
                ID = model.ID,
                RtdeID = model.RtdeID,
                VATPercent = model.VATPercent,
                TSubjectValue = model.TSubjectValue,
                TVATValue = model.TVATValue,
                TChargesValue = model.TChargesValue,
                TChargesVATValue = model.TChargesVATValue,
            };
        }

        /// <summary>
        /// The reverse of ToRtdeVATAnalysisModelDto with the same seven fields. A null DTO gives a
        /// default view model.
        /// </summary>
        public static RtdeVATAnalysisViewModel ToRtdeVATAnalysisViewModel(this RtdeVATAnalysisDto dto)
        {
            if (dto == null)
            {
                return new RtdeVATAnalysisViewModel();
            }

            return new RtdeVATAnalysisViewModel
            {
                ID = dto.ID,
                RtdeID = dto.RtdeID,
                VATPercent = dto.VATPercent,
                TSubjectValue = dto.TSubjectValue,
                TVATValue = dto.TVATValue,
                TChargesValue = dto.TChargesValue,
                TChargesVATValue = dto.TChargesVATValue,
            };
        }
    }
}
