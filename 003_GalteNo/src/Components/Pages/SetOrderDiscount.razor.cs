/*
 * A Blazor page for entering a discount on the current order, either as a percentage or as a euro
 * amount. It reads the order entry from the shared data service and shows any discount already on
 * the order as a percentage. As numpad keys arrive, it rebuilds the typed text and the preview of
 * the new total. On confirm, it sends the discount to the server, stores the returned entry back
 * in the data service, and returns to the table order page. Typed text, mode and total live in
 * fields that every handler resets or recalculates together.
 */
using System;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
using Blazorise;
using System.Drawing;
using System.Text;

using GalteNo.Shared;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels.Orders;

using GalteNo.Models.Extensions.Orders;

namespace GalteNo.Components.Pages;

/// <summary>
/// Only signed-in users can open the page at /setOrderDiscount; the markup is built by hand in
/// BuildRenderTree rather than from a Razor template.
/// </summary>
[Authorize]
[Route("/setOrderDiscount")]
public class SetOrderDiscount : ComponentBase
{
  #region Ιnject
  /// <summary>
  /// Holds the current order entry and global data shared between pages; this page reads both and
  /// writes the updated entry back after a successful confirm.
  /// </summary>
  [Inject] protected IGlobalDataService DataTransferService { get; set; }
  [Inject] protected ICustomNavigationManager Navigation { get; set; }
  /// <summary>
  /// Sends the discount request to the server and returns the updated order entry as a
  /// ResponseResult.
  /// </summary>
  [Inject] IPylonWebService<PDAOrderEntryDto> _pylonWebService { get; set; }
  [Inject] protected IMessageNotificationService NotificationService { get; set; }
  #endregion Ιnject

  #region Properties

  /// <summary>
  /// The discount exactly as typed, kept as text so that leading zeros, a trailing point and
  /// backspace can be handled character by character; it is reset to "0" rather than left empty.
  /// </summary>
  StringBuilder _discountSB = new StringBuilder("0");
  PDAOrderEntryViewModel _currentPdaOrderEntry = new PDAOrderEntryViewModel();
  /// <summary>
  /// True means the typed value is a percentage of the starting balance; false means a euro amount.
  /// The switch is bound to this field.
  /// </summary>
  bool _isDiscountPercent = true;
  /// <summary>
  /// Taken from the global data at start-up and sent unchanged as one of the server arguments.
  /// </summary>
  InitialDataDto _initialDataDto = new InitialDataDto();

  #endregion Properties

  #region Override Methods
  protected override async Task OnInitializedAsync()
  {
    // get the current order entry (table) from data transfer service
    _currentPdaOrderEntry = DataTransferService.GetCurrentOrderEntryViewModel();

    // A null entry or balance converts to 0, so the preview total starts at zero rather than
    // throwing.
    _newTotal = Convert.ToDecimal(_currentPdaOrderEntry?.StartingBalance);

    GlobalData globalData = DataTransferService.GetGlobalData();
    _initialDataDto = globalData.InitialDataDto;

    // in case a discount has been applied to the order
    if (_currentPdaOrderEntry.TotalDiscount != null && _currentPdaOrderEntry.TotalDiscount > 0)
    {
      // Turns an existing discount back into a percentage for display, because the page opens in
      // percent mode; for example, balance 50 with discount 5 gives 5 / 50 * 100 = 10.00%, and a
      // new total of 45.
      decimal tempPrice = Convert.ToDecimal(_currentPdaOrderEntry?.StartingBalance);
      decimal tempRes = Convert.ToDecimal(_currentPdaOrderEntry.TotalDiscount);

      decimal dutyVal = tempRes / tempPrice;
      decimal perc = dutyVal * 100;

      _discountSB.Clear();
      _discountSB.Append(perc.ToString("0.00"));

      decimal calclRes = tempPrice - tempRes;
      _newTotal = calclRes;

    }

    await base.OnInitializedAsync();
  }

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    // Every sequence number is a fixed literal so the renderer can match frames between renders;
    // reuse or reorder them with care.
    builder.OpenComponent<InfoBar>(0);
    builder.AddComponentParameter(1, "Title", StringResources.sDiscount);
    builder.AddComponentParameter(2, "IsBackButtonVisible", true);
    builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
    builder.CloseComponent();
    builder.AddMarkupContent(4, "\n\n");

