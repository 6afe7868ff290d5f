using GalteNo.Shared.ViewModels.DocEntries;
using Microsoft.AspNetCore.Components;

namespace GalteNo.Components
{
    /// <summary>
    /// One failed EIP document in the CheckEIPDocs list, a sibling of OrderItem: a tap on the row reports the document
    /// (the page toggles its selection), the warning button reports its error messages.
    /// </summary>
    public partial class EIPDocItem : ComponentBase
    {
        [Parameter]
        public PDAFailedEIPDocViewModel DocItem { get; set; } = new PDAFailedEIPDocViewModel();

        [Parameter]
        public EventCallback<PDAFailedEIPDocViewModel> OnEIPDocClicked { get; set; }

        [Parameter]
        public EventCallback<string> OnShowErrorMessagesClicked { get; set; }

        private async Task EIPDocClick()
        {
            await OnEIPDocClicked.InvokeAsync(DocItem);
        }

        private async Task ShowErrorMessagesClick()
        {
            await OnShowErrorMessagesClicked.InvokeAsync(DocItem.ErrorMessages);
        }
    }
}
