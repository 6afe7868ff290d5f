/*
 * Handles the action buttons and modals of the table order page. Most handlers build a
 * ServerRequestDto that names a "PDAServer" operation with positional Args and send it through one
 * of several typed web services. On success the returned DTO is mapped back into
 * _pDAOrderEntryViewModel and stored through DataTransferService, so other pages read the same
 * order. That field is the shared state, and several handlers first reload it from
 * DataTransferService. Printing through _printerService happens only after the server answers, and
 * many flows end by navigating, often back to "/sectionTables".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Blazorise;
using GalteNo.Components.Modals;
using GalteNo.Helpers.Orders;
using GalteNo.Models.Extensions.Orders;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Server;
using static GalteNo.Shared.Dtos.Server.ActionDto;
using GalteNo.Shared.Mappers;
using GalteNo.Shared.Models;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Components;

namespace GalteNo.Components.Pages;

public partial class TableOrder
{
	/// <summary>
	/// Sends the order to the server as an order or a receipt. On success it prints the prep-center
	/// results, then the documents, and returns to the tables. On failure it restores the server
	/// copy of the order and leaves the page only if no line has Color 0.
	/// </summary>
	private async Task Send(PrintEnumModel printEnum)
	{
		if (!_pDAOrderEntryViewModel.AllowToGoOnItems)
		{
			await NotificationService.ShowErrorMessage(StringResources.sCannotGoOnItems);
			return;
		}

		GlobalData globalData = DataTransferService.GetGlobalData();
		// Reloads the stored order so that edits made on other pages are included in what is sent.
		_pDAOrderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();

		// This is computed before the request because the field is replaced by the response. For
		// example, a RunTotal of -12.50 sets isReturn, so Order prints as ReturnOrder and Receipt
		// as ReturnReceipt.
		bool isReturn = _pDAOrderEntryViewModel.RunTotal < 0;

		// The fifth argument is true only when a receipt is requested.
		ServerRequestDto requestDto = new()
		{
			Domain = "Hercules",
			Logic = "PDAServer",
			Operation = "TransformPDAOrder",
			Args = new object[] { _pDAOrderEntryViewModel, globalData.CashierId, globalData.SectionId, _initialDataDto, printEnum == PrintEnumModel.Receipt, _loginSettingsModel.StationName, false, false, null }
		};

		ResponseResult<Tuple<PDAOrderEntryDto, List<PrintServerWebResultDto>, List<PrepCentersResultDto>>> result = await _pylonWebService.ServerRequest(requestDto);

		if (result.Success)
		{
			// The null-conditional lets a null Item1 through, so the field and the stored order
			// would both become null.
			_pDAOrderEntryViewModel = result.Data.Item1?.ToPDAOrderEntrySingleViewModel();

			DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);

			if (isReturn)
			{
				if (printEnum == PrintEnumModel.Order)
				{
					printEnum = PrintEnumModel.ReturnOrder;
				}
				else if (printEnum == PrintEnumModel.Receipt)
				{
					printEnum = PrintEnumModel.ReturnReceipt;
				}
			}

			// Prep-center output is printed before the order or receipt documents.
			await _printerService.PrintPaso(result.Data.Item3);
			await _printerService.PrintDocument(result.Data.Item2, printEnum);

			await Navigation.NavigateTo("/sectionTables");
		}
		else
		{
			// Failure path: First throws InvalidOperationException if the current SectionId has no
			// entry in SectionsSetupList.
			InitialDataDto initialDataDto = globalData.InitialDataDto;
			SectionsSetupDto sectionsSetupDto = initialDataDto.SectionsSetupList.First(x => x.SectionId.Equals(globalData.SectionId));

			requestDto = new()
			{
				Domain = "Hercules",
				Logic = "PDAServer",
				Operation = "RestoreOrderPDANew",
				Args = new object[] { _pDAOrderEntryViewModel.ID, sectionsSetupDto, initialDataDto }
			};

			ResponseResult<PDAOrderEntryDto> orderViewModelResponseResult = await _pylonNewOrderWebService.ServerRequest(requestDto);

			// The restored order replaces the local one only when the call succeeds and returns
			// data; otherwise the reloaded copy stays.
			if (orderViewModelResponseResult.Success && orderViewModelResponseResult.Data is not null)
			{
				_pDAOrderEntryViewModel = orderViewModelResponseResult.Data.ToPDAOrderEntrySingleViewModel();
				DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
			}

			// The page stays open when at least one line has Color 0, and StateHasChanged
			// re-renders it with the restored lines.
			if (!_pDAOrderEntryViewModel.OrderLines.Any(s => s.Color == 0))
			{
				await Navigation.NavigateTo("/sectionTables");
			}

			StateHasChanged();
		}
	}

	/// <summary>
	/// Leaving the order: an order with zero lines is deleted on the server, and any other order is
	/// saved through GetOrCreateRetEntry with a final true flag. Neither response is checked before
	/// navigating back to the tables.
	/// </summary>
	private async Task BackButtonPressed()
	{
		GlobalData globalData = DataTransferService.GetGlobalData();
		_pDAOrderEntryViewModel = DataTransferService.GetCurrentOrderEntryViewModel();

		ServerRequestDto requestDto;

		if (_pDAOrderEntryViewModel.OrderLines.Count == 0)
		{
			requestDto = new()
			{
				Domain = "Hercules",
				Logic = "PDAServer",
				Operation = "DeleteEmptyOrderPDANew",
				Args = new object[] { _pDAOrderEntryViewModel, _initialDataDto, globalData.SectionId, globalData.CashierId }
			};

			await _pylonBoolWebService.ServerRequest(requestDto);
		}
		else
		{
			requestDto = new()
			{
				Domain = "Hercules",
				Logic = "PDAServer",
				Operation = "GetOrCreateRetEntry",
				Args = new object[] { _pDAOrderEntryViewModel.ToPDAOrderEntrySingleDto(), _initialDataDto, globalData.SectionId, globalData.CashierId, true }
			};
			await _pyloSaveOrderWebService.ServerRequest(requestDto);
		}

		await Navigation.NavigateTo("/sectionTables");
	}

	/// <summary>
	/// Thin wrapper that selects the receipt flow of Send.
	/// </summary>
	private async Task SendReceipt()
	{
		await Send(PrintEnumModel.Receipt);
	}

	/// <summary>
	/// Thin wrapper that selects the order flow of Send.
	/// </summary>
	private async Task SendOrder()
	{
		await Send(PrintEnumModel.Order);
	}

	/// <summary>
	/// Stores the current order before navigating so that "/tableItems" works on the same view
	/// model.
	/// </summary>
	private async Task ItemsClicked()
	{
		if (!_pDAOrderEntryViewModel.AllowToGoOnItems)
		{
			await NotificationService.ShowErrorMessage(StringResources.sCannotGoOnItems);
			return;
		}

		DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
		await Navigation.NavigateTo("/tableItems");
	}

	/// <summary>
	/// Both flags flip on each call, so whatever relation they start with is kept.
	/// </summary>
	private void OnToggleVisibleChanged()
	{
		_itemsBtnDisabled = !_itemsBtnDisabled;
		_payBtnDisabled = !_payBtnDisabled;
	}
	/// <summary>
	/// Remembers the tapped line for SeatNumberClicked, which runs when a seat is picked in the
	/// seat modal.
	/// </summary>
	private async Task OrderItemSeatClicked(PDAOrderLineEntryViewModel line)
	{
		_lineToUpdateSeat = line;
		await _seatModalRef.Show();
	}
	/// <summary>
	/// Convert.ToInt16 throws OverflowException for seats outside -32768..32767. The local line is
	/// updated through ItemHelper in both cases, whether or not a request was sent.
	/// </summary>
	private async Task SeatNumberClicked(int seat)
	{
		//if we are not in draft mode - we save in the server the changes made
		if (!_lineToUpdateSeat.IsNewLine)
		{
			ServerRequestDto requestDto = new()
			{
				Domain = "Hercules",
				Logic = "PDAServer",
				Operation = "ChangeLineSeatPDANew",
				Args = new object[] { _lineToUpdateSeat.ID, Convert.ToInt16(seat) }
			};

			await _pylonSeatWebService.ServerRequest(requestDto);
		}

		ItemHelper.ChangeLineSeat(_pDAOrderEntryViewModel, _lineToUpdateSeat, seat);

		await _seatModalRef.Hide();
	}

	/// <summary>
	/// Dispatches an order action. Enum values without a case do nothing.
	/// </summary>
	private async Task OnActionPressed(PDARestActionsEnum actionTypeEnum)
	{
		GlobalData globalData = DataTransferService.GetGlobalData();
		ServerRequestDto requestDto;
		ResponseResult<PDAOrderEntryDto> result;

		switch (actionTypeEnum)
		{
			case PDARestActionsEnum.OrderDiscount:

				// The current order is saved and restored on the server first, and the response
				// replaces the local copy before the discount step.
				requestDto = new()
				{
					Domain = "Hercules",
					Logic = "PDAServer",
					Operation = "GetOrCreateRetEntryAndRestore",
					Args = new object[] { _pDAOrderEntryViewModel.ToPDAOrderEntrySingleDto(), _initialDataDto, globalData.SectionId, globalData.CashierId }
				};

				result = await _pylonNewOrderWebService.ServerRequest(requestDto);

				if (result.Success)
				{
					_pDAOrderEntryViewModel = result.Data.ToPDAOrderEntrySingleViewModel();
					DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
				}

				// ProcessAction returns object, cast here. When the list of decimals has entries,
				// the discount category modal opens. When the tuple is null or the list is empty,
				// the null-conditional comparison is false and the discount page opens instead.
				_discountParams = (Tuple<bool, List<decimal>>)PdaActionManagerService.ProcessAction(actionTypeEnum);

				if (_discountParams?.Item2.Count > 0)
				{
					isOrderDiscount = true;
					await _modalDiscCatRef.Show();
				}
				else
				{
					await Navigation.NavigateTo("/setOrderDiscount");
				}

				break;

			case PDARestActionsEnum.Transfer:
				// Transfer and merge only set a flag on the shared GlobalData and go to the tables
				// page.
				globalData.IsInTableTransferMode = true;
				await Navigation.NavigateTo("/sectionTables");
				break;

			case PDARestActionsEnum.Remarks:
				await _orderRemarksModalRef.Show();
				break;

			case PDARestActionsEnum.Merge:
				globalData.IsInTableMergeMode = true;
				await Navigation.NavigateTo("/sectionTables");
				break;

			case PDARestActionsEnum.NewOrder:
				await DoNewOrder();
				break;

			case PDARestActionsEnum.PrintUnofficial:
				await DoPrintUnofficial();
				break;

			case PDARestActionsEnum.ChangePricelist:
				// The price lists are fetched before the modal is shown so that it opens with
				// _priceListViewModelList filled.
				List<string> setupPriceList = (List<string>)PdaActionManagerService.ProcessAction(actionTypeEnum);
				await GetPriceLists(setupPriceList);
				await _priceListModal.Show();
				break;

			case PDARestActionsEnum.Fire:
				await ShowPrintPasoModal();
				break;

			case PDARestActionsEnum.Tip:
				// ProcessAction's result is cast to the tip item ID here.
				string tipItemID = (string)PdaActionManagerService.ProcessAction(actionTypeEnum);

				await OnAddTipDocumentLine(tipItemID);
				break;
		}
	}

	/// <summary>
	/// Fetches the tip item and adds it to the order on the currently selected seat, then
	/// recalculates the total. The new line is handed to "/changeItemPrice" together with the
	/// marker "NewTipLine" through DataTransferService.
	/// </summary>
	private async Task OnAddTipDocumentLine(string tipItemID)
	{
		GlobalData globalData = DataTransferService.GetGlobalData();

		ServerRequestDto requestDto = new()
		{
			Domain = "Hercules",
			Logic = "PDAServer",
			Operation = "GetTipPDAItem",
			Args = new object[] { tipItemID, globalData.SectionId, _initialDataDto.RestaurantParams.ForbidItemSell }
		};

		ResponseResult<PDAItemDto> result = await _pylonTipItemWebService.ServerRequest(requestDto);

		if (result.Success)
		{
			// ItemAdd takes a line by ref; this local fills that parameter and is not read
			// afterwards.
			ItemViewModel dummyLineVM = new();
			PDAItemDto itemDto = result.Data;
			ItemViewModel itemVM = itemDto.ToItemSingleViewModel();

			if (itemVM is not null)
			{
				ItemHelper.ItemAdd(itemVM, _pDAOrderEntryViewModel, ref dummyLineVM, Convert.ToInt32(DataTransferService.GetGlobalData().SelectedLineSeat));

				_pDAOrderEntryViewModel.CalculateOrderTotal();

				StateHasChanged();

				// The last order line is taken as the tip line just added and is marked selected
				// before being passed on.
				PDAOrderLineEntryViewModel newLine = _pDAOrderEntryViewModel.OrderLines.Last();
				newLine.IsLineSelected = true;

				DataTransferService.SetTransferData(newLine);
				DataTransferService.SetTransferSecondData("NewTipLine");

				await Navigation.NavigateTo("/changeItemPrice");

				// Runs after navigation returns: it clears the selection and refreshes which order
				// actions are visible.
				_pDAOrderEntryViewModel.ClearSelectedLines();
				CheckForOrderActionsVisibility();
			}
		}
	}

	/// <summary>
	/// Courses are gathered from the RsmcID of each line. Lines without an ID, IDs already in
	/// _lineCoursesList and IDs absent from _coursesList are skipped. The list is not cleared here,
	/// so entries remain from earlier calls.
	/// </summary>
	private async Task ShowPrintPasoModal()
	{
		//we need to get the courses from the lines
		foreach (PDAOrderLineEntryViewModel orderLine in _pDAOrderEntryViewModel.OrderLines)
		{
			if (!string.IsNullOrEmpty(orderLine.RsmcID))
			{
				if (_lineCoursesList.FirstOrDefault(x => x.Id.Equals(orderLine.RsmcID)) == null)
				{
					CourseViewModel selectedCourseViewModel = _coursesList.FirstOrDefault(x => x.Id.Equals(orderLine.RsmcID));

					if (selectedCourseViewModel is not null)
					{
						_lineCoursesList.Add(selectedCourseViewModel);
					}
				}
			}
		}

		// The course modal opens only if at least one course was found; otherwise Fire does
		// nothing.
		if (_lineCoursesList.Count > 0)
		{
			await _printPasoModal.Show();
		}
	}

	private async Task CourseSelected(CourseViewModel selectedCourseViewModel)
	{
		await PrintPaso(selectedCourseViewModel.Id);
	}

	/// <summary>
	/// Closes the course modal before calling the server. On success it stores the updated order
	/// and prints the prep-center results for that course.
	/// </summary>
	private async Task PrintPaso(string courseId)
	{
		await _printPasoModal.Hide();

		GlobalData globalData = DataTransferService.GetGlobalData();
		ServerRequestDto requestDto = new()
		{
			Domain = "Hercules",
			Logic = "PDAServer",
			Operation = "PrintPasoPDANew",
			Args = new object[] { _pDAOrderEntryViewModel, _initialDataDto, globalData.SectionId, globalData.CashierId, courseId }
		};

		ResponseResult<Tuple<PDAOrderEntryDto, List<PrepCentersResultDto>>> result = await _pylonPasoWebService.ServerRequest(requestDto);

		if (result.Success)
		{
			_pDAOrderEntryViewModel = result.Data.Item1.ToPDAOrderEntrySingleViewModel();

			DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);

			await _printerService.PrintPaso(result.Data.Item2);
		}
	}

	private async Task DoChangePriceList()
	{
		// A price list must be selected; otherwise an error is shown and the modal stays open.
		if (string.IsNullOrEmpty(_selectedPricelist.Id))
		{
			await NotificationService.ShowErrorMessage(StringResources.sNoPricelistError);
			return;
		}

		await _priceListModal.Hide();

		GlobalData globalData = DataTransferService.GetGlobalData();

		ServerRequestDto requestDto = new()
		{
			Domain = "Hercules",
			Logic = "PDAServer",
			Operation = "ChangeOrderPriceListPDANew",
			Args = new object[] { _pDAOrderEntryViewModel, _initialDataDto, globalData.SectionId, globalData.CashierId, _selectedPricelist.Id }
		};

		ResponseResult<PDAOrderEntryDto> result = await _pylonNewOrderWebService.ServerRequest(requestDto);

		if (result.Success)
		{
			_pDAOrderEntryViewModel = result.Data.ToPDAOrderEntrySingleViewModel();
			// PricelistID is set from the selection after mapping, so the local order carries the
			// chosen list whatever the response held.
			_pDAOrderEntryViewModel.PricelistID = _selectedPricelist.Id;

			DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);
		}
	}

	private async Task GetPriceLists(List<string> setupPriceList)
	{
		ServerRequestDto requestDto = new()
		{
			Domain = "Hercules",
			Logic = "PDAServer",
			Operation = "GetPriceListsPDANew",
			Args = new object[] { _initialDataDto.CompId, _pDAOrderEntryViewModel.PricelistID, setupPriceList }
		};

		// The server returns a DataTable, which PylonPropertyMapper turns into view models. On
		// failure the previous list is kept.
		ResponseResult<DataTable> result = await _pylonDataTableWebService.ServerRequest(requestDto);

		if (result.Success)
		{
			PylonPropertyMapper<PriceListViewModel> mapper = new();
			_priceListViewModelList = mapper.MapTable(result.Data).ToList();
		}
	}

	/// <summary>
	/// Prints an unofficial document and stores the order returned with it, only when the request
	/// succeeds.
	/// </summary>
	private async Task DoPrintUnofficial()
	{
		GlobalData globalData = DataTransferService.GetGlobalData();

		ServerRequestDto requestDto = new()
		{
			Domain = "Hercules",
			Logic = "PDAServer",
			Operation = "PrintUnofficialPDANew",
			Args = new object[] { _pDAOrderEntryViewModel, globalData.CashierId, _initialDataDto, globalData.SectionId }
		};

		ResponseResult<Tuple<PDAOrderEntryDto, List<PrintServerWebResultDto>>> result = await _pylonTupleWebService.ServerRequest(requestDto);

		if (result.Success)
		{
			_pDAOrderEntryViewModel = result.Data.Item1.ToPDAOrderEntrySingleViewModel();

			DataTransferService.SetCurrentOrderEntryViewModel(_pDAOrderEntryViewModel);

			await _printerService.PrintDocument(result.Data.Item2, PrintEnumModel.Unofficial);
		}
	}

	/// <summary>
	/// Opens a new order for the same section and table. GlobalData's OrderId and Covers are
	/// updated from it (ResCovers converted to int), and the covers step then leads to the items
	/// page.
	/// </summary>
	private async Task DoNewOrder()
	{
		GlobalData globalDataLocal = DataTransferService.GetGlobalData();

		ServerRequestDto requestDto = new()
		{
			Domain = "Hercules",
			Logic = "PDAServer",
			Operation = "OpenNewOrderPDANew",
			Args = new object[] { _pDAOrderEntryViewModel, _initialDataDto, globalDataLocal.SectionId, globalDataLocal.TableId, globalDataLocal.CashierId }
		};

		ResponseResult<PDAOrderEntryDto> pDAOrderEntryResponse = await _pylonNewOrderWebService.ServerRequest(requestDto);

		if (pDAOrderEntryResponse.Success)
		{
			PDAOrderEntryViewModel pdaOrderEntryVM = pDAOrderEntryResponse.Data.ToPDAOrderEntrySingleViewModel();
			DataTransferService.SetCurrentOrderEntryViewModel(pdaOrderEntryVM);
			_pDAOrderEntryViewModel = pdaOrderEntryVM;
			globalDataLocal.OrderId = pdaOrderEntryVM.ID;
			globalDataLocal.Covers = Convert.ToInt32(pdaOrderEntryVM.ResCovers);

			await CheckForCovers("/tableItems");
		}
	}

	/// <summary>
	/// With AutoCover set, the final destination is passed as transfer data and the covers page
	/// opens first; otherwise navigation goes straight to the destination.
	/// </summary>
	private async Task CheckForCovers(string navigateToAfterCovers)
	{
		if (_sectionSetupDto.AutoCover)
		{
			DataTransferService.SetTransferData(navigateToAfterCovers);

			await Navigation.NavigateTo("/covers");
		}
		else
		{
			await Navigation.NavigateTo(navigateToAfterCovers);
		}
	}

	/// <summary>
	/// Sends only the remarks text and the order ID. The modal is hidden whatever the server
	/// answers.
	/// </summary>
	private async Task UpdateOrderRemarks()
	{
		ServerRequestDto requestDto = new()
		{
			Domain = "Hercules",
			Logic = "PDAServer",
			Operation = "UpdateOrderRemarksPDANew",
			Args = new object[] { _pDAOrderEntryViewModel.Remarks, _pDAOrderEntryViewModel.ID }
		};

		await _pylonBoolWebService.ServerRequest(requestDto);

		await _orderRemarksModalRef.Hide();
	}

	private async Task ChangeCustomerOrder()
	{
		await Navigation.NavigateTo("/changeOrderCustomer");
	}

	/// <summary>
	/// Uses the first selected line; with none selected it returns without navigating. Its ItemID
	/// goes into the route, and afterwards the selection is cleared and the action visibility
	/// refreshed.
	/// </summary>
	private async Task ItemSpecificsClicked()
	{
		_selectedLine = _pDAOrderEntryViewModel.OrderLines.FirstOrDefault(x => x.IsLineSelected);

		if (_selectedLine is null)
		{
			return;
		}

		DataTransferService.SetTransferData(_selectedLine);
		await Navigation.NavigateTo($"/itemSpecifics/{_selectedLine.ItemID}");
		_pDAOrderEntryViewModel.ClearSelectedLines();
		CheckForOrderActionsVisibility();
	}

	private async Task CourcesClicked()
	{
		await _coursesModalRef.Show();
	}

	/// <summary>
	/// Loads the alternative units for the first selected line's item, and does nothing when no
	/// line is selected.
	/// </summary>
	private async Task AlterMUClicked()
	{
		_selectedLine = _pDAOrderEntryViewModel.OrderLines.FirstOrDefault(x => x.IsLineSelected);

		if (_selectedLine is null)
		{
			return;
		}

		await LoadAlterMU(_selectedLine.ItemID);

		//if we have alterMU multi - we open modal
		if (_alterMUList.Count > 0)
		{
			await _alterMUModalRef.Show();
		}
	}
}
