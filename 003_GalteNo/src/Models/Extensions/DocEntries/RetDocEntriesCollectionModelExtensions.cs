/*
 * Converts the wrapper object that holds a list of document headers, in both directions. The list
 * itself goes through the list methods of RetDocEntriesModelExtensions, so only their reduced
 * field set is carried. A null wrapper becomes a new empty one.
 */
using GalteNo.Shared.Dtos.DocEntries;
using GalteNo.Shared.ViewModels.DocEntries;

namespace GalteNo.Models.Extensions.DocEntries
{
    public static class RetDocEntriesCollectionModelExtensions
    {
        public static RetDocEntriesCollectionDto ToRetDocEntriesCollectionDto(this RetDocEntriesCollectionViewModel model)
        {
            if (model == null)
            {
                return new RetDocEntriesCollectionDto();
            }

            return new RetDocEntriesCollectionDto
            {
                RetDocEntries = RetDocEntriesModelExtensions.ToRetDocEntriesCollectionDto(model.RetDocEntries)
            };
        }

        public static RetDocEntriesCollectionViewModel ToRetailEntryLineViewModel(this RetDocEntriesCollectionDto dto)
        {
            if (dto == null)
            {
                return new RetDocEntriesCollectionViewModel();
            }

            return new RetDocEntriesCollectionViewModel
            {
                RetDocEntries = RetDocEntriesModelExtensions.ToRetDocEntriesCollectionViewModel(dto.RetDocEntries),
            };
        }
    }
}
