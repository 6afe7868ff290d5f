/*
 * Code-behind for a Blazor component that shows one order line. The parent supplies the line, the
 * course and measurement-unit lists, the callbacks and the button flags. Each time parameters are
 * set, the text color is recomputed from the line. Lookups turn IDs into short display text.
 * Button handlers pass the bound line back to the parent through the matching callback.
 */
using Blazorise;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Components;

namespace GalteNo.Components
{
    public partial class OrderItem : ComponentBase
    {
        [Parameter]
        public PDAOrderLineEntryViewModel LineItem { get; set; } = new PDAOrderLineEntryViewModel();

        [Parameter]
        public List<CourseViewModel> Cources { get; set; } = new List<CourseViewModel>();

        [Parameter]
        public List<MeasurementUnitDto> MeasurementUnitsDtoList { get; set; } = new List<MeasurementUnitDto>();

        [Parameter]
        public EventCallback<PDAOrderLineEntryViewModel> OnSeatClicked { get; set; }

        [Parameter]
        public EventCallback<PDAOrderLineEntryViewModel> OnDeleteClicked { get; set; }

        [Parameter]
        public EventCallback<PDAOrderLineEntryViewModel> OnQtyPlusClicked { get; set; }

        [Parameter]
        public EventCallback<PDAOrderLineEntryViewModel> OnQtyMinusClicked { get; set; }

        [Parameter]
        public EventCallback OrderItemClicked { get; set; }

        [Parameter]
        public bool ShowSeatButton { get; set; } = true;

        [Parameter]
        public bool ShowDeleteButton { get; set; }

        [Parameter]
        public bool ShowQtyButton { get; set; }

        [Parameter]
        public bool DisableSeatButton { get; set; }


        /// <summary>
        /// Holds the current text color name; CheckColors sets it on every parameter update.
        /// </summary>
        private String _color = "black";
        /// <summary>
        /// True only when the value is exactly 1; for example, 2 gives false.
        /// </summary>
        private bool _isPrepCommand => LineItem.PrepCommand ==1;
        private bool _iSentToPrepCenter => LineItem.IsSentToPrepCenter == 1;


        /// <summary>
        /// Recomputing here keeps the color in step when the parent passes a different LineItem to
        /// the same component instance.
        /// </summary>
        protected override Task OnParametersSetAsync()
        {
            CheckColors();
            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// Returns the Code of the first course whose Id equals courseID. A null or empty ID, or no
        /// match, gives an empty string, so nothing is shown.
        /// </summary>
        private string GetCource(string courseID)
        {
            if (string.IsNullOrEmpty(courseID))
            {
                return string.Empty;
            }

            var cource = Cources.FirstOrDefault(x => x.Id.Equals(courseID));
            if (cource != null)
            {
                return cource.Code;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same lookup pattern as GetCource, but the abbreviation is wrapped in parentheses. For
        /// example, "kg" gives "(kg)"; no match gives an empty string.
        /// </summary>
        private string GetAlterMU(string muID)
        {
            if (string.IsNullOrEmpty(muID))
            {
                return string.Empty;
            }

            var alterMU = MeasurementUnitsDtoList.FirstOrDefault(x => x.Id.Equals(muID));
            if (alterMU != null)
            {
                return $"({alterMU.Abbreviation})";
            }

            return string.Empty;
        }

        private async Task OrderItemClick()
        {
            await OrderItemClicked.InvokeAsync();
        }

        /// <summary>
        /// Only Black and Blue are mapped explicitly; any other Color value, including unknown
        /// ones, falls through to "red".
        /// </summary>
        private void CheckColors()
        {
            if (LineItem.Color == (int)ItemColor.Black)
            {
                _color = "black";
            }
            else if (LineItem.Color == (int)ItemColor.Blue)
            {
                _color = "blue";
            }
            else
            {
                _color = "red";
            }
        }

        /// <summary>
        /// The parameter is ignored; the component's own LineItem is what reaches the parent.
        /// </summary>
        private async Task SeatClicked(PDAOrderLineEntryViewModel line)
        {
            await OnSeatClicked.InvokeAsync(LineItem);
        }

        private async Task DeleteClicked(PDAOrderLineEntryViewModel line)
        {
            await OnDeleteClicked.InvokeAsync(LineItem);
        }

        /// <summary>
        /// These take no argument and forward LineItem, so the parent decides how the quantity
        /// changes.
        /// </summary>
        private async Task QtyPlusClicked()
        {
            await OnQtyPlusClicked.InvokeAsync(LineItem);
        }

        private async Task QtyMinusClicked()
        {
            await OnQtyMinusClicked.InvokeAsync(LineItem);
        }
    }

}
