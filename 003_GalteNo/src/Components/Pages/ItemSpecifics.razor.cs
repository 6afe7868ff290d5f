/*
 * Lets the user choose specifics (options) for one order line, which is either an item just added
 * from the items page or an existing line handed over from the order page. On initialisation the
 * page finds that line in the shared order entry, asks the server for the item's specifics and
 * groups them. It then restores the line's earlier choices or applies the setup defaults. Choices
 * live in two places: each option's IsSelected flag, and each group's checkedValue map keyed by
 * order line ID and then group ID. Saving checks mandatory groups, rebuilds the line's linked
 * lines and specifics entries from the choices, and sends lines that are not new to the server. It
 * then recalculates totals and navigates back to the page the user came from.
 */
using GalteNo.Models.Extensions.Orders;
using GalteNo.Models.Extensions.Specifics;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Dtos.Specifics;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using GalteNo.Shared.ViewModels.Specifics;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Color = Blazorise.Color;

namespace GalteNo.Components.Pages
{
    [Authorize]
    [Route("/itemSpecifics")]
    [Route("/itemSpecifics/{ItemId}")]
    public partial class ItemSpecifics
    {
        /// <summary>
        /// Route value, passed as the first argument of the GetPDAItemSpecifics request.
        /// </summary>
        [Parameter]
        public string ItemId { get; set; }

        [Inject]
        protected IMessageNotificationService NotificationService { get; set; } = null!;

        [Inject]
        protected IGlobalDataService DataTransferService { get; set; } = null!;

        [Inject]
        private IPylonWebService<List<OrderSpecificsDto>> _pylonWebService { get; set; } = null!;

        [Inject]
        private IPylonWebService<PDAOrderEntryDto> _pylonNewOrderWebService { get; set; } = null!;

        [Inject]
        protected ICustomNavigationManager Navigation { get; set; } = null!;
        
        /// <summary>
        /// Flat list built from the server reply; it is only used as input to GroupSpecs.
        /// </summary>
        private List<OrderSpecificsViewModel> _orderSpecificsViewModelList { get; set; }

        private PDAOrderEntryViewModel _orderEntryViewModel { get; set; }

        /// <summary>
        /// Stays empty until the server call succeeds, so the restore and default loops do nothing
        /// before then.
        /// </summary>
        private List<GroupedOrderSpecsViewModel> _groupedSpecs = new List<GroupedOrderSpecsViewModel>();

        private string _ItemDescr = string.Empty;

        private string _ItemPrice = string.Empty;

        /// <summary>
        /// When this is non-null the page was opened from the items page, and navigation and
        /// quantity changes use it instead of _transferedOrderLine.
        /// </summary>
        private ItemViewModel? _lastInsertedItem;

        /// <summary>
        /// Free-text comment, loaded from and saved to the line entry that has neither RocsID nor
        /// RocpID.
        /// </summary>
        private string _addComment;

        /// <summary>
        /// Taken from _orderEntryViewModel.OrderLines, so changes to it change the shared order
        /// entry.
        /// </summary>
        private PDAOrderLineEntryViewModel? _currentOrderLine;

        private PDAOrderLineEntryViewModel? _transferedOrderLine;

        protected override Task OnParametersSetAsync()
        {
            // Applies setup defaults only when the line carries no linked lines and no specifics
            // entries, so restored choices are not overridden.
            if (_currentOrderLine is not null && _currentOrderLine.LinkedLines.Count == 0 && _currentOrderLine.SpecificsPerEntryLines.Count == 0)
                SetItemSpecificDefaultsFromSetup();

            return base.OnParametersSetAsync();
        }

