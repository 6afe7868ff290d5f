/*
 * Contract for data shared between screens: transfer objects, a split payment list, the current
 * order entry view model and section data.
 */
using GalteNo.Shared.Models;
using GalteNo.Shared.ViewModels;
using GalteNo.Shared.ViewModels.Orders;
using GalteNo.Shared.ViewModels.Payments;

namespace GalteNo.Shared.Services.Contracts
{
    public interface IGlobalDataService
    {
        void SetTransferData(object data);
        /// <summary>
        /// The getters for transfer data and split payments take a clearData flag that defaults to
        /// true; the second transfer getter takes no flag.
        /// </summary>
        object GetTransferData(bool clearData = true);

        void SetSplitPaymentList(List<SplitPaymentViewModel> data);
        List<SplitPaymentViewModel> GetSplitPaymentList(bool clearData = true);

        void SetTransferSecondData(object data);

        object GetTransferSecondData();

        GlobalData GetGlobalData();

        PDAOrderEntryViewModel GetCurrentOrderEntryViewModel();

        void SetCurrentOrderEntryViewModel(PDAOrderEntryViewModel obj);

        void ClearCurrentOrderEntryViewModel();

        void SetSectionData(List<SectionViewModel> data);

        List<SectionViewModel> GetSectionData();
    }
}
