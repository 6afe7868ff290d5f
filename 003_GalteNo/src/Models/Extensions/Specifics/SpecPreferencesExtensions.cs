/*
 * Converts lists of spec preferences between DTO and view-model form, copying only Code, Id and
 * Name. The two methods are exact mirrors, so converting a list one way and back returns elements
 * with the same three values in the same order.
 */
using GalteNo.Shared.Dtos.Specifics;
using GalteNo.Shared.ViewModels.Specifics;

namespace GalteNo.Models.Extensions.Specifics
{
    public static class SpecPreferencesExtensions
    {
        public static List<SpecPreferencesDto> ToSpecPreferencesDtoList (this List<SpecPreferencesViewModel> specPrefViewModelList)
        {
            // Null input returns a new empty list. An empty list falls through the loop with the
            // same result.
            if (specPrefViewModelList == null)
            {
                return new List<SpecPreferencesDto>();
            }

            List<SpecPreferencesDto> specPrefDtoList = new List<SpecPreferencesDto>();
            // Each element becomes a new DTO, so the result has as many entries as the input, in
            // the same order.
            foreach (var specPrefViewModel in specPrefViewModelList)
            {
                specPrefDtoList.Add(new SpecPreferencesDto()
                {
                    Code = specPrefViewModel.Code,
                    Id = specPrefViewModel.Id,
                    Name = specPrefViewModel.Name
                });
            }
            return specPrefDtoList;
        }

        public static List<SpecPreferencesViewModel> ToSpecPreferencesModelList(this List<SpecPreferencesDto> specPrefDtoList)
        {
            // Null DTO lists become an empty view-model list instead of null.
            if (specPrefDtoList == null)
            {
                return new List<SpecPreferencesViewModel>();
            }

            List<SpecPreferencesViewModel> specPrefViewModelList = new List<SpecPreferencesViewModel>();
            foreach (var specPrefDto in specPrefDtoList)
            {
                specPrefViewModelList.Add(new SpecPreferencesViewModel()
                {
                    Code = specPrefDto.Code,
                    Id = specPrefDto.Id,
                    Name = specPrefDto.Name
                });
            }
            return specPrefViewModelList;
        }
    }
}