        protected override async Task OnInitializedAsync()
        {
            _orderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();

            // The item handed over by the items page is tried first; a transferred order line is
            // only looked up when no item is found.
            _lastInsertedItem = DataTransferService.GetTransferData(false) as ItemViewModel;

            if (_lastInsertedItem is null)
            {
                _transferedOrderLine = DataTransferService.GetTransferData(true) as PDAOrderLineEntryViewModel;

                // With neither source present, the page loads no specifics and _currentOrderLine
                // stays null.
                if (_transferedOrderLine is null) return;

                // First throws if no order line has the transferred line's ID.
                _currentOrderLine = _orderEntryViewModel.OrderLines.First(x => x.ID.Equals(_transferedOrderLine.ID));

                _ItemDescr = _transferedOrderLine?.ItemDescription ?? "";
                // Formats the price with two decimals, for example 3.5 becomes "3.50"; a null
                // price becomes 0 and shows as "0.00".
                _ItemPrice = Convert.ToDecimal(_transferedOrderLine?.Price).ToString("0.00") ?? "";
            }
            else
            {
                _ItemDescr = _lastInsertedItem?.Name ?? "";
                _ItemPrice = Convert.ToDecimal(_lastInsertedItem?.Price).ToString("0.00") ?? "";

                _currentOrderLine = _orderEntryViewModel.OrderLines.First(x => x.ID.Equals(_lastInsertedItem.OrderLineID));
            }

            var appData = DataTransferService.GetGlobalData();

            // Arguments go in this order: item id, current document series id, current price list
            // id.
            var request = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetPDAItemSpecifics",
                Args = new object[] { ItemId, appData.CurrentDocSeriesId, appData.CurrentPricelistId }
            };

            var data = await _pylonWebService.ServerRequest(request);

            // If the request fails, the groups stay empty and no message is shown.
            if (data.Success)
            {
                _orderSpecificsViewModelList = data.Data.ToOrderSpecificsModelList();

                GroupSpecs(_orderSpecificsViewModelList);

                // Choices already stored on the line take priority over the setup defaults.
                if (_currentOrderLine.LinkedLines.Count > 0 || _currentOrderLine.SpecificsPerEntryLines.Count > 0) LoadCommentsFromLine();
                else SetItemSpecificDefaultsFromSetup();
            }
        }

        private async Task BackButtonPressed()
        {
            if (_transferedOrderLine is null)
            {
                // Hands the item back through the transfer data before going back to the items
                // page.
                DataTransferService.SetTransferData(_lastInsertedItem!);

                await Navigation.NavigateTo("/tableItems");
            }
            else
            {
                await Navigation.NavigateTo("/tableOrder");
            }
        }