    builder.OpenComponent<Div>(5);
    builder.AddComponentParameter(6, "Class", "item-category-nav__container");
    builder.AddComponentParameter(7, "Flex", Flex.JustifyContent.Center);
    builder.AddComponentParameter(8, "Margin", Margin.IsAuto.OnX.Is4.FromTop);
    builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(titleBuilder =>
    {
      titleBuilder.OpenComponent<Heading>(10);
      titleBuilder.AddComponentParameter(11, "Size", HeadingSize.Is3);
      titleBuilder.AddComponentParameter(12, "TextWeight", TextWeight.Light);
      titleBuilder.AddComponentParameter(13, "TextColor", TextColor.Light);
      titleBuilder.AddComponentParameter(14, "ChildContent", (RenderFragment)(headingBuilder =>
      {
        headingBuilder.AddContent(15, StringResources.sSetOrderDiscount);
      }));
      titleBuilder.CloseComponent();
    }));
    builder.CloseComponent();
    builder.AddMarkupContent(16, "\n\n");

    builder.OpenComponent<Div>(17);
    builder.AddComponentParameter(18, "Flex", Flex.JustifyContent.Center);
    builder.AddComponentParameter(19, "Margin", Margin.IsAuto.OnX.Is1.OnY);
    builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(orderBuilder =>
    {
      orderBuilder.OpenComponent<Blazorise.Text>(21);
      orderBuilder.AddComponentParameter(22, "TextColor", TextColor.Light);
      orderBuilder.AddComponentParameter(23, "TextSize", TextSize.ExtraSmall);
      orderBuilder.AddComponentParameter(24, "TextWeight", TextWeight.Light);
      orderBuilder.AddComponentParameter(25, "ChildContent", (RenderFragment)RenderOrderInfo);
      orderBuilder.CloseComponent();
    }));
    builder.CloseComponent();
    builder.AddMarkupContent(32, "\n\n");

    builder.OpenComponent<Div>(33);
    builder.AddComponentParameter(34, "Flex", Flex.JustifyContent.Center);
    builder.AddComponentParameter(35, "Margin", Margin.IsAuto.OnX.Is2.OnY);
    builder.AddComponentParameter(36, "ChildContent", (RenderFragment)(discountBuilder =>
    {
      discountBuilder.OpenComponent<Heading>(37);
      discountBuilder.AddComponentParameter(38, "Size", HeadingSize.Is1);
      discountBuilder.AddComponentParameter(39, "TextWeight", TextWeight.Light);
      discountBuilder.AddComponentParameter(40, "ChildContent", (RenderFragment)(headingBuilder =>
      {
        headingBuilder.OpenComponent<Blazorise.Text>(41);
        headingBuilder.AddComponentParameter(42, "TextColor", TextColor.Light);
        headingBuilder.AddComponentParameter(43, "TextSize", TextSize.Heading1);
        headingBuilder.AddComponentParameter(44, "TextWeight", TextWeight.Light);
        headingBuilder.AddComponentParameter(45, "ChildContent", (RenderFragment)(textBuilder =>
        {
          // The StringBuilder is rendered through its ToString, so each render shows the current
          // typed text, followed by the unit sign for the active mode.
          textBuilder.AddContent(46, (object)_discountSB);
          textBuilder.AddContent(47, _isDiscountPercent ? "%" : "€");
        }));
        headingBuilder.CloseComponent();
      }));
      discountBuilder.CloseComponent();
    }));
    builder.CloseComponent();
    builder.AddMarkupContent(48, "\n\n");

    builder.OpenComponent<Div>(49);
    builder.AddComponentParameter(50, "Flex", Flex.JustifyContent.Center);
    builder.AddComponentParameter(51, "Margin", Margin.IsAuto.OnX.Is1.OnY);
    builder.AddComponentParameter(52, "ChildContent", (RenderFragment)(totalBuilder =>
    {
      totalBuilder.OpenComponent<Blazorise.Text>(53);
      totalBuilder.AddComponentParameter(54, "Class", "field-label--name");
      totalBuilder.AddComponentParameter(55, "TextSize", TextSize.Small);
      totalBuilder.AddComponentParameter(56, "TextWeight", TextWeight.Light);
      totalBuilder.AddComponentParameter(57, "ChildContent", (RenderFragment)(textBuilder =>
      {
        textBuilder.AddContent(58, string.Format(StringResources.sNewTotal, _newTotal.ToString("0.00")));
      }));
      totalBuilder.CloseComponent();
    }));
    builder.CloseComponent();
    builder.AddMarkupContent(59, "\n\n");

    builder.OpenComponent<Div>(60);
    builder.AddComponentParameter(61, "TextColor", TextColor.Light);
    builder.AddComponentParameter(62, "Flex", Flex.AlignItems.Start.JustifyContent.Center);
    builder.AddComponentParameter(63, "Margin", Margin.Is3.OnY.Is3.OnX);
    builder.AddComponentParameter(64, "ChildContent", (RenderFragment)(switchBuilder =>
    {
      switchBuilder.OpenComponent<Switch<bool>>(65);
      switchBuilder.AddComponentParameter(66, "TextColor", TextColor.Light);
      switchBuilder.AddComponentParameter(67, "Checked", _isDiscountPercent);
      switchBuilder.AddComponentParameter(68, "CheckedChanged", EventCallback.Factory.Create<bool>(this, OnDiscountCheckChanged));
      switchBuilder.AddComponentParameter(69, "ChildContent", (RenderFragment)(labelBuilder =>
      {
        labelBuilder.AddContent(70, StringResources.sAmountPercent);
      }));
      switchBuilder.CloseComponent();
    }));
    builder.CloseComponent();
    builder.AddMarkupContent(71, "\n\n    ");

    // Each numpad key reaches OnNumpadClicked as a string: digits, ".", "b", "c", "clear" or
    // "back".
    builder.OpenComponent<Numpad>(72);
    builder.AddComponentParameter(73, "NumpadClicked", EventCallback.Factory.Create<string>(this, OnNumpadClicked));
    builder.AddComponentParameter(74, "UseDecimals", true);
    builder.CloseComponent();
  }
  #endregion Override Methods

  #region Methods
  /// <summary>
  /// Rendered inside the order info text; its sequence numbers 26–31 continue the numbering used by
  /// the parent builder.
  /// </summary>
  private void RenderOrderInfo(RenderTreeBuilder builder)
  {
    builder.AddContent(26, StringResources.sOrderNo);
    builder.AddContent(27, " : ");
    builder.AddContent(28, (object)_currentPdaOrderEntry?.OrderNo);
    builder.AddContent(29, " - ");
    builder.AddContent(30, _currentPdaOrderEntry?.StartingBalance?.ToString("0.00"));
    builder.AddMarkupContent(31, " €");
  }

  /// <summary>
  /// On the first key press of the visit, the pre-filled percentage is discarded and typing starts
  /// from "0". If that first key is "c", the page leaves without sending anything, so the order
  /// keeps the discount it already had.
  /// </summary>
  private async Task OnNumpadClicked(string button)
  {

    if (_anyButtonPressedFirstTime == false)
    {
      _anyButtonPressedFirstTime = true;
      _discountSB.Clear();
      _discountSB.Append("0");

      if (button.Equals("c"))
      {
        await Navigation.NavigateTo("/tableOrder");
        return;
      }
    }

    // "b" deletes the last character and never leaves the text empty. The new total is
    // recalculated here.
    if (button.Equals("b"))
    {
      if (_discountSB.Length > 0)
      {
        _discountSB.Remove(_discountSB.Length - 1, 1);
      }

      if (_discountSB.Length == 0)
      {
        _discountSB.Append("0");
      }

      await CalculateDiscount();
      return;
    }

    if (button.Equals("c"))
    {

      // The new total is written onto the entry before the request is built, so the entry object
      // sent in Args carries it.
      _currentPdaOrderEntry.RunTotal = _newTotal;

      GlobalData globalData = DataTransferService.GetGlobalData();

      ServerRequestDto serverRequestDto = new ServerRequestDto()
      {
        Domain = "Hercules",
        Logic = "PDAServer",
        Operation = "SetOrderDiscountPDANew",
        Args = new object[]
          {
              Convert.ToDecimal(_discountSB.ToString()),
              _isDiscountPercent,
              _currentPdaOrderEntry,
              _initialDataDto,
              globalData.SectionId,
              globalData.CashierId
          }
      };

      // Whether or not the call succeeds, the page navigates away afterwards; on failure, the
      // stored entry in the data service is left untouched.
      ResponseResult<PDAOrderEntryDto> result = await _pylonWebService.ServerRequest(serverRequestDto, default, true, true, false);

      if (result.Success)
      {
        PDAOrderEntryDto serverCallItem = result.Data;

        PDAOrderEntryViewModel pdaOrderEntryViewModel = serverCallItem.ToPDAOrderEntrySingleViewModel();

        DataTransferService.SetCurrentOrderEntryViewModel(pdaOrderEntryViewModel);
      }

      await Navigation.NavigateTo("/tableOrder");
      return;
    }

    // Resets both the text and the total without calling CalculateDiscount, so no error message
    // can appear.
    if (button.Equals("clear"))
    {
      _discountSB.Clear();
      _discountSB.Append("0");

      _newTotal = Convert.ToDecimal(_currentPdaOrderEntry?.StartingBalance);

      return;
    }

    if (button.Equals("back"))
    {
      await Navigation.NavigateTo("/tableOrder");
      return;
    }

    // Leading-zero rule: with the text at "0", another "0" is ignored and any other digit replaces
    // the zero, while "." keeps it. So "0" followed by "5" gives "5", and "0" followed by "."
    // gives "0.".
    if (_discountSB.Length > 0)
    {
      if (_discountSB[0].Equals('0'))
      {
        if (_discountSB.Length == 1 && button.Equals("0"))
        {
          return;
        }
        if (_discountSB.Length == 1)
        {
          if (_discountSB[0].Equals('0') && !button.Equals("."))
          {
            _discountSB.Remove(_discountSB.Length - 1, 1);
          }
        }
      }
    }

    // A second decimal point is ignored, so the text stays parseable as a decimal.
    if (button.Equals(".") && _discountSB.ToString().Contains('.'))
    {
      return;
    }

    _discountSB.Append(button);

    // Every accepted key recalculates the preview, which may also reset the text if the discount
    // is too large.
    await CalculateDiscount();
  }

  /// <summary>
  /// Switching between percent and amount clears the typed value and restores the starting balance,
  /// so a number typed in one mode is never read in the other.
  /// </summary>
  private Task OnDiscountCheckChanged(bool value)
  {
    _isDiscountPercent = value;

    _discountSB.Clear();
    _discountSB.Append("0");

    _newTotal = Convert.ToDecimal(_currentPdaOrderEntry?.StartingBalance);

    return Task.CompletedTask;
  }

  /// <summary>
  /// False until the first numpad key of this visit; nothing sets it back to false.
  /// </summary>
  private bool _anyButtonPressedFirstTime;
  /// <summary>
  /// The preview total shown under the discount and sent as RunTotal on confirm.
  /// </summary>
  private decimal _newTotal;

  private async Task BackButtonPressed()
  {
    await Navigation.NavigateTo("/tableOrder");
  }

  /// <summary>
  /// Converts the typed text to a discount in euros and checks it against the starting balance.
  /// With a balance of 40, 25% gives 40 * 25 / 100 = 10 and a total of 30, while 120% gives 48,
  /// which is over 40, so the text returns to "0", the total to 40, and an error is shown. Amount
  /// mode compares the typed euros directly.
  /// </summary>
  private async Task<decimal> CalculateDiscount()
  {
    decimal price = Convert.ToDecimal(_currentPdaOrderEntry?.StartingBalance);
    decimal discount = Convert.ToDecimal(_discountSB.ToString());

    if (_isDiscountPercent)
    {
      decimal calclRes = price * discount / 100;

      if (IsPriceGreaterThanDiscount(calclRes, price))
      {
        _newTotal = price - calclRes;
      }
      else
      {
        _discountSB.Clear();
        _discountSB.Append("0");
        _newTotal = price;
        await NotificationService.ShowErrorMessage(StringResources.sDiscountGreaterError);
      }
    }
    else
    {
      if (IsPriceGreaterThanDiscount(discount, price))
      {
        _newTotal = price - discount;
      }
      else
      {
        _discountSB.Clear();
        _discountSB.Append("0");
        _newTotal = price;
        await NotificationService.ShowErrorMessage(StringResources.sDiscountGreaterError);
      }
    }

    return _newTotal;
  }

  /// <summary>
  /// The discount may equal the price, so 100% or the full amount gives a total of 0; only a
  /// discount above the price is refused.
  /// </summary>
  private bool IsPriceGreaterThanDiscount(decimal discount, decimal price)
  {
    return price >= discount;
  }

  #endregion Methods
}
