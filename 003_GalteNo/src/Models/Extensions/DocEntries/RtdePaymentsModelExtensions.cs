/*
 * Copies the six fields of a payment row between view model and DTO, one method per direction,
 * keeping the RtdeID link to its document. A null input gives a new default object rather than
 * null.
 */
using GalteNo.Shared.Dtos.DocEntries;
using GalteNo.Shared.ViewModels.DocEntries;

namespace GalteNo.Models.Extensions.DocEntries
{
    public static class RtdePaymentsModelExtensions
    {
        /// <summary>
        /// The six fields are copied directly, without any conversion.
        /// </summary>
        public static RtdePaymentsDto ToRtdePaymentsModelDto(this RtdePaymentsViewModel model)
        {
            if (model == null)
            {
                return new RtdePaymentsDto();
            }

            return new RtdePaymentsDto
            {
                ID = model.ID,
                RtdeID = model.RtdeID,
                RpmdID = model.RpmdID,
                PayAmount = model.PayAmount,
                CrcrID = model.CrcrID,
                EptrID = model.EptrID,
            };
        }

        /// <summary>
        /// The exact reverse of ToRtdePaymentsModelDto. A null DTO gives a default view model.
        /// </summary>
        public static RtdePaymentsViewModel ToRtdePaymentsViewModel(this RtdePaymentsDto dto)
        {
            if (dto == null)
            {
                return new RtdePaymentsViewModel();
            }

            return new RtdePaymentsViewModel
            {
                ID = dto.ID,
                RtdeID = dto.RtdeID,
                RpmdID = dto.RpmdID,
                PayAmount = dto.PayAmount,
                CrcrID = dto.CrcrID,
                EptrID = dto.EptrID,
            };
        }
    }
}