        /// <summary>
        /// For every option in every group, marks it selected when the line holds a specifics entry
        /// whose RocsID equals the option's SpecificsID, or a linked line whose ItemID equals its
        /// SpecificsItemID, and records the choice in checkedValue.
        /// </summary>
        private void LoadCommentsFromLine()
        {
            foreach (var spec in _groupedSpecs)
            {
                foreach (var item in spec.SpecsList)
                {
                    foreach (var sbf in item)
                    {
                        // The free-text comment is the entry with both IDs null, the same rule
                        // AddOrUpdateUserComment uses; the lookup is repeated for each option but
                        // finds the same entry each time.
                        var comment = _currentOrderLine.SpecificsPerEntryLines.Where(x => x.RocsID is null && x.RocpID is null).FirstOrDefault();

                        if (comment is not null)
                        {
                            _addComment = comment.Notes ?? "";
                        }

                        // Options saved with Chargeable 10 are stored as entries keyed by RocsID,
                        // so they are matched back here.
                        var usChoice = _currentOrderLine.SpecificsPerEntryLines.Where(x => x.RocsID is not null).FirstOrDefault(x => x.RocsID.Equals(sbf.SpecificsID));

                        if (usChoice is not null)
                        {
                            sbf.IsSelected = true;

                            SaveSpecificMultiple(spec, sbf.SpecificsID);
                        }

                        // Every other option was saved as a linked line, so it is matched back by
                        // item id.
                        var nsChoice = _currentOrderLine.LinkedLines.FirstOrDefault(x => x.ItemID.Equals(sbf.SpecificsItemID));

                        if (nsChoice is not null)
                        {
                            sbf.IsSelected = true;

                            SaveSpecificMultiple(spec, sbf.SpecificsID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores or overwrites the single choice for this group on this line. Trace for line L and
        /// group G: a call with "A" gives {L:{G:A}}; a later call with "B" removes G and then adds
        /// G:B. When the outer key is missing, the first branch adds the pair, and the last check
        /// then finds G present and adds nothing more.
        /// </summary>
        private void SaveSpecificMultiple(GroupedOrderSpecsViewModel groupedSpec, string specificsId)
        {
            if (!groupedSpec.checkedValue.ContainsKey(_currentOrderLine.ID))
            {
                groupedSpec.checkedValue.Add(_currentOrderLine.ID, new Dictionary<string, string>
                {
                    { groupedSpec.ResOrderSpecificsID!, specificsId }
                });
            }
            else if (groupedSpec.checkedValue.ContainsKey(_currentOrderLine.ID) && groupedSpec.checkedValue[_currentOrderLine.ID].ContainsKey(groupedSpec.ResOrderSpecificsID))
            {
                groupedSpec.checkedValue[_currentOrderLine.ID].Remove(groupedSpec.ResOrderSpecificsID!);
            }

            if (groupedSpec.checkedValue.ContainsKey(_currentOrderLine.ID) && !groupedSpec.checkedValue[_currentOrderLine.ID].ContainsKey(groupedSpec.ResOrderSpecificsID))
            {
                groupedSpec.checkedValue[_currentOrderLine.ID].Add(groupedSpec.ResOrderSpecificsID!, specificsId);
            }
        }

        /// <summary>
        /// Single-choice handler: records the value, then selects every option whose SpecificsID
        /// equals it and clears all other options in the group.
        /// </summary>
        private Task OnCheckedValueChanged(string value, GroupedOrderSpecsViewModel groupedSpec)
        {
            SaveSpecificMultiple(groupedSpec, value);

            foreach (var item in groupedSpec.SpecsList)
            {
                foreach (var sbf in item)
                {
                    if (sbf.SpecificsID == value)
                    {
                        sbf.IsSelected = true;
                    }
                    else
                    {
                        sbf.IsSelected = false;
                    }
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// A mandatory group passes when any of its options is selected. Unset groups are reported
        /// together by name, for example "Size, Sauce", with Environment.NewLine and the joined
        /// names as the format arguments.
        /// </summary>
        private async Task<bool> PassedValidationChecks()
        {
            var mandatorySpecsNotSet = new List<GroupedOrderSpecsViewModel>();

            foreach (var spec in _groupedSpecs)
            {
                if (spec.ResOrderSpecificsIsMandatory)
                {
                    var control = false;

                    foreach (var item in spec.SpecsList)
                    {
                        foreach (var sbf in item)
                        {
                            if (sbf.IsSelected)
                            {
                                control = true;
                                break;
                            }
                        }

                        if (control) break;
                    }

                    if (!control)
                    {
                        mandatorySpecsNotSet.Add(spec);
                    }
                }
            }

            if (mandatorySpecsNotSet.Count > 0)
            {
                await NotificationService.ShowErrorMessage(string.Format(StringResources.sMandatoryFieldsNotSet, Environment.NewLine, string.Join(", ", mandatorySpecsNotSet.Select(x => x.ResOrderSpecificsName).ToArray())));

                return false;
            }

            return true;
        }

        private async void SaveButtonPressed()
        {
            if (!await PassedValidationChecks()) return;

            // Clears the line's entries before rebuilding them, so deselected options drop out and
            // repeated saves add no duplicates.
            _currentOrderLine.LinkedLines.Clear();
            _currentOrderLine.SpecificsPerEntryLines.Clear();

            foreach (var group in _groupedSpecs)
            {

                foreach (var item in group.SpecsList)
                {
                    foreach (var qq in item)
                    {
                        if (qq.IsSelected)
                        {
                            // Selected options with Chargeable 10 become specifics entries that
                            // carry only the description as notes. Any other value becomes a
                            // priced linked child line with the parent's quantity and a new GUID.
                            if (qq.Chargeable != 10)
                                _currentOrderLine.LinkedLines.Add(new PDAOrderLineEntryViewModel()
                                {
                                    ID = Guid.NewGuid().ToString(),
                                    AQty = _currentOrderLine.AQty,
                                    AllowEdit = 1,
                                    IsNewLine = true,
                                    ItemDescription = qq.SpecificsDescription,
                                    ItemID = qq.SpecificsItemID,
                                    Price = qq.Price,
                                    TTotalVal = qq.Price.ToString()!,
                                    LinkedLineID = _currentOrderLine.ID
                                });
                            else
                                _currentOrderLine.SpecificsPerEntryLines.Add(new PDASpecificsPerEntryLineViewModel()
                                {
                                    ID = Guid.NewGuid().ToString(),
                                    Notes = qq.SpecificsDescription,
                                    RocsID = qq.SpecificsID,
                                    RocpID = null,
                                    RtelID = _currentOrderLine.ID
                                });
                        }
                    }
                }
            }

            // The earlier comment entry was cleared above, so an empty comment box removes the
            // comment from the line.
            if (!string.IsNullOrEmpty(_addComment))
            {
                AddOrUpdateUserComment(_addComment);
            }

            // Only lines that are not new are sent at once. The request carries the order entry,
            // the store's initial data, the section, the cashier and this single line.
            if (!_currentOrderLine.IsNewLine)
            {
                var appData = DataTransferService.GetGlobalData();
                var storeInfo = appData.InitialDataDto;

                var request = new ServerRequestDto
                {
                    Domain = "Hercules",
                    Logic = "PDAServer",
                    Operation = "SetOrderSpecificsPDANew",
                    Args = new object[] { _orderEntryViewModel, storeInfo, appData.SectionId, appData.CashierId, _currentOrderLine.ToSinglePDAOrderLineEntryDto() }
                };

                var data = await _pylonNewOrderWebService.ServerRequest(request);

                if (data.Success)
                {
                    // On success the server's version of the order replaces the local one and
                    // becomes the current order entry.
                    _orderEntryViewModel = data.Data.ToPDAOrderEntrySingleViewModel();

                    _orderEntryViewModel.CalculateOrderTotal();

                    DataTransferService.SetCurrentOrderEntryViewModel(_orderEntryViewModel!);
                }
                else
                {
                    // On failure the method stops without navigating; the local line keeps its
                    // rebuilt entries.
                    return;
                }
            }

            // Recalculates totals so the prices of the new linked lines are included.
            _orderEntryViewModel.CalculateOrderTotal();

            if (_transferedOrderLine is null)
            {
                DataTransferService.SetTransferData(_lastInsertedItem!);
                await Navigation.NavigateTo("/tableItems");
            }
            else
            {
                // Stores the order entry again before returning to the order page, because it may
                // have been replaced by the server reply.
                DataTransferService.SetCurrentOrderEntryViewModel(_orderEntryViewModel);

                await Navigation.NavigateTo("/tableOrder");
            }
        }

        /// <summary>
        /// Marks the options flagged as default in each group. Only single-choice mandatory groups
        /// also record the default in checkedValue.
        /// </summary>
        private void SetItemSpecificDefaultsFromSetup()
        {
            foreach (var spec in _groupedSpecs)
            {
                foreach (var item in spec.SpecsList)
                {
                    // A group that already has a stored choice for this line is left untouched;
                    // the break exits the loop over that group's options.
                    if (spec.checkedValue.ContainsKey(_currentOrderLine.ID)
                                                && spec.checkedValue[_currentOrderLine.ID].ContainsKey(spec.ResOrderSpecificsID)
                                                && spec.checkedValue[_currentOrderLine.ID][spec.ResOrderSpecificsID!] != null)
                        break;

                    foreach (var sbf in item)
                    {
                        if (sbf.SpecificIsDefault)
                        {
                            sbf.IsSelected = true;

                            if (spec.ResOrderSpecificsMaxSelection == 1 && spec.ResOrderSpecificsIsMandatory)
                            {
                                SaveSpecificMultiple(spec, sbf.SpecificsID);
                            }
                        }
                    }
                }
            }
        }

        private void GroupSpecs(List<OrderSpecificsViewModel> orderSpecificsList)
        {
            // Sorts the rows by display order and groups them by all five group fields; GroupBy
            // keeps first-seen order, so groups come out in display order. Rows sharing an ID but
            // differing in another field, such as the name, form separate groups. Within a group,
            // SpecsList holds one grouping per SpecificsID.
            _groupedSpecs = orderSpecificsList
                                    .OrderBy(x => x.ResOrderSpecificsDisplayOrder)
                                    .GroupBy(x => new {
                                                        x.ResOrderSpecificsName,
                                                        x.ResOrderSpecificsMaxSelection,
                                                        x.ResOrderSpecificsID,
                                                        x.ResOrderSpecificsDisplayOrder,
                                                        x.ResOrderSpecificsIsMandatory
                                                        })
                                        .Select(y => new GroupedOrderSpecsViewModel
                                            {
                                                ResOrderSpecificsName = y.Key.ResOrderSpecificsName,
                                                ResOrderSpecificsID = y.Key.ResOrderSpecificsID,
                                                ResOrderSpecificsDisplayOrder= y.Key.ResOrderSpecificsDisplayOrder,
                                                ResOrderSpecificsMaxSelection = y.Key.ResOrderSpecificsMaxSelection,
                                                ResOrderSpecificsIsMandatory = y.Key.ResOrderSpecificsIsMandatory,
                                                SpecsList = y.GroupBy(x => x.SpecificsID).ToList()
                                            }).ToList<GroupedOrderSpecsViewModel>();
        }

        private void OnQuanityMinus()
        {
            if (_lastInsertedItem != null)
            {
                // The minus button never lowers the quantity below 1; at 0 or 1 it does nothing.
                if (_lastInsertedItem.Quantity == 0 || _lastInsertedItem.Quantity == 1) return;
                GalteNo.Helpers.Orders.ItemHelper.QuanityMinus(_orderEntryViewModel, _lastInsertedItem);

            }
            else
            {
                // The same lower limit applies to a transferred order line, using its AQty.
                if (_transferedOrderLine.AQty == 0 || _transferedOrderLine.AQty == 1) return;
                GalteNo.Helpers.Orders.ItemHelper.QuanityMinus(_orderEntryViewModel, _transferedOrderLine);
            }

        }

        /// <summary>
        /// No upper limit is checked here; ItemHelper receives whichever source the page was opened
        /// with.
        /// </summary>
        private void OnQuanityPlus()
        {
            if (_lastInsertedItem != null)
            {
                GalteNo.Helpers.Orders.ItemHelper.QuanityPlus(_orderEntryViewModel, _lastInsertedItem);

            }
            else
            {
                GalteNo.Helpers.Orders.ItemHelper.QuanityPlus(_orderEntryViewModel, _transferedOrderLine);
            }
        }

        /// <summary>
        /// Keeps one free-text entry per line: it updates the existing one, or adds a new one with
        /// both IDs null that points to the line through RtelID.
        /// </summary>
        private void AddOrUpdateUserComment(string userComment)
        {
            var useComment = _currentOrderLine.SpecificsPerEntryLines.FirstOrDefault(x => x.RocpID is null && x.RocsID is null);

            if (useComment == null)
            {
                _currentOrderLine.SpecificsPerEntryLines.Add(new PDASpecificsPerEntryLineViewModel()
                {
                    ID = Guid.NewGuid().ToString(),
                    Notes = userComment,
                    RocsID = null,
                    RocpID = null,
                    RtelID = _currentOrderLine.ID
                });
            }
            else
            {
                useComment.Notes = userComment;
            }
        }
    }
}
