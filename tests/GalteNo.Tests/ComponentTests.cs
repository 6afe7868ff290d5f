/*
 * Renders the app's Blazor components with bUnit and drives them through clicks, input changes,
 * touch events and re-renders with new parameters. Each test records the callbacks a component
 * raises into local variables and asserts on those and on the markup. Each test gets a fresh
 * context from NewContext and disposes it with using, so no state carries over between tests.
 */
using Blazorise;
using Bunit;
using GalteNo.Components;
using GalteNo.Components.Modals;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.ViewModels;
using GalteNo.Shared.ViewModels.Eft;
using GalteNo.Shared.ViewModels.Orders;
using GalteNo.Shared.ViewModels.Payments;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using PaymentMethodType = GalteNo.Shared.ViewModels.Payments.PaymentMethodType;

namespace GalteNo.Tests;

/// <summary>The rules of the component part (002) that the waiter's jobs rest on, rendered with bUnit.</summary>
public class ComponentTests
{
    /// <summary>
    /// Loose JS interop lets components call JavaScript without a setup for each call. The calls
    /// are still recorded in Invocations, which the InfoBar test counts.
    /// </summary>
    private static BunitContext NewContext()
    {
        var context = new BunitContext();
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        context.Services.AddBlazorise(options => options.Immediate = false);
        return context;
    }

