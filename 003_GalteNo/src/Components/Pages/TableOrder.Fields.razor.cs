/*
 * Holds the per-page state of the TableOrder component: the order being edited, the loaded
 * reference lists, the selected price list and line, and a map from action to a short value. The
 * order starts with an empty line list, so its line list is never null. The two render helpers
 * each write a label, a colon and a room date into whatever builder the caller passes.
 */
using Blazorise;
using Blazorise.Extensions;
using GalteNo.Models.Entities;
using GalteNo.Repositories.Contracts;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Authorization;
using GalteNo.Shared.ViewModels.Room;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Helpers;
using Microsoft.Maui.Devices;
using Blazorise.DataGrid;
using Microsoft.Maui.Media;
using Blazorise.LoadingIndicator;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Components.Web;

namespace GalteNo.Components.Pages
{
    public partial class TableOrder : ComponentBase
    {
        PDAOrderEntryViewModel _pDAOrderEntryViewModel { get; set; } = new PDAOrderEntryViewModel { OrderLines = [] };

        InitialDataDto _initialDataDto = new InitialDataDto();

        List<CourseViewModel> _coursesList = [];

        List<MeasurementUnitDto> _measurementUnitsDtoList = [];

        List<ActionDto> _actionDtoList = [];

        List<PriceListViewModel> _priceListViewModelList = [];
        PriceListViewModel _selectedPricelist = new PriceListViewModel();

        List<CourseViewModel> _lineCoursesList = [];

        string _orderBottomActions = "send-order";

        string _orderItemActions = "order-items hidden";

        List<CourseViewModel> _courseListViewModel = [];

        List<AlterMUVIewModel> _alterMUList = [];

        LoginSettingsModel _loginSettingsModel = new LoginSettingsModel();

        PDAOrderLineEntryViewModel _selectedLine = new PDAOrderLineEntryViewModel();

        Dictionary<ActionDto.PDARestActionsEnum, short> _actionVisibilityDict = new Dictionary<ActionDto.PDARestActionsEnum, short>() { };

        #region Razor
        private void RenderArrival(RenderTreeBuilder __builder8)
        {
            __builder8.AddContent(865, StringResources.sArrival);
            __builder8.AddContent(866, ": ");
            // A missing RoomInfo and an Arrival of DateTime.MinValue both render nothing: the
            // first yields null through ?., and the second is caught by the comparison. Any other
            // date is formatted with the current culture's short date pattern.
            __builder8.AddContent(867, _pDAOrderEntryViewModel.RoomInfo?.Arrival == DateTime.MinValue ? null : _pDAOrderEntryViewModel.RoomInfo?.Arrival.ToShortDateString());
        }

        private void RenderDeparture(RenderTreeBuilder __builder8)
        {
            // Applies the same rule to Departure; its sequence numbers differ from those in
            // RenderArrival, so both helpers can write into one builder.
            __builder8.AddContent(872, StringResources.sDeparture);
            __builder8.AddContent(873, ": ");
            __builder8.AddContent(874, _pDAOrderEntryViewModel.RoomInfo?.Departure == DateTime.MinValue ? null : _pDAOrderEntryViewModel.RoomInfo?.Departure.ToShortDateString());
        }
        #endregion
    }
}
