/*
 * Holds in-memory state shared between callers: two one-shot object slots, a split payment list, a
 * section list, the current order entry and one GlobalData instance. The getters for the first
 * transfer slot and the split payment list clear what they return unless told not to, and the
 * second transfer slot is cleared on every read, so a value set by one caller is normally read
 * once by the next. Sections, the order entry and GlobalData stay until they are replaced.
 */
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels;
using GalteNo.Shared.ViewModels.Orders;
using GalteNo.Shared.ViewModels.Payments;

namespace GalteNo.Services.Implementations
{
    /// <summary>
    /// glob class to hold a property set from props
    /// </summary>
    public class GlobalDataService : IGlobalDataService
    {
        /// <summary>
        /// A clear puts a new empty object here, so a read after a clear returns a non-null
        /// placeholder instead of the earlier value.
        /// </summary>
        private object _transferData { get; set; } = new object();
        private object _transferSecondData { get; set; } = new object();
        public GlobalData GlobalData { get; init; } = new GlobalData();
        private PDAOrderEntryViewModel _currentOrderEntry { get; set; } = new PDAOrderEntryViewModel();
        private List<SectionViewModel> _sections { get; set; } = new List<SectionViewModel>();
        private List<SplitPaymentViewModel> _splitPaymentViewModels { get; set; } = new List<SplitPaymentViewModel>();
        public void SetTransferData(object data)
        {
            _transferData = data;
        }
        public List<SplitPaymentViewModel> GetSplitPaymentList(bool clearData = true)
        {
            // The reference is taken before clearing, and clearing swaps in a new list rather than
            // emptying this one, so the returned list keeps its items.
            var result = _splitPaymentViewModels;
            if (clearData)
            {
                ClearSplitPaymentList();
            }
            return result;
        }
        public void SetSplitPaymentList(List<SplitPaymentViewModel> data)
        {
            _splitPaymentViewModels = data;
        }

        /// <summary>
        /// With clearData true, the default, a second call returns a blank object instead of the
        /// data set earlier; pass false to read without consuming.
        /// </summary>
        public object GetTransferData(bool clearData = true)
        {
            var result = _transferData;

            if (clearData)
            {
                ClearTransferData();
            }
            return result;
        }

        public void SetTransferSecondData(object data)
        {
            _transferSecondData = data;
        }

        /// <summary>
        /// Unlike GetTransferData there is no flag here, so the value can only be read once.
        /// </summary>
        public object GetTransferSecondData()
        {
            var result = _transferSecondData;

           //note: CLear second transfer data on purpose when you get it

            ClearSecondTransferData();

            return result;
        }

        public void SetSectionData(List<SectionViewModel> data)
        {
            _sections = data;
        }

        public List<SectionViewModel> GetSectionData()
        {
            return _sections;
        }

        public PDAOrderEntryViewModel GetCurrentOrderEntryViewModel()
        {
            // If null was stored through SetCurrentOrderEntryViewModel, a new instance is returned
            // but not stored, so changes made to it are lost on the next call.
            return _currentOrderEntry ?? new PDAOrderEntryViewModel();
        }

        public void ClearCurrentOrderEntryViewModel()
        {
            _currentOrderEntry = new PDAOrderEntryViewModel();
        }

        public void SetCurrentOrderEntryViewModel(PDAOrderEntryViewModel obj)
        {
            _currentOrderEntry = obj;
        }

        private void ClearTransferData()
        {
            _transferData = new object();
        }
        private void ClearSplitPaymentList()
        {
            _splitPaymentViewModels = new List<SplitPaymentViewModel>();
        }
        private void ClearSecondTransferData()
        {
            _transferSecondData = new object();
        }
  
        public GlobalData GetGlobalData()
        {
            // The property is init-only, so this is the same instance for the service's lifetime
            // and callers change its contents in place.
            return GlobalData;
        }
    }
}