    [Fact]
    public void Numpad_reports_each_key_and_adds_the_decimal_keys_only_when_asked()
    {
        using var context = NewContext();
        var pressed = new List<string>();
        var numpad = context.Render<Numpad>(p => p
            .Add(n => n.UseDecimals, true)
            .Add(n => n.NumpadClicked, key => pressed.Add(key)));

        // Clicking every button in document order gives the key sequence asserted next. With
        // UseDecimals set, the last button carries the spanning class.
        foreach (var button in numpad.FindAll("button"))
            button.Click();

        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "b", "0", ".", "clear", "c" }, pressed);
        Assert.Contains("numpad-btn-span", numpad.FindAll("button")[^1].ClassName);

        // Re-rendering with UseDecimals off leaves 12 buttons instead of 14, and the last button
        // no longer spans.
        numpad.Render(p => p.Add(n => n.UseDecimals, false));
        Assert.Equal(12, numpad.FindAll("button").Count);
        Assert.DoesNotContain("numpad-btn-span", numpad.FindAll("button")[^1].ClassName);
    }

    [Fact]
    public void Payment_pays_the_typed_amount_within_what_is_due_and_the_last_payment_pays_the_rest()
    {
        using var context = NewContext();
        PaymentMethodViewModel? clicked = null;
        // The split asks for 30 out of 50 unpaid, and the typed amounts below are checked against
        // both numbers.
        var split = new SplitPaymentViewModel { PaymentNo = 1, AmountToPay = 30m };
        var payment = context.Render<Payment>(p => p
            .Add(c => c.SplitPaymentViewModel, split)
            .Add(c => c.UnpaidAmount, 50m)
            .Add(c => c.PaymentMethodViewModelList, new List<PaymentMethodViewModel>
            {
                new() { Id = "CASH", Name = "Cash", Type = PaymentMethodType.Cash },
                new() { Id = "VISA", Name = "Visa", Type = PaymentMethodType.Card },
            })
            .Add(c => c.OnPaymentMethodClicked, method => clicked = method));

        // 20 is within both the 30 and the 50, so it is paid as typed, and Visa's view model comes
        // back carrying the same split instance.
        payment.Find("input").Change("20");
        payment.FindAll("button").Single(b => b.TextContent.Contains("Visa")).Click();
        Assert.Equal("VISA", clicked!.Id);
        Assert.Same(split, clicked.SplitPaymentViewModel);
        Assert.Equal(20m, split.AmountPaid);

        // One part of a split cannot be more than is still due.
        payment.Find("input").Change("80");
        // Typing 80 gives 50 paid, so the cap is the UnpaidAmount of 50 and not the split's
        // AmountToPay of 30.
        payment.FindAll("button").Single(b => b.TextContent.Contains("Cash")).Click();
        Assert.Equal(50m, split.AmountPaid);

        // The last payment always settles the whole remainder, whatever was typed.
        split.IsLastPayment = true;
        // Only 5 is typed, yet 50 is expected, because IsLastPayment was set on the split before
        // the click.
        payment.Find("input").Change("5");
        payment.FindAll("button").Single(b => b.TextContent.Contains("Cash")).Click();
        Assert.Equal(50m, split.AmountPaid);
    }

    [Fact]
    public void SectionTable_styles_reserved_and_open_tables_and_reports_the_tapped_table()
    {
        using var context = NewContext();
        TablesPerSectionViewModel? tapped = null;
        // Color is left unset, so this card has a reservation and no open order.
        var reserved = new TablesPerSectionViewModel { TableCode = "T7", IsReserved = 1, Covers = 4, RunTotal = 12.5m };
        var card = context.Render<SectionTable>(p => p
            .Add(c => c.TablePerSection, reserved)
            .Add(c => c.CustomBackgroundColor, "#aa0000")
            .Add(c => c.OnTableClicked, table => tapped = table));

        // A reserved table without an open order shows its code in the reservation colour, no covers.
        Assert.Contains("color:#005f9e", card.Markup);
        // The covers icon is absent even though Covers is 4.
        Assert.DoesNotContain("fa-users", card.Markup);
        Assert.Contains("T7", card.Markup);

        // An open order (a colour) fills the card with the section colour and shows the covers.
        var open = new TablesPerSectionViewModel { TableCode = "T8", IsReserved = 0, Color = 1, Covers = 3 };
        // Re-rendering with another view model replaces the card's table, and the
        // CustomBackgroundColor given at the first render still applies.
        card.Render(p => p.Add(c => c.TablePerSection, open));
        Assert.Contains("background-color:#aa0000", card.Find(".card").GetAttribute("style"));
        Assert.Contains("fa-users", card.Markup);

        // The callback must receive the very instance that was passed in, not a copy.
        card.Find(".card").Click();
        Assert.Same(open, tapped);
    }

    [Fact]
    public void SwipeArea_reports_a_long_sideways_swipe_by_the_direction_the_finger_moved()
    {
        using var context = NewContext();
        var swipes = new List<SwipeDirection>();
        var area = context.Render<SwipeArea>(p => p.Add(c => c.OnSwipe, direction => swipes.Add(direction)));

        // Each swipe fires touchstart and then touchend on the same div with one changed touch
        // apiece, so the component sees only the start and end points.
        void Swipe(double fromX, double fromY, double toX, double toY)
        {
            area.Find("div").TouchStart(new TouchEventArgs { ChangedTouches = [new TouchPoint { ClientX = fromX, ClientY = fromY }] });
            area.Find("div").TouchEnd(new TouchEventArgs { ChangedTouches = [new TouchPoint { ClientX = toX, ClientY = toY }] });
        }

        Swipe(300, 100, 100, 120);  // to the left: the next section
        Swipe(100, 100, 300, 90);   // to the right: the previous one
        Swipe(100, 100, 130, 100);  // too short
        Swipe(100, 100, 200, 400);  // mostly a scroll

        // Only the first two swipes count: the third moves 30 across, and the fourth moves 300
        // down against 100 across. A leftward finger move is reported as RightToLeft.
        Assert.Equal(new[] { SwipeDirection.RightToLeft, SwipeDirection.LeftToRight }, swipes);
    }

    [Fact]
    public void InfoBar_lists_the_actions_the_server_enables_and_reports_the_one_tapped()
    {
        using var context = NewContext();
        var pressed = new List<ActionDto.PDARestActionsEnum>();
        var bar = context.Render<InfoBar>(p => p
            .Add(c => c.IsMoreActionsVisible, true)
            .Add(c => c.OnActionPressed, action => pressed.Add(action)));

        // With no visibility dictionary given, all nine actions are listed, in this order.
        var labels = bar.FindAll(".dropdown-item").Select(item => item.TextContent.Trim()).ToList();
        Assert.Equal(new[] { "Add Discount", "Transfer", "Merge", "Remarks", "New Order", "Print Unofficial", "Change pricelist", "Fire", "Tip" }, labels);

        // Once a dictionary is given, only Transfer, set to 1, stays. Tip at 0 is hidden, and so
        // is every action missing from the dictionary.
        bar.Render(p => p.Add(c => c.ActionVisibilityDict, new Dictionary<ActionDto.PDARestActionsEnum, short>
        {
            [ActionDto.PDARestActionsEnum.Transfer] = 1,
            [ActionDto.PDARestActionsEnum.Tip] = 0,
        }));
        Assert.Equal("Transfer", bar.Find(".dropdown-item").TextContent.Trim());
        Assert.Single(bar.FindAll(".dropdown-item"));

        bar.Find(".dropdown-item").Click();
        Assert.Equal(new[] { ActionDto.PDARestActionsEnum.Transfer }, pressed);

        // The search box takes the focus when the search opens, not on every render.
        int Focused() => context.JSInterop.Invocations.Count(i => i.Identifier.Contains("focus"));
        // Showing the search button alone must not focus anything. The click opens the search, and
        // the next render focuses the box exactly once.
        bar.Render(p => p.Add(c => c.IsSearchButtonVisible, true));
        Assert.Equal(0, Focused());
        bar.Find(".button-search").Click();
        bar.Render(p => p.Add(c => c.Title, "Tables"));
        Assert.Equal(1, Focused());
    }

    [Fact]
    public void Item_stays_highlighted_while_some_of_it_is_still_ordered()
    {
        using var context = NewContext();
        // The order holds one it-beer line with AQty 2, and the minus callback decrements that
        // same line.
        var order = new PDAOrderEntryViewModel { OrderLines = [new() { ItemID = "it-beer", AQty = 2, Color = 0 }] };
        var card = context.Render<Item>(p => p
            .Add(c => c.ItemViewModel, new() { Id = "it-beer", Name = "Beer", Price = "3.50" })
            .Add(c => c.CurrentPDAOrderEntry, order)
            .Add(c => c.OnQuantityMinus, _ => order.OrderLines[0].AQty--));

        // After the first click AQty is 1 and the card stays highlighted. After the second it is 0
        // and the card gets no-item-selected, so the card reads the order again on each render.
        card.Find(".product-item--minus").Click();
        Assert.DoesNotContain("no-item-selected", card.Find(".card").ClassName);
        card.Find(".product-item--minus").Click();
        Assert.Contains("no-item-selected", card.Find(".card").ClassName);
    }

    [Fact]
    public void OrderItem_marks_unsent_lines_plain_sent_lines_blue_and_other_codes_red()
    {
        using var context = NewContext();
        // Each call renders a fresh OrderItem for a line of the given colour code and returns its
        // label span's class, or an empty string when there is none.
        string ColourClass(short? color)
        {
            var line = new PDAOrderLineEntryViewModel { ItemDescription = "Soup", Color = color };
            var item = context.Render<OrderItem>(p => p.Add(c => c.LineItem, line).Add(c => c.ShowSeatButton, false));
            return item.Find(".order-item__click span").ClassName ?? "";
        }

        Assert.DoesNotContain("bg-", ColourClass((short)ItemColor.Black));
        Assert.Contains("bg-blue", ColourClass((short)ItemColor.Blue));
        // 7 is neither the Black nor the Blue code, and it is expected in red.
        Assert.Contains("bg-red", ColourClass(7));
    }

    [Fact]
    public async Task EftModal_moves_to_the_payment_step_only_once_a_terminal_is_picked_and_keeps_the_tip()
    {
        using var context = NewContext();
        var picked = new List<string>();
        var confirmed = 0;
        var modal = context.Render<EFTPosModal>(p => p
            .Add(c => c.EftDevicesList, new List<EftPosDeviceViewModel> { new() { TerminalID = "T1", Description = "Bar" }, new() { TerminalID = "T2", Description = "Terrace" } })
            .Add(c => c.OnEftDeviceClick, id => picked.Add(id))
            .Add(c => c.EftDialogConfirmationClick, () => confirmed++));
        // ShowModal and NextStep run through InvokeAsync so that they execute on the renderer's
        // dispatcher.
        await modal.InvokeAsync(modal.Instance.ShowModal);
        string ActivePanel() => modal.Find(".step-panel.active").TextContent;

        // The second step lists the terminals, and Next stays disabled until one is picked.
        await modal.InvokeAsync(modal.Instance.NextStep);
        Assert.Contains("Terrace", ActivePanel());
        Assert.True(modal.FindAll("button").Single(b => b.TextContent == "Next").HasAttribute("disabled"));

        // Tapping Terrace reports its TerminalID T2, not its description, and the typed tip "2.5"
        // is read as 2.50.
        modal.FindAll("button").Single(b => b.TextContent == "Terrace").Click();
        modal.Find("input.tips-input").Change("2.5");
        Assert.Equal(new[] { "T2" }, picked);
        Assert.Equal(2.50m, modal.Instance.GetTipAmount());

        // With a terminal picked, NextStep reaches the completion panel, and Ok raises the
        // confirmation exactly once.
        await modal.InvokeAsync(modal.Instance.NextStep);
        Assert.Contains("Payment Completed", ActivePanel());
        modal.FindAll("button").Single(b => b.TextContent == "Ok").Click();
        Assert.Equal(1, confirmed);

        // After ClearEftData and a re-render, the modal is back on the terminal list with Next
        // disabled, so the earlier pick was cleared.
        await modal.InvokeAsync(() => { modal.Instance.ClearEftData(); modal.Render(); });
        Assert.Contains("Terrace", ActivePanel());
        Assert.True(modal.FindAll("button").Single(b => b.TextContent == "Next").HasAttribute("disabled"));
    }
}
