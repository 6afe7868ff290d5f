/*
 * Code-behind for a Blazorise modal that walks the user through a step wizard for an EFT payment.
 * Picking a device stores its terminal ID, and the step guard reads that ID to decide whether the
 * wizard may leave step 1. Button actions are forwarded to the parent through event callbacks. The
 * parent also drives the dialog through the public methods: show, hide, advance, reset and read
 * the tip.
 */
using Blazorise;
using GalteNo.Shared.ViewModels.Eft;
using Microsoft.AspNetCore.Components;

namespace GalteNo.Components.Modals
{
    public partial class EFTPosModal
    {
        [Parameter]
        public List<EftPosDeviceViewModel> EftDevicesList { get; set; } = new();

        #region Vars

        // Defaults to closed
        private Visibility _eftPaymentTransTextVisibility = Visibility.Invisible;
        /// <summary>
        /// Read by EftModalNavigationAllowed to gate moving past step 1; set on device click and
        /// emptied by ClearEftData.
        /// </summary>
        private string _eftTerminalID = string.Empty;
        /// <summary>
        /// Step names are strings; "1" is the first step and the value ClearEftData restores.
        /// </summary>
        private string _selectedStep = "1";
        private decimal _tipAmount = 0;

        /// <summary>
        /// Title on Top
        /// </summary>
        [Parameter]
        public string Title { get; set; }

        /// <summary>
        /// Do the Actual Work
        /// </summary>
        [Parameter]
        public EventCallback<bool> PerformEftOperationClick { get; set; }

        /// <summary>
        /// Last Step make confirm confirmation
        /// </summary>
        [Parameter]
        public EventCallback EftDialogConfirmationClick { get; set; }

        /// <summary>
        /// Handle Cancel Click
        /// </summary>
        [Parameter]
        public EventCallback CancelClick { get; set; }

        /// <summary>
        /// When selecting a device
        /// </summary>
        [Parameter]
        public EventCallback<string> OnEftDeviceClick { get; set; }

        private Modal _modalRef { get; set; }
        private string selectedTerminalId = string.Empty;

        private Steps _stepsRef { get; set; }

        #endregion Vars

        /// <summary>
        /// Uses the modal's component reference, so this and HideModal only work once that
        /// reference has been assigned.
        /// </summary>
        public async Task ShowModal()
        {
            await _modalRef.Show();
        }

        public async Task HideModal()
        {
            await _modalRef.Hide();
        }

        /// <summary>
        /// Lets the parent read the tip value the dialog holds, which starts at 0.
        /// </summary>
        public decimal GetTipAmount()
        {
            return _tipAmount;
        }

        public async Task NextStep()
        {
            await _stepsRef.NextStep();
        }

        private void SetEftDeviceId(string terminalID)
        {
            _eftTerminalID = terminalID;
        }

        /// <summary>
        /// Empties both terminal ID fields, so the navigation guard again blocks leaving step 1
        /// until a device is picked; the tip and payment text visibility are left as they are.
        /// </summary>
        public void ClearEftData()
        {
            _selectedStep = "1";
            _eftTerminalID = string.Empty;
            selectedTerminalId = string.Empty;
        }

        private Task OnSelectedStepChanged(string step)
        {
            _selectedStep = step;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Change Payment Txt Visibility
        /// </summary>
        /// <param name="visibility"></param>
        /// <returns></returns>
        public Task SetPaymentTextVisiblle(bool visibility)
        {
            if (visibility)
            {
                _eftPaymentTransTextVisibility = Visibility.Visible;
            }
            else
            {
                _eftPaymentTransTextVisibility = Visibility.Invisible;
            }


            return Task.CompletedTask;
        }

        /// <summary>
        /// With CurrentStepIndex 1, NextStepIndex 2 and no terminal chosen, this returns false and
        /// the wizard stays put; moving back, or moving on once an ID is set, returns true.
        /// </summary>
        private bool EftModalNavigationAllowed(StepNavigationContext context)
        {
            if (context.CurrentStepIndex == 1 && context.NextStepIndex > 1 && string.IsNullOrEmpty(_eftTerminalID))
            {
                return false;
            }

            return true;
        }
        #region Triggers

        protected async Task PerformEftOperationTrigger(bool isVoid)
        {
            await PerformEftOperationClick.InvokeAsync(isVoid);
        }

        protected async Task CancelTrigger()
        {
            await CancelClick.InvokeAsync();
        }

        protected async Task EftDialogConfirmationTrigger()
        {
            await EftDialogConfirmationClick.InvokeAsync();
        }

        /// <summary>
        /// The ID is stored before the parent callback is awaited, so the guard already sees the
        /// selection while the parent reacts to it.
        /// </summary>
        private async Task EftDeviceClickSelectionTrigger(string terminalID)
        {
            selectedTerminalId = terminalID;

            // Base Code the change terminal id
            SetEftDeviceId(selectedTerminalId);

            await OnEftDeviceClick.InvokeAsync(selectedTerminalId);

        }

        #endregion Triggers
    }
}
