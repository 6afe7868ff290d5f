/*
 * Builds the table order screen out of Blazorise components. From top to bottom it renders a
 * header bar, a strip of buttons for customer, covers, hotel room billing and information, the
 * list of order lines, and a bottom panel with add-items, payment, totals and send controls. Below
 * that come a grid of per-line action buttons, six modal dialogs and an information side panel.
 * Every value is read from fields of the partial class at render time. Click handlers are methods
 * of the same class, and the dialogs and side panel are reached through references captured during
 * rendering.
 */
using Blazorise;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using GalteNo.Services;
using GalteNo.Shared.Dtos.Server;
using static GalteNo.Shared.Dtos.Server.ActionDto;
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using Polly;

namespace GalteNo.Components.Pages;

public partial class TableOrder : ComponentBase
{
    /// <summary>
    /// Emits the whole page as one flat sequence of open/close calls. Each integer argument is a
    /// sequence number that Blazor's diffing uses to match frames between renders, so the numbers
    /// must stay tied to their position. Reusing or shuffling them makes the renderer treat
    /// unchanged parts as replaced. The order is: header bar, order-entry strip, table-order body,
    /// then the modals and side panel. The modals and side panel sit after the body in the tree, so
    /// they do not shift the body's sequence numbers when they change.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The header bar is the page's own InfoBar component. It gets a formatted title, the
        // dictionary that decides which extra actions it shows, and callbacks for those actions
        // and for the back button.
        __builder.OpenComponent<InfoBar>(0);
        // Fills the sTableOrderTitle resource's placeholders with _tableNo and then the order
        // number, in that order. OrderNo is read without a null check, unlike the ?. used for
        // CustomerStr further down. So _pDAOrderEntryViewModel must already be set before the
        // first render, or this line throws.
        __builder.AddComponentParameter(1, "Title", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(string.Format(global::GalteNo.StringResources.sTableOrderTitle, _tableNo, _pDAOrderEntryViewModel.OrderNo)));
        __builder.AddComponentParameter(2, "IsMoreActionsVisible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        // Hands over _actionVisibilityDict as the same instance, keyed by action enum with a short
        // value per action. How InfoBar reads the short values is decided inside InfoBar, so a
        // change to the dictionary's contents only shows after this page re-renders.
        __builder.AddComponentParameter(3, "ActionVisibilityDict", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.Dictionary<GalteNo.Shared.Dtos.Server.ActionDto.PDARestActionsEnum, short>>(_actionVisibilityDict));
        // The chosen action comes back as a PDARestActionsEnum value to OnActionPressed. The
        // callback is created with this page as receiver, so when the returned task completes,
        // Blazor re-renders TableOrder and any state the handler changed is drawn.
        __builder.AddComponentParameter(4, "OnActionPressed", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<GalteNo.Shared.Dtos.Server.ActionDto.PDARestActionsEnum>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<GalteNo.Shared.Dtos.Server.ActionDto.PDARestActionsEnum>((object)this, new System.Func<GalteNo.Shared.Dtos.Server.ActionDto.PDARestActionsEnum, System.Threading.Tasks.Task>(OnActionPressed))));
        __builder.AddComponentParameter(5, "IsBackButtonVisible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        // The back button uses a parameterless EventCallback bound to BackButtonPressed.
        // IsBackButtonVisible is fixed to true, so this screen never hides it.
        __builder.AddComponentParameter(6, "OnBackButtonPressed", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, new System.Func<System.Threading.Tasks.Task>(BackButtonPressed))));
        __builder.CloseComponent();
        __builder.AddMarkupContent(7, "\n");
        // The order-entry strip is a flex row with space-between justification and a top margin of
        // 4. The customer block grows to fill the width, and the covers, room billing and
        // information buttons are pushed to the end.
        __builder.OpenComponent<Blazorise.Div>(8);
        __builder.AddComponentParameter(9, "Class", (object)"order-entry");
        __builder.AddComponentParameter(10, "Flex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentFlex>((Blazorise.IFluentFlex)Blazorise.Flex.JustifyContent.Between));
        __builder.AddComponentParameter(11, "Margin", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)((Blazorise.IFluentSpacingFromSide)Blazorise.Margin.Is4).FromTop));
        __builder.AddAttribute(12, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            // Flex grow 1 lets the customer button take all horizontal space the three small
            // buttons leave free. The inline height of 100% on each wrapper keeps the buttons the
            // same height as the strip.
            __builder2.OpenComponent<Blazorise.Div>(13);
            __builder2.AddComponentParameter(14, "Style", (object)"height:100%;");
            __builder2.AddComponentParameter(15, "Padding", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)((Blazorise.IFluentSpacingFromSide)Blazorise.Padding.Is2).FromTop));
            __builder2.AddComponentParameter(16, "Flex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentFlex>((Blazorise.IFluentFlex)Blazorise.Flex.Grow.Is1));
            __builder2.AddAttribute(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.Field>(18);
                __builder3.AddComponentParameter(19, "Style", (object)"height:100%;");
                __builder3.AddComponentParameter(20, "Horizontal", (object)true);
                __builder3.AddComponentParameter(21, "Margin", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)Blazorise.Margin.Is0));
                __builder3.AddAttribute(22, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Button>(23);
                    __builder4.AddComponentParameter(24, "Style", (object)"height:100%;");
                    // Pressing the customer area calls ChangeCustomerOrder. The click argument is
                    // dropped because the handler takes no parameters, so the handler must read
                    // whatever it needs from the component's fields.
                    __builder4.AddComponentParameter(25, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(ChangeCustomerOrder))));
                    __builder4.AddComponentParameter(26, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Primary));
                    __builder4.AddComponentParameter(27, "Class", (object)" align-col");
                    __builder4.AddAttribute(28, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenElement(29, "span");
                        __builder5.AddAttribute(30, "class", "custom-text");
                        // The ?. means a missing view model renders an empty label instead of
                        // throwing here. The title line above still dereferences the same field
                        // without a check.
                        __builder5.AddContent(31, _pDAOrderEntryViewModel?.CustomerStr);
                        __builder5.AddMarkupContent(32, "\n                    ");
                        __builder5.OpenComponent<Blazorise.Span>(33);
                        __builder5.AddComponentParameter(34, "Color", (object)"Color.Primary");
                        __builder5.AddAttribute(35, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddMarkupContent(36, "<i class=\"fa-solid fa-arrow-right animate\"></i>");
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.CloseElement();
                        // The room code line is added only when the login settings mark a hotel. A
                        // null _loginSettingsModel falls back to false through ?? and hides it.
                        // Inside, a null RoomCode renders "Room: " with nothing after it.
                        if (_loginSettingsModel?.IsHotel ?? false)
                        {
                            __builder5.OpenElement(37, "span");
                            __builder5.AddAttribute(38, "class", "room-code");
                            __builder5.AddContent(39, global::GalteNo.StringResources.sRoom);
                            __builder5.AddContent(40, ": ");
                            __builder5.AddContent(41, _pDAOrderEntryViewModel?.RoomCode);
                            __builder5.CloseElement();
                        }
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(42, "\n\n    ");
            __builder2.OpenComponent<Blazorise.Div>(43);
            __builder2.AddComponentParameter(44, "Style", (object)"height: 100%;");
            // The padding chain reads as start 1, top 2, end 0, bottom 0. The same spacing is
            // repeated on the room billing and information wrappers so the three small buttons
            // line up.
            __builder2.AddComponentParameter(45, "Padding", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)((Blazorise.IFluentSpacingFromSide)((Blazorise.IFluentSpacingWithSize)((Blazorise.IFluentSpacingFromSide)((Blazorise.IFluentSpacingWithSize)((Blazorise.IFluentSpacingFromSide)((Blazorise.IFluentSpacingWithSize)((Blazorise.IFluentSpacingFromSide)Blazorise.Padding.Is1).FromStart).Is2).FromTop).Is0).FromEnd).Is0).FromBottom));
            __builder2.AddComponentParameter(46, "Flex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentFlex>((Blazorise.IFluentFlex)Blazorise.Flex.AlignItems.Center));
            __builder2.AddAttribute(47, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.Field>(48);
                __builder3.AddComponentParameter(49, "Style", (object)"height: 100%;");
                __builder3.AddComponentParameter(50, "Margin", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)Blazorise.Margin.Is0));
                __builder3.AddAttribute(51, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Button>(52);
                    __builder4.AddComponentParameter(53, "Style", (object)"height: 100%;");
                    __builder4.AddComponentParameter(54, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Success));
                    __builder4.AddComponentParameter(55, "Class", (object)"bg-opacity min-width");
                    // The covers handler is supplied under the lowercase name onclick, while the
                    // neighbouring buttons use Blazorise's Clicked parameter. Switching between
                    // the two changes which path delivers the click. The callback still has this
                    // page as receiver, so the page re-renders once CoversClicked completes.
                    __builder4.AddComponentParameter(56, "onclick", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(CoversClicked)));
                    __builder4.AddAttribute(57, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Icon>(58);
                        __builder5.AddComponentParameter(59, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((object)Blazorise.IconName.Users));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(60, "\n                ");
                        __builder5.OpenComponent<Blazorise.Span>(61);
                        __builder5.AddAttribute(62, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            // _covers is shown as the button label. The same field is also the
                            // upper bound of the seat picker loop further down, so a change made
                            // by CoversClicked is reflected both here and in the seat dialog after
                            // the re-render.
                            __builder6.AddContent(63, _covers);
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            // The room billing button exists only in hotel mode, using the same IsHotel test as
            // the room code line. Outside hotel mode the strip holds two small buttons instead of
            // three, and the customer block widens because it has flex grow.
            if (_loginSettingsModel?.IsHotel ?? false)
            {
                __builder2.OpenComponent<Blazorise.Div>(64);
                __builder2.AddComponentParameter(65, "Style", (object)"height: 100%;");
                __builder2.AddComponentParameter(66, "Padding", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)((Blazorise.IFluentSpacingFromSide)((Blazorise.IFluentSpacingWithSize)((Blazorise.IFluentSpacingFromSide)((Blazorise.IFluentSpacingWithSize)((Blazorise.IFluentSpacingFromSide)((Blazorise.IFluentSpacingWithSize)((Blazorise.IFluentSpacingFromSide)Blazorise.Padding.Is1).FromStart).Is2).FromTop).Is0).FromEnd).Is0).FromBottom));
                __builder2.AddComponentParameter(67, "Flex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentFlex>((Blazorise.IFluentFlex)Blazorise.Flex.AlignItems.Center));
                __builder2.AddAttribute(68, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<Blazorise.Field>(69);
                    __builder3.AddComponentParameter(70, "Style", (object)"height: 100%;");
                    __builder3.AddComponentParameter(71, "Margin", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)Blazorise.Margin.Is0));
                    __builder3.AddAttribute(72, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<Blazorise.Button>(73);
                        __builder4.AddComponentParameter(74, "Style", (object)"height: 100%;");
                        __builder4.AddComponentParameter(75, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Success));
                        __builder4.AddComponentParameter(76, "Class", (object)"bg-opacity min-width");
                        // A click calls RoomBillingClicked through a callback whose receiver is
                        // this page, so the page redraws after the handler's task finishes.
                        __builder4.AddComponentParameter(77, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(RoomBillingClicked))));
                        __builder4.AddAttribute(78, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<Blazorise.Icon>(79);
                            __builder5.AddComponentParameter(80, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((object)Blazorise.IconName.Bed));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            __builder2.OpenComponent<Blazorise.Div>(81);
            __builder2.AddComponentParameter(82, "Style", (object)"height: 100%;");
            __builder2.AddComponentParameter(83, "Padding", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)((Blazorise.IFluentSpacingFromSide)((Blazorise.IFluentSpacingWithSize)((Blazorise.IFluentSpacingFromSide)((Blazorise.IFluentSpacingWithSize)((Blazorise.IFluentSpacingFromSide)((Blazorise.IFluentSpacingWithSize)((Blazorise.IFluentSpacingFromSide)Blazorise.Padding.Is1).FromStart).Is2).FromTop).Is0).FromEnd).Is0).FromBottom));
            __builder2.AddComponentParameter(84, "Flex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentFlex>((Blazorise.IFluentFlex)Blazorise.Flex.AlignItems.Center));
            __builder2.AddAttribute(85, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.Field>(86);
                __builder3.AddComponentParameter(87, "Style", (object)"height: 100%;");
                __builder3.AddComponentParameter(88, "Margin", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)Blazorise.Margin.Is0));
                __builder3.AddAttribute(89, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Button>(90);
                    __builder4.AddComponentParameter(91, "Style", (object)"height: 100%;");
                    __builder4.AddComponentParameter(92, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Success));
                    __builder4.AddComponentParameter(93, "Class", (object)"bg-opacity min-width");
                    // This button opens the information side panel through ShowOffcanvas. The
                    // panel is declared at the end of the page and reached through _offcanvasRef,
                    // so the handler depends on that reference having been captured by an earlier
                    // render.
                    __builder4.AddComponentParameter(94, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(ShowOffcanvas))));
                    __builder4.AddAttribute(95, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        // The icon is static inline markup with no bindings. The renderer emits it
                        // once and does not diff its inside on later renders.
                        __builder5.AddMarkupContent(96, "<svg width=\"24\" height=\"24\" viewBox=\"0 0 24 24\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><path d=\"M13.442 15L14 4H10L10.5562 15H13.442Z\" fill=\"#006D77\"></path>\n                    <path d=\"M12.0125 16C10.8283 16 10 16.8144 10 17.9992C10 19.1413 10.8042 20 11.9674 20H12.0125C13.2192 20 14 19.1413 14 17.9992C13.9791 16.8144 13.1958 16 12.0125 16Z\" fill=\"#006D77\"></path></svg>");
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(97, "\n");
        // This is the main body: the scrolling list of order lines, the bottom totals and send
        // panel, and the per-line action grid. The last two take their CSS class from fields, so
        // other methods can switch their look or visibility by changing strings.
        __builder.OpenComponent<Blazorise.Div>(98);
        __builder.AddComponentParameter(99, "Class", (object)"table-order");
        __builder.AddAttribute(100, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Blazorise.Div>(101);
            __builder2.AddComponentParameter(102, "Class", (object)"order-itemlist__container");
            __builder2.AddAttribute(103, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // One OrderItem is rendered per entry in OrderLines, in list order. A null list
                // throws here. An empty list renders an empty container, and the totals below
                // still show whatever CalculateOrderTotal returns for no lines.
                foreach (PDAOrderLineEntryViewModel line in _pDAOrderEntryViewModel.OrderLines)
                {
                    __builder3.OpenComponent<OrderItem>(104);
                    // The lambda captures the loop variable line. C# gives each foreach iteration
                    // a fresh variable, so every OrderItem's click reports its own line, not the
                    // last one in the list.
                    __builder3.AddComponentParameter(105, "OrderItemClicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, () => OnOrderItemClick(line))));
                    __builder3.AddComponentParameter(106, "LineItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PDAOrderLineEntryViewModel>(line));
                    // Every row gets the same _coursesList and _measurementUnitsDtoList instances.
                    // The parameter is spelled Cources to match OrderItem's declared parameter
                    // name, and renaming either side alone breaks the binding.
                    __builder3.AddComponentParameter(107, "Cources", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<CourseViewModel>>(_coursesList));
                    __builder3.AddComponentParameter(108, "MeasurementUnitsDtoList", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<MeasurementUnitDto>>(_measurementUnitsDtoList));
                    // Seat clicks come back with the line as argument to OrderItemSeatClicked.
                    // This is a separate path from OrderItemClicked above, which uses a captured
                    // line and no argument.
                    __builder3.AddComponentParameter(109, "OnSeatClicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<PDAOrderLineEntryViewModel>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<PDAOrderLineEntryViewModel>((object)this, new System.Func<PDAOrderLineEntryViewModel, System.Threading.Tasks.Task>(OrderItemSeatClicked))));
                    // Keying on line.ID lets Blazor keep each OrderItem instance, with its
                    // internal state, attached to its line when lines are inserted, removed or
                    // reordered. Two lines with the same ID in one render make Blazor throw for
                    // duplicate sibling keys, so IDs must be unique within OrderLines.
                    __builder3.SetKey(line.ID);
                    __builder3.CloseComponent();
                }
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(110, "\n    ");
            __builder2.OpenComponent<Blazorise.Div>(111);
            // The bottom panel's CSS class comes from _orderBottomActions rather than a literal.
            // Changing that string is the lever other code has for restyling or hiding the whole
            // payment and send area without adding conditions to this markup.
            __builder2.AddComponentParameter(112, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_orderBottomActions));
            __builder2.AddAttribute(113, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.Div>(114);
                __builder3.AddComponentParameter(115, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
                __builder3.AddComponentParameter(116, "Class", (object)"table-order__container");
                __builder3.AddAttribute(117, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Row>(118);
                    __builder4.AddComponentParameter(119, "Class", (object)"item-count_total");
                    __builder4.AddAttribute(120, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Column>(121);
                        __builder5.AddComponentParameter(122, "ColumnSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentColumn>((Blazorise.IFluentColumn)Blazorise.ColumnSize.Is12));
                        __builder5.AddAttribute(123, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Button>(124);
                            __builder6.AddComponentParameter(125, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Info));
                            __builder6.AddComponentParameter(126, "Outline", (object)true);
                            __builder6.AddComponentParameter(127, "Class", (object)"table-order__items-button add-items__button");
                            // Add items can be disabled through _itemsBtnDisabled. When enabled,
                            // it calls ItemsClicked with no arguments.
                            __builder6.AddComponentParameter(128, "Disabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(_itemsBtnDisabled));
                            __builder6.AddComponentParameter(129, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(ItemsClicked))));
                            __builder6.AddAttribute(130, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                            {
                                __builder7.AddContent(131, global::GalteNo.StringResources.sAddItems);
                                __builder7.AddMarkupContent(132, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Span>(133);
                                __builder7.AddAttribute(134, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.OpenComponent<Blazorise.Icon>(135);
                                    __builder8.AddComponentParameter(136, "Color", (object)"Color.Info");
                                    __builder8.AddComponentParameter(137, "Class", (object)"fa-solid fa-plus");
                                    __builder8.CloseComponent();
                                }
                                ));
                                __builder7.CloseComponent();
                            }
                            ));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(138, "\n\n\n\n\n\n                ");
                        // The payment dropdown opens upward because it sits at the bottom of the
                        // screen. Its menu holds two entries, plain pay and split payment.
                        __builder5.OpenComponent<Blazorise.Dropdown>(139);
                        __builder5.AddComponentParameter(140, "Class", (object)"table-order__pay-dropdown");
                        __builder5.AddComponentParameter(141, "Direction", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Direction>(Blazorise.Direction.Up));
                        // VisibleChanged reports the new open state as a bool. It is wired to a
                        // parameterless Action, so OnToggleVisibleChanged never learns whether the
                        // menu opened or closed and must work that out itself if it needs to. The
                        // send dropdown further down shares the same handler.
                        __builder5.AddComponentParameter(142, "VisibleChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)this, new System.Action(OnToggleVisibleChanged))));
                        __builder5.AddAttribute(143, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.DropdownToggle>(144);
                            __builder6.AddComponentParameter(145, "Class", (object)"table-order__payment-btn");
                            __builder6.AddComponentParameter(146, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Success));
                            __builder6.AddAttribute(147, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                            {
                                __builder7.OpenComponent<Blazorise.Span>(148);
                                __builder7.AddAttribute(149, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(150, global::GalteNo.StringResources.sPayment);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(151, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Span>(152);
                                __builder7.AddAttribute(153, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddMarkupContent(154, "<svg width=\"16\" height=\"13\" viewBox=\"0 0 20 16\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><path d=\"M17.3636 1H2.63636C1.73262 1 1 1.73262 1 2.63636V12.4545C1 13.3583 1.73262 14.0909 2.63636 14.0909H17.3636C18.2674 14.0909 19 13.3583 19 12.4545V2.63636C19 1.73262 18.2674 1 17.3636 1Z\" stroke=\"white\" stroke-width=\"2\" stroke-linecap=\"round\" stroke-linejoin=\"round\"></path>\n                                <path d=\"M1 5.9082H19\" stroke=\"white\" stroke-width=\"2\" stroke-linecap=\"round\" stroke-linejoin=\"round\"></path></svg>");
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(155, "\n                        ");
                                // The close-button div sits inside the toggle next to the label
                                // and card icon. It is styled by table-order__close-button and
                                // carries no handler of its own, so a tap on it goes to the
                                // toggle.
                                __builder7.OpenComponent<Blazorise.Div>(156);
                                __builder7.AddComponentParameter(157, "Class", (object)"table-order__close-button");
                                __builder7.AddAttribute(158, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddMarkupContent(159, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"16\" height=\"16\" fill=\"currentColor\" class=\"bi bi-x-lg\" viewBox=\"0 0 16 16\"><path d=\"M2.146 2.854a.5.5 0 1 1 .708-.708L8 7.293l5.146-5.147a.5.5 0 0 1 .708.708L8.707 8l5.147 5.146a.5.5 0 0 1-.708.708L8 8.707l-5.146 5.147a.5.5 0 0 1-.708-.708L7.293 8z\"></path></svg>");
                                }
                                ));
                                __builder7.CloseComponent();
                            }
                            ));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(160, "\n                    ");
                            __builder6.OpenComponent<Blazorise.DropdownMenu>(161);
                            __builder6.AddComponentParameter(162, "Class", (object)"split-payment__container");
                            __builder6.AddAttribute(163, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                            {
                                __builder7.OpenComponent<Blazorise.DropdownItem>(164);
                                // The menu item's Clicked is typed EventCallback<object>.
                                // PaymentClicked takes no parameters, so the item's value is
                                // dropped.
                                __builder7.AddComponentParameter(165, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>((object)this, new System.Func<System.Threading.Tasks.Task>(PaymentClicked))));
                                __builder7.AddComponentParameter(166, "Class", (object)"table-order__pay-button");
                                __builder7.AddAttribute(167, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(168, global::GalteNo.StringResources.sPay);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(169, "\n                        ");
                                __builder7.OpenComponent<Blazorise.DropdownItem>(170);
                                // Split payment goes to its own handler, SplitPaymentClicked, also
                                // with no arguments. Both menu items share the
                                // split-payment__container menu styling.
                                __builder7.AddComponentParameter(171, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>((object)this, new System.Func<System.Threading.Tasks.Task>(SplitPaymentClicked))));
                                __builder7.AddComponentParameter(172, "Class", (object)"table-order__split-payment");
                                __builder7.AddAttribute(173, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(174, global::GalteNo.StringResources.sSplitPayment);
                                }
                                ));
                                __builder7.CloseComponent();
                            }
                            ));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(175, "\n\n            ");
                    __builder4.OpenComponent<Blazorise.Row>(176);
                    __builder4.AddComponentParameter(177, "Class", (object)"order-pay");
                    __builder4.AddAttribute(178, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Column>(179);
                        __builder5.AddComponentParameter(180, "ColumnSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentColumn>((Blazorise.IFluentColumn)Blazorise.ColumnSize.Is12));
                        __builder5.AddComponentParameter(181, "Class", (object)"table-order__total-container");
                        __builder5.AddAttribute(182, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Text>(183);
                            __builder6.AddComponentParameter(184, "Class", (object)"table-order__total-text");
                            __builder6.AddComponentParameter(185, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Primary));
                            __builder6.AddComponentParameter(186, "Style", (object)"font-weight: bold;");
                            __builder6.AddAttribute(187, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                            {
                                // The running total is formatted before it goes into sTotalSum.
                                // "0.00" always gives two decimals, so 12.5 shows as "12.50" and 3
                                // as "3.00". The decimal separator follows the current culture.
                                // CalculateOrderTotal is called again on every render of this
                                // fragment.
                                __builder7.AddContent(188, string.Format(global::GalteNo.StringResources.sTotalSum, _pDAOrderEntryViewModel.CalculateOrderTotal().ToString("0.00")));
                                __builder7.AddContent(189, "  ");
                                __builder7.OpenComponent<Blazorise.Icon>(190);
                                __builder7.AddComponentParameter(191, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((object)Blazorise.IconName.Euro));
                                __builder7.CloseComponent();
                            }
                            ));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(192, "\n                    ");
                            __builder6.OpenComponent<Blazorise.Text>(193);
                            __builder6.AddComponentParameter(194, "Class", (object)"table-order__total-text");
                            __builder6.AddComponentParameter(195, "Style", (object)"color:black;");
                            __builder6.AddComponentParameter(196, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Danger));
                            __builder6.AddComponentParameter(197, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.ExtraSmall));
                            __builder6.AddAttribute(198, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                            {
                                __builder7.OpenComponent<Blazorise.Strong>(199);
                                __builder7.AddAttribute(200, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    // TotalDiscount is nullable here. When it has no value,
                                    // ?.ToString yields null and string.Format substitutes an
                                    // empty string, so the discount text shows the resource with
                                    // an empty slot rather than "0.00".
                                    __builder8.AddContent(201, string.Format(global::GalteNo.StringResources.sDiscountValue, _pDAOrderEntryViewModel.TotalDiscount?.ToString("0.00")));
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddContent(202, "  ");
                                __builder7.OpenComponent<Blazorise.Icon>(203);
                                __builder7.AddComponentParameter(204, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((object)Blazorise.IconName.Euro));
                                __builder7.CloseComponent();
                            }
                            ));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(205, "\n\n\n                ");
                        __builder5.OpenComponent<Blazorise.Column>(206);
                        __builder5.AddComponentParameter(207, "ColumnSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentColumn>((Blazorise.IFluentColumn)Blazorise.ColumnSize.Is12));
                        __builder5.AddAttribute(208, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            // When _hasOnlyOneSendOption is true, the enabled send targets are
                            // shown as plain buttons side by side. Otherwise they are grouped in
                            // an upward dropdown. Both branches test the same three
                            // _sectionSetupDto flags, so a new target has to be added in both
                            // places.
                            if (_hasOnlyOneSendOption)
                            {
                                // Kitchen appears only when SendKitchen is true. A null
                                // _sectionSetupDto becomes false through ??, so before the setup
                                // is loaded no send button is rendered in this branch.
                                if (_sectionSetupDto?.SendKitchen ?? false)
                                {
                                    __builder6.OpenComponent<Blazorise.Button>(209);
                                    __builder6.AddComponentParameter(210, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(SendToKitchen))));
                                    __builder6.AddComponentParameter(211, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Primary));
                                    __builder6.AddAttribute(212, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                    {
                                        __builder7.AddContent(213, global::GalteNo.StringResources.sKitchen);
                                    }
                                    ));
                                    __builder6.CloseComponent();
                                }
                                // The order button carries the paper-plane icon, unlike the
                                // kitchen and receipt buttons, and calls SendOrder.
                                if (_sectionSetupDto?.SendOrder ?? false)
                                {
                                    __builder6.OpenComponent<Blazorise.Button>(214);
                                    __builder6.AddComponentParameter(215, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(SendOrder))));
                                    __builder6.AddComponentParameter(216, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Info));
                                    __builder6.AddAttribute(217, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                    {
                                        __builder7.AddContent(218, global::GalteNo.StringResources.sOrder);
                                        __builder7.AddMarkupContent(219, "\n\n                                ");
                                        __builder7.OpenComponent<Blazorise.Span>(220);
                                        __builder7.AddComponentParameter(221, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Dark));
                                        __builder7.AddAttribute(222, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                        {
                                            __builder8.AddMarkupContent(223, "<i class=\"fa-regular fa-paper-plane rotate\"></i>");
                                        }
                                        ));
                                        __builder7.CloseComponent();
                                    }
                                    ));
                                    __builder6.CloseComponent();
                                }
                                // Receipt needs three conditions: SendReceipt true,
                                // IsReceiptSeriesEIP equal to false and
                                // IsReceiptSeriesFiscalSignature equal to false. For example,
                                // SendReceipt true with IsReceiptSeriesEIP true hides the receipt
                                // button even though receipts are enabled.
                                if (_sectionSetupDto?.SendReceipt ?? false)
                                {
                                    // Comparing with == false rather than negating means a null
                                    // _sectionSetupDto gives null, and null == false is false. So
                                    // the receipt option stays hidden until the setup object
                                    // exists and the flag is explicitly false.
                                    if (_sectionSetupDto?.IsReceiptSeriesEIP == false)
                                    {
                                        if (_sectionSetupDto?.IsReceiptSeriesFiscalSignature == false)
                                        {
                                            __builder6.OpenComponent<Blazorise.Button>(224);
                                            __builder6.AddComponentParameter(225, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(SendReceipt))));
                                            __builder6.AddComponentParameter(226, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Primary));
                                            __builder6.AddAttribute(227, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                            {
                                                __builder7.AddContent(228, global::GalteNo.StringResources.sReceipt);
                                            }
                                            ));
                                            __builder6.CloseComponent();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The multi-option form shows an upward "send" dropdown whose
                                // items mirror the single-option buttons. Each item is guarded by
                                // the same flags and calls the same handlers, so both layouts send
                                // through identical code.
                                __builder6.OpenComponent<Blazorise.Dropdown>(229);
                                __builder6.AddComponentParameter(230, "Class", (object)"table-order__send-button");
                                __builder6.AddComponentParameter(231, "Direction", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Direction>(Blazorise.Direction.Up));
                                __builder6.AddComponentParameter(232, "VisibleChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)this, new System.Action(OnToggleVisibleChanged))));
                                __builder6.AddAttribute(233, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                {
                                    __builder7.OpenComponent<Blazorise.DropdownToggle>(234);
                                    __builder7.AddComponentParameter(235, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Info));
                                    __builder7.AddAttribute(236, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                    {
                                        __builder8.OpenComponent<Blazorise.Span>(237);
                                        __builder8.AddAttribute(238, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                        {
                                            __builder9.AddContent(239, global::GalteNo.StringResources.sSend);
                                        }
                                        ));
                                        __builder8.CloseComponent();
                                        __builder8.AddMarkupContent(240, "\n                                ");
                                        __builder8.OpenComponent<Blazorise.Span>(241);
                                        __builder8.AddComponentParameter(242, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Dark));
                                        __builder8.AddAttribute(243, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                        {
                                            __builder9.AddMarkupContent(244, "<i class=\"fa-regular fa-paper-plane rotate\"></i>");
                                        }
                                        ));
                                        __builder8.CloseComponent();
                                        __builder8.AddMarkupContent(245, "\n                                ");
                                        __builder8.OpenComponent<Blazorise.Div>(246);
                                        __builder8.AddComponentParameter(247, "Class", (object)"table-order__close-button");
                                        __builder8.AddAttribute(248, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                        {
                                            __builder9.AddMarkupContent(249, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"16\" height=\"16\" fill=\"currentColor\" class=\"bi bi-x-lg\" viewBox=\"0 0 16 16\"><path d=\"M2.146 2.854a.5.5 0 1 1 .708-.708L8 7.293l5.146-5.147a.5.5 0 0 1 .708.708L8.707 8l5.147 5.146a.5.5 0 0 1-.708.708L8 8.707l-5.146 5.147a.5.5 0 0 1-.708-.708L7.293 8z\"></path></svg>");
                                        }
                                        ));
                                        __builder8.CloseComponent();
                                    }
                                    ));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(250, "\n                            ");
                                    __builder7.OpenComponent<Blazorise.DropdownMenu>(251);
                                    __builder7.AddAttribute(252, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                    {
                                        // When every flag is false or _sectionSetupDto is null,
                                        // the dropdown still renders with an empty menu. The
                                        // toggle itself is not conditional.
                                        if (_sectionSetupDto?.SendKitchen ?? false)
                                        {
                                            __builder8.OpenComponent<Blazorise.DropdownItem>(253);
                                            __builder8.AddComponentParameter(254, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>((object)this, new System.Func<System.Threading.Tasks.Task>(SendToKitchen))));
                                            __builder8.AddComponentParameter(255, "Class", (object)"table-order__kitchen");
                                            __builder8.AddAttribute(256, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                            {
                                                __builder9.AddContent(257, global::GalteNo.StringResources.sKitchen);
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                        }
                                        if (_sectionSetupDto?.SendOrder ?? false)
                                        {
                                            __builder8.OpenComponent<Blazorise.DropdownItem>(258);
                                            __builder8.AddComponentParameter(259, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>((object)this, new System.Func<System.Threading.Tasks.Task>(SendOrder))));
                                            __builder8.AddComponentParameter(260, "Class", (object)"table-order__order");
                                            __builder8.AddAttribute(261, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                            {
                                                __builder9.AddContent(262, global::GalteNo.StringResources.sOrder);
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                        }
                                        // The same three-step receipt test as the single-option
                                        // branch. Keep the two copies in step: if they diverge,
                                        // the receipt option appears in one layout and not the
                                        // other.
                                        if (_sectionSetupDto?.SendReceipt ?? false)
                                        {
                                            if (_sectionSetupDto?.IsReceiptSeriesEIP == false)
                                            {
                                                if (_sectionSetupDto?.IsReceiptSeriesFiscalSignature == false)
                                                {
                                                    __builder8.OpenComponent<Blazorise.DropdownItem>(263);
                                                    __builder8.AddComponentParameter(264, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>((object)this, new System.Func<System.Threading.Tasks.Task>(SendReceipt))));
                                                    __builder8.AddComponentParameter(265, "Class", (object)"table-order__receipt");
                                                    __builder8.AddAttribute(266, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                                    {
                                                        __builder9.AddContent(267, global::GalteNo.StringResources.sReceipt);
                                                    }
                                                    ));
                                                    __builder8.CloseComponent();
                                                }
                                            }
                                        }
                                    }
                                    ));
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                            }
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(268, "\n\n    ");
            // The per-line action panel uses _orderItemActions as its class, in the same way the
            // bottom panel uses _orderBottomActions. Other code can swap which panel is visible by
            // changing these two strings.
            __builder2.OpenComponent<Blazorise.Div>(269);
            __builder2.AddComponentParameter(270, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
            __builder2.AddComponentParameter(271, "Class", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_orderItemActions));
            __builder2.AddAttribute(272, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // Eight action buttons fill a three-column grid with gap 1, giving rows of 3, 3
                // and 2. Adding or removing a button reflows the rest left to right.
                __builder3.OpenComponent<Blazorise.Grid>(273);
                __builder3.AddComponentParameter(274, "Class", (object)"order-items__container");
                __builder3.AddComponentParameter(275, "Columns", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGridColumns>((Blazorise.IFluentGridColumns)Blazorise.GridColumns.Are3));
                __builder3.AddComponentParameter(276, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is1));
                __builder3.AddAttribute(277, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Button>(278);
                    __builder4.AddComponentParameter(279, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Success));
                    __builder4.AddComponentParameter(280, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
                    __builder4.AddComponentParameter(281, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(ItemSpecificsClicked))));
                    // ItemDisabledHelper decides from the whole view model whether item specifics
                    // are allowed. The check is re-evaluated on each render, so a line selection
                    // that changes the model enables or disables the button on the next redraw.
                    __builder4.AddComponentParameter(282, "Disabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(GalteNo.Helpers.Orders.ItemDisabledHelper.IsItemSpecificsDisabled(_pDAOrderEntryViewModel)));
                    __builder4.AddAttribute(283, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Row>(284);
                        __builder5.AddAttribute(285, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Icon>(286);
                            __builder6.AddComponentParameter(287, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((object)Blazorise.IconName.List));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(288, "\n\n            ");
                    __builder4.OpenComponent<Blazorise.Button>(289);
                    __builder4.AddComponentParameter(290, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Success));
                    __builder4.AddComponentParameter(291, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
                    __builder4.AddComponentParameter(292, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(CourcesClicked))));
                    // The course button is disabled by the same helper's course check. When
                    // enabled, CourcesClicked presumably leads to the course dialog captured as
                    // _coursesModalRef, but that wiring lives in the handler, not in this markup.
                    __builder4.AddComponentParameter(293, "Disabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(GalteNo.Helpers.Orders.ItemDisabledHelper.IsCourseDisabled(_pDAOrderEntryViewModel)));
                    __builder4.AddAttribute(294, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Row>(295);
                        __builder5.AddAttribute(296, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Icon>(297);
                            __builder6.AddComponentParameter(298, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((object)Blazorise.IconName.Utensils));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(299, "\n\n            ");
                    __builder4.OpenComponent<Blazorise.Button>(300);
                    __builder4.AddComponentParameter(301, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Success));
                    __builder4.AddComponentParameter(302, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
                    __builder4.AddComponentParameter(303, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(AlterMUClicked))));
                    // Alternative measurement unit uses IsAlterMUDisabled. The chosen unit is
                    // applied later from the dialog built near the end of the page through
                    // SetAlterMU.
                    __builder4.AddComponentParameter(304, "Disabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(GalteNo.Helpers.Orders.ItemDisabledHelper.IsAlterMUDisabled(_pDAOrderEntryViewModel)));
                    __builder4.AddAttribute(305, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Row>(306);
                        __builder5.AddAttribute(307, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Icon>(308);
                            __builder6.AddComponentParameter(309, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((object)Blazorise.IconName.Link));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(310, "\n\n            ");
                    __builder4.OpenComponent<Blazorise.Button>(311);
                    __builder4.AddComponentParameter(312, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Success));
                    __builder4.AddComponentParameter(313, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
                    __builder4.AddComponentParameter(314, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(ChangePriceClicked))));
                    // Price change is gated by IsPriceDisabled and calls ChangePriceClicked. Its
                    // icon is inline markup, like several others in this grid.
                    __builder4.AddComponentParameter(315, "Disabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(GalteNo.Helpers.Orders.ItemDisabledHelper.IsPriceDisabled(_pDAOrderEntryViewModel)));
                    __builder4.AddAttribute(316, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Row>(317);
                        __builder5.AddAttribute(318, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddMarkupContent(319, "<svg width=\"18\" height=\"24\" viewBox=\"0 0 18 24\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><path d=\"M16.6382 20.0987C16.604 19.9402 16.519 19.8211 16.3824 19.741C16.2346 19.6619 16.0866 19.6504 15.9391 19.7072L15.8541 19.741C15.8084 19.7522 15.7405 19.7696 15.6494 19.7923C15.5583 19.8149 15.4536 19.8401 15.3341 19.8689C15.2146 19.8975 15.0756 19.9254 14.9163 19.9543C14.7571 19.9828 14.5895 20.0083 14.4134 20.031C14.2372 20.0536 14.0471 20.0735 13.8423 20.0908C13.6377 20.1076 13.4332 20.116 13.2286 20.116C11.7852 20.116 10.4868 19.7271 9.33329 18.948C8.17946 18.1703 7.33015 17.1156 6.78474 15.7864H13.382C13.5071 15.7864 13.6207 15.7438 13.7231 15.6585C13.8252 15.5731 13.8876 15.4679 13.9106 15.3428L14.3197 13.4338C14.3539 13.2633 14.3197 13.1094 14.2176 12.9737C14.104 12.8371 13.9618 12.7686 13.7914 12.7686H5.96671C5.93256 11.9962 5.93256 11.3996 5.96671 10.9788H14.2858C14.5928 10.9788 14.7744 10.8316 14.8312 10.5361L15.2403 8.59231C15.2745 8.43392 15.2344 8.28586 15.1208 8.1496C15.0187 8.01306 14.8763 7.94502 14.6946 7.94502H6.7167C7.28479 6.67175 8.13716 5.67215 9.27385 4.94429C10.4103 4.21698 11.6945 3.85347 13.1264 3.85347C13.2854 3.85347 13.453 3.85877 13.6293 3.86997C13.8053 3.882 13.9702 3.89599 14.1238 3.91254C14.2771 3.92987 14.4245 3.94638 14.5668 3.96376C14.709 3.98113 14.8365 4.00098 14.9504 4.02366C15.0638 4.04634 15.1634 4.06618 15.2487 4.08296C15.3341 4.10029 15.3993 4.11428 15.4449 4.12549L15.5129 4.14282C15.6604 4.18868 15.7969 4.17418 15.922 4.10029C16.0468 4.0264 16.1266 3.91588 16.1607 3.7681L16.8939 1.05699C16.928 0.909799 16.911 0.773217 16.8426 0.648158C16.7406 0.511622 16.6266 0.426527 16.5019 0.392416C15.4561 0.131278 14.3539 0 13.1947 0C10.6487 0 8.37306 0.727858 6.36718 2.1822C4.36129 3.63709 2.97746 5.55765 2.21631 7.94438H0.545688C0.386472 7.94438 0.255788 7.99505 0.153637 8.09747C0.0512125 8.1999 0 8.33058 0 8.4898V10.433C0 10.5923 0.0512125 10.7227 0.153637 10.8254C0.255788 10.9278 0.386472 10.9784 0.545688 10.9784H1.688C1.65384 11.5244 1.64799 12.121 1.6709 12.7684H0.545688C0.397949 12.7684 0.270054 12.8229 0.162005 12.9309C0.0540017 13.0386 0 13.1665 0 13.3146V15.2404C0 15.389 0.0540017 15.5169 0.162005 15.6241C0.269734 15.7327 0.397629 15.7868 0.545688 15.7868H2.16515C2.88125 18.2986 4.23344 20.2955 6.22227 21.7784C8.2111 23.2613 10.5352 24.0031 13.1948 24.0031C13.4105 24.0031 13.6293 23.9978 13.851 23.9857C14.0726 23.9745 14.2797 23.9578 14.4734 23.9345C14.6665 23.9124 14.857 23.8867 15.0445 23.8578C15.232 23.8299 15.4024 23.8013 15.5558 23.7725C15.7094 23.7445 15.8541 23.716 15.9904 23.6872C16.1266 23.6592 16.2486 23.6278 16.357 23.5931C16.4647 23.5593 16.5556 23.5338 16.6298 23.5165C16.7034 23.4997 16.7633 23.4797 16.8086 23.4571L16.8937 23.4397C17.0187 23.3944 17.1153 23.3118 17.1836 23.1926C17.2518 23.0734 17.2686 22.9455 17.2348 22.8089L16.6382 20.0987Z\" fill=\"#006D77\"></path></svg>");
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(320, "\n\n            ");
                    __builder4.OpenComponent<Blazorise.Button>(321);
                    __builder4.AddComponentParameter(322, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Success));
                    __builder4.AddComponentParameter(323, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
                    __builder4.AddComponentParameter(324, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(ItemDiscountClicked))));
                    // The discount check is the only helper call that takes a second argument,
                    // _lineDiscountNoVisible. So line discount availability depends on that field
                    // as well as the view model.
                    __builder4.AddComponentParameter(325, "Disabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(GalteNo.Helpers.Orders.ItemDisabledHelper.IsDiscountDisabled(_pDAOrderEntryViewModel, _lineDiscountNoVisible)));
                    __builder4.AddAttribute(326, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Row>(327);
                        __builder5.AddAttribute(328, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddMarkupContent(329, "<svg width=\"24\" height=\"24\" viewBox=\"0 0 54 57\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><path d=\"M44.3984 4L51.4695 11.0711L9.06716 53.4734L1.99609 46.4023L44.3984 4Z\" fill=\"#006D77\"></path>\n                        <path d=\"M17.0394 17.0402C13.9024 20.1772 8.81632 20.1772 5.6793 17.0402C2.54229 13.9032 2.54229 8.81709 5.6793 5.68007C8.81632 2.54305 13.9024 2.54305 17.0394 5.68007C20.1765 8.81709 20.1765 13.9032 17.0394 17.0402Z\" fill=\"#006D77\"></path>\n                        <path d=\"M48.0394 51.0402C44.9024 54.1772 39.8163 54.1772 36.6793 51.0402C33.5423 47.9032 33.5423 42.8171 36.6793 39.6801C39.8163 36.5431 44.9024 36.5431 48.0394 39.6801C51.1765 42.8171 51.1765 47.9032 48.0394 51.0402Z\" fill=\"#006D77\"></path></svg>");
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(330, "\n\n            ");
                    __builder4.OpenComponent<Blazorise.Button>(331);
                    __builder4.AddComponentParameter(332, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Success));
                    __builder4.AddComponentParameter(333, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
                    __builder4.AddComponentParameter(334, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(QuantityClicked))));
                    // Quantity uses IsQuantityDisabled and shows the plus-circle icon. When
                    // enabled it calls QuantityClicked.
                    __builder4.AddComponentParameter(335, "Disabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(GalteNo.Helpers.Orders.ItemDisabledHelper.IsQuantityDisabled(_pDAOrderEntryViewModel)));
                    __builder4.AddAttribute(336, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Row>(337);
                        __builder5.AddAttribute(338, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Icon>(339);
                            __builder6.AddComponentParameter(340, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((object)Blazorise.IconName.PlusCircle));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(341, "\n\n            ");
                    __builder4.OpenComponent<Blazorise.Button>(342);
                    __builder4.AddComponentParameter(343, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Success));
                    __builder4.AddComponentParameter(344, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
                    // Duplicate receives no Disabled parameter, so this markup never disables it.
                    // Any guard against duplicating with no line selected has to live in
                    // DuplicateClicked.
                    __builder4.AddComponentParameter(345, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(DuplicateClicked))));
                    __builder4.AddAttribute(346, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Row>(347);
                        __builder5.AddAttribute(348, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddMarkupContent(349, "<svg class=\"button-icon\" width=\"25\" height=\"24\" viewBox=\"0 0 25 24\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><path d=\"M18.1797 13.418L18.1797 14.9663L11.7281 14.9663L11.7281 13.418L18.1797 13.418Z\" fill=\"#006D77\"></path>\n                        <path d=\"M14.0547 11.0977H15.6031L15.6031 17.5492H14.0547L14.0547 11.0977Z\" fill=\"#006D77\"></path>\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M22.0551 7.48298H8.11969V21.4184H22.0551V7.48298ZM5.53906 4.90234V23.999H24.6357V4.90234H5.53906Z\" fill=\"#006D77\"></path>\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M2.95563 2.58063H16.891V4.12901H19.4717V0H0.375V19.0967H4.50401V16.516H2.95563V2.58063Z\" fill=\"#006D77\"></path></svg>");
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(350, "\n\n            ");
                    __builder4.OpenComponent<Blazorise.Button>(351);
                    __builder4.AddComponentParameter(352, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Success));
                    __builder4.AddComponentParameter(353, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
                    // Return likewise has no Disabled binding and relies on ReturnItemClicked to
                    // handle cases where returning does not apply.
                    __builder4.AddComponentParameter(354, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(ReturnItemClicked))));
                    __builder4.AddAttribute(355, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Row>(356);
                        __builder5.AddAttribute(357, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddMarkupContent(358, "<svg class=\"button-icon\" width=\"24\" height=\"24\" viewBox=\"0 0 24 24\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><path d=\"M18 13L18 15L11 15L11 13L18 13Z\" fill=\"#006D77\"></path>\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M21.4324 7.56757H7.56757V21.4324H21.4324V7.56757ZM5 5V24H24V5H5Z\" fill=\"#006D77\"></path>\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M13.8649 2.56757H16.4324V4.10811H19V0H13.8649V2.56757ZM11.5541 0H7.44595V2.56757H11.5541V0ZM5.13514 0H0V5.13514H2.56757V2.56757H5.13514V0ZM0 19V13.8649H2.56757V16.4324H4.10811V19H0ZM2.56757 11.5541H0V7.44595H2.56757V11.5541Z\" fill=\"#006D77\"></path></svg>");
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(359, "\n\n            ");
                    __builder4.OpenComponent<Blazorise.Button>(360);
                    // Delete is the only action drawn as an outlined danger button, setting it
                    // apart from the light success-coloured actions.
                    __builder4.AddComponentParameter(361, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Danger));
                    __builder4.AddComponentParameter(362, "Outline", (object)true);
                    __builder4.AddComponentParameter(363, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(DeleteLineClicked))));
                    // Deletion is disabled through IsDeleteDisabled. This is evaluated each render
                    // from the current view model, like the other helper checks.
                    __builder4.AddComponentParameter(364, "Disabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(GalteNo.Helpers.Orders.ItemDisabledHelper.IsDeleteDisabled(_pDAOrderEntryViewModel)));
                    __builder4.AddAttribute(365, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Row>(366);
                        __builder5.AddAttribute(367, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Icon>(368);
                            __builder6.AddComponentParameter(369, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((object)Blazorise.IconName.Delete));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(370, "\n\n");
        // The seat picker modal lists one numbered button per seat. Its reference is captured into
        // _seatModalRef so handlers such as OrderItemSeatClicked can open it.
        __builder.OpenComponent<Blazorise.Modal>(371);
        __builder.AddAttribute(372, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Blazorise.ModalContent>(373);
            __builder2.AddComponentParameter(374, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
            __builder2.AddComponentParameter(375, "Centered", (object)true);
            __builder2.AddAttribute(376, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.ModalHeader>(377);
                __builder3.AddAttribute(378, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.ModalTitle>(379);
                    __builder4.AddComponentParameter(380, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Primary));
                    __builder4.AddAttribute(381, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.AddContent(382, global::GalteNo.StringResources.sSelectSeat);
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(383, "\n            ");
                    __builder4.OpenComponent<Blazorise.CloseButton>(384);
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(385, "\n        ");
                __builder3.OpenComponent<Blazorise.ModalBody>(386);
                __builder3.AddAttribute(387, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Grid>(388);
                    __builder4.AddComponentParameter(389, "Columns", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGridColumns>((Blazorise.IFluentGridColumns)Blazorise.GridColumns.Are5));
                    __builder4.AddComponentParameter(390, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is1));
                    __builder4.AddAttribute(391, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        // The loop runs from 0 to _covers inclusive, so it renders _covers + 1
                        // buttons. With _covers = 3 the buttons read 0, 1, 2 and 3. With _covers =
                        // 0 a single "0" button remains, and a negative value renders none.
                        for (var i = 0; i <= _covers; i++)
                        {
                            // The copy into index is required because a for loop shares one i
                            // across all iterations. Without it, every lambda would read i after
                            // the loop ended. With _covers = 3 that is 4, so every button would
                            // call SeatNumberClicked(4).
                            var index = i;
                            __builder5.OpenComponent<Blazorise.Button>(392);
                            __builder5.AddComponentParameter(393, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Primary));
                            __builder5.AddComponentParameter(394, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(() => SeatNumberClicked(index)))));
                            __builder5.AddAttribute(395, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                            {
                                // The button label is the copied index, so label and handler
                                // argument can never disagree.
                                __builder6.AddContent(396, index);
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        // The reference is assigned while the modal is rendered, so _seatModalRef is null until
        // the first render has finished. Any Show call must come after that, for example from
        // event handlers rather than from initialization.
        __builder.AddComponentReferenceCapture(397, (__value) => {
_seatModalRef = (Blazorise.Modal)__value;
        }
        );
        __builder.CloseComponent();
        __builder.AddMarkupContent(398, "\n\n");
        // The remarks modal edits the order's remarks text in a memo box and confirms with OK. Its
        // reference goes to _orderRemarksModalRef.
        __builder.OpenComponent<Blazorise.Modal>(399);
        __builder.AddAttribute(400, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Blazorise.ModalContent>(401);
            __builder2.AddComponentParameter(402, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
            __builder2.AddComponentParameter(403, "Centered", (object)true);
            __builder2.AddAttribute(404, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.ModalHeader>(405);
                __builder3.AddAttribute(406, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.ModalTitle>(407);
                    __builder4.AddComponentParameter(408, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Primary));
                    __builder4.AddAttribute(409, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.AddContent(410, global::GalteNo.StringResources.sOrderRemarks);
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(411, "\n            ");
                    __builder4.OpenComponent<Blazorise.CloseButton>(412);
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(413, "\n        ");
                __builder3.OpenComponent<Blazorise.ModalBody>(414);
                __builder3.AddAttribute(415, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.MemoEdit>(416);
                    __builder4.AddComponentParameter(417, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
                    __builder4.AddComponentParameter(418, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Primary));
                    // The memo starts from the view model's Remarks, so reopening the dialog shows
                    // the current value rather than an empty box.
                    __builder4.AddComponentParameter(419, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_pDAOrderEntryViewModel.Remarks));
                    // Each text change is written straight into _pDAOrderEntryViewModel.Remarks.
                    // Edits therefore land in the view model as they are typed, and closing the
                    // dialog with the X leaves them in place. OK additionally runs
                    // UpdateOrderRemarks.
                    __builder4.AddComponentParameter(420, "TextChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback((object)this, (__value) => _pDAOrderEntryViewModel.Remarks = __value, _pDAOrderEntryViewModel.Remarks))));
                    // TextExpression names the bound property so Blazorise can tie validation and
                    // field identity to Remarks. It has to point at the same member that
                    // TextChanged writes to.
                    __builder4.AddComponentParameter(421, "TextExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => _pDAOrderEntryViewModel.Remarks));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(422, "\n        ");
                __builder3.OpenComponent<Blazorise.ModalFooter>(423);
                __builder3.AddAttribute(424, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Button>(425);
                    __builder4.AddComponentParameter(426, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Success));
                    // OK calls UpdateOrderRemarks with no arguments. The handler reads the already
                    // updated Remarks from the view model rather than receiving the text.
                    __builder4.AddComponentParameter(427, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(UpdateOrderRemarks))));
                    __builder4.AddAttribute(428, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.AddContent(429, global::GalteNo.StringResources.sOk);
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.AddComponentReferenceCapture(430, (__value) => {
// Captured like the seat modal. _orderRemarksModalRef is only usable after the first render.
_orderRemarksModalRef = (Blazorise.Modal)__value;
        }
        );
        __builder.CloseComponent();
        __builder.AddMarkupContent(431, "\n\n\n");
        // The price list picker shows a paged grid of price lists with a Select button. The
        // pricelist-modal class gives it its own sizing.
        __builder.OpenComponent<Blazorise.Modal>(432);
        __builder.AddAttribute(433, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Blazorise.ModalContent>(434);
            __builder2.AddComponentParameter(435, "Class", (object)"pricelist-modal");
            __builder2.AddComponentParameter(436, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
            __builder2.AddComponentParameter(437, "Centered", (object)true);
            __builder2.AddAttribute(438, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.ModalHeader>(439);
                __builder3.AddAttribute(440, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.ModalTitle>(441);
                    __builder4.AddComponentParameter(442, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Primary));
                    __builder4.AddAttribute(443, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.AddContent(444, global::GalteNo.StringResources.sSelectPricelist);
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(445, "\n            ");
                    __builder4.OpenComponent<Blazorise.CloseButton>(446);
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(447, "\n        ");
                __builder3.OpenComponent<Blazorise.ModalBody>(448);
                __builder3.AddComponentParameter(449, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Light));
                __builder3.AddAttribute(450, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.DataGrid.DataGrid<PriceListViewModel>>(451);
                    __builder4.AddComponentParameter(452, "Style", (object)"--bs-table-bg: transparent;");
                    __builder4.AddComponentParameter(453, "Class", (object)"pricelist-table");
                    // Rows come from _priceListViewModelList. When it is empty, the EmptyTemplate
                    // message replaces the rows.
                    __builder4.AddComponentParameter(454, "Data", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<PriceListViewModel>>(_priceListViewModelList));
                    __builder4.AddComponentParameter(455, "Responsive", (object)true);
                    __builder4.AddComponentParameter(456, "ShowPager", (object)true);
                    __builder4.AddComponentParameter(457, "Hoverable", (object)true);
                    // Five rows per page with the pager shown. For example, 12 price lists spread
                    // over three pages of 5, 5 and 2.
                    __builder4.AddComponentParameter(458, "PageSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(5));
                    // The grid highlights whatever _selectedPricelist holds, so code that
                    // preselects a list before opening the modal has its choice shown.
                    __builder4.AddComponentParameter(459, "SelectedRow", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PriceListViewModel>(_selectedPricelist));
                    // Picking a row writes the row into _selectedPricelist immediately.
                    // DoChangePriceList later acts on that field, so a row click alone changes
                    // nothing in the order.
                    __builder4.AddComponentParameter(460, "SelectedRowChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<PriceListViewModel>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<PriceListViewModel>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback((object)this, (__value) => _selectedPricelist = __value, _selectedPricelist))));
                    __builder4.AddAttribute(461, "DataGridColumns", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        // The grid has three columns: a command column with no handlers passed,
                        // then Code and Name bound by field name with localized captions. The
                        // TypeInference helpers exist only to supply the PriceListViewModel type
                        // argument.
                        __Blazor.GalteNo.Components.Pages.TableOrder.TypeInference.CreateDataGridCommandColumn_0<PriceListViewModel>(__builder5, 462, null);
                        __builder5.AddMarkupContent(463, "\n                    ");
                        // Field names are strings, so renaming Code or Name on PriceListViewModel
                        // empties these columns without a build error.
                        __Blazor.GalteNo.Components.Pages.TableOrder.TypeInference.CreateDataGridColumn_1<PriceListViewModel>(__builder5, 464, null, 465, "Code", 466, global::GalteNo.StringResources.sCode);
                        __builder5.AddMarkupContent(467, "\n                    ");
                        __Blazor.GalteNo.Components.Pages.TableOrder.TypeInference.CreateDataGridColumn_2<PriceListViewModel>(__builder5, 468, null, 469, "Name", 470, global::GalteNo.StringResources.sName);
                    }
                    ));
                    // A grid with no rows shows this box with the sNoPriceListFound text.
                    __builder4.AddAttribute(471, "EmptyTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenElement(472, "div");
                        __builder5.AddAttribute(473, "class", "box");
                        __builder5.AddContent(474, global::GalteNo.StringResources.sNoPriceListFound);
                        __builder5.CloseElement();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(475, "\n        ");
                __builder3.OpenComponent<Blazorise.ModalFooter>(476);
                __builder3.AddAttribute(477, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Button>(478);
                    __builder4.AddComponentParameter(479, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Primary));
                    // Select runs DoChangePriceList, which reads _selectedPricelist. If no row was
                    // clicked, the field keeps whatever value it had before.
                    __builder4.AddComponentParameter(480, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(DoChangePriceList))));
                    __builder4.AddAttribute(481, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.AddContent(482, global::GalteNo.StringResources.sSelect);
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.AddComponentReferenceCapture(483, (__value) => {
// The price list modal is reached through _priceListModal. Like the other references, it is set
// only after the first render.
_priceListModal = (Blazorise.Modal)__value;
        }
        );
        __builder.CloseComponent();
        __builder.AddMarkupContent(484, "\n\n");
        // This modal lists the entries of _lineCoursesList as buttons under the sChooseCourse
        // title. Its reference is kept in _printPasoModal.
        __builder.OpenComponent<Blazorise.Modal>(485);
        __builder.AddAttribute(486, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Blazorise.ModalContent>(487);
            __builder2.AddComponentParameter(488, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
            __builder2.AddComponentParameter(489, "Centered", (object)true);
            __builder2.AddAttribute(490, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.ModalHeader>(491);
                __builder3.AddAttribute(492, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.ModalTitle>(493);
                    __builder4.AddComponentParameter(494, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Primary));
                    __builder4.AddAttribute(495, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.AddContent(496, global::GalteNo.StringResources.sChooseCourse);
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(497, "\n            ");
                    __builder4.OpenComponent<Blazorise.CloseButton>(498);
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(499, "\n        ");
                __builder3.OpenComponent<Blazorise.ModalBody>(500);
                __builder3.AddAttribute(501, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Grid>(502);
                    __builder4.AddComponentParameter(503, "Columns", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGridColumns>((Blazorise.IFluentGridColumns)Blazorise.GridColumns.Are3));
                    __builder4.AddComponentParameter(504, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is1));
                    __builder4.AddAttribute(505, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        // One button per entry in _lineCoursesList. An empty list leaves only the
                        // title and close button, and a null list throws when the modal body
                        // renders.
                        foreach (var lineCourse in _lineCoursesList)
                        {
                            __builder5.OpenComponent<Blazorise.Button>(506);
                            __builder5.AddComponentParameter(507, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Primary));
                            // The foreach variable lineCourse is fresh per iteration, so each
                            // button passes its own entry to CourseSelected.
                            __builder5.AddComponentParameter(508, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(() => CourseSelected(lineCourse)))));
                            __builder5.AddAttribute(509, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                            {
                                __builder6.AddContent(510, lineCourse.Name);
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.AddComponentReferenceCapture(511, (__value) => {
// Stored in _printPasoModal for the handlers that open or close this course picker.
_printPasoModal = (Blazorise.Modal)__value;
        }
        );
        __builder.CloseComponent();
        __builder.AddMarkupContent(512, "\n\n");
        // The course assignment modal shows the selected line's description and a button per
        // course. The selected line's current course is highlighted.
        __builder.OpenComponent<Blazorise.Modal>(513);
        __builder.AddAttribute(514, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Blazorise.ModalContent>(515);
            __builder2.AddComponentParameter(516, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
            __builder2.AddComponentParameter(517, "Centered", (object)true);
            __builder2.AddAttribute(518, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.ModalHeader>(519);
                __builder3.AddAttribute(520, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.ModalTitle>(521);
                    __builder4.AddComponentParameter(522, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Primary));
                    __builder4.AddAttribute(523, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Row>(524);
                        __builder5.AddComponentParameter(525, "VerticalGutter", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(0));
                        __builder5.AddComponentParameter(526, "HorizontalGutter", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(0));
                        __builder5.AddAttribute(527, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Column>(528);
                            __builder6.AddComponentParameter(529, "ColumnSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentColumn>((Blazorise.IFluentColumn)Blazorise.ColumnSize.Is12));
                            __builder6.AddAttribute(530, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                            {
                                __builder7.AddContent(531, global::GalteNo.StringResources.sSetCourse);
                            }
                            ));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(532, "\n                ");
                        __builder5.OpenComponent<Blazorise.Row>(533);
                        __builder5.AddComponentParameter(534, "VerticalGutter", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(0));
                        __builder5.AddComponentParameter(535, "HorizontalGutter", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(0));
                        __builder5.AddAttribute(536, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Column>(537);
                            __builder6.AddComponentParameter(538, "ColumnSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentColumn>((Blazorise.IFluentColumn)Blazorise.ColumnSize.Is12));
                            __builder6.AddAttribute(539, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                            {
                                __builder7.OpenComponent<Blazorise.Text>(540);
                                __builder7.AddComponentParameter(541, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.ExtraSmall));
                                __builder7.AddComponentParameter(542, "Style", (object)"color:gray");
                                __builder7.AddAttribute(543, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    // The description comes from _selectedLine with ?., so the
                                    // dialog renders with an empty subtitle when no line is
                                    // selected instead of throwing.
                                    __builder8.AddContent(544, _selectedLine?.ItemDescription);
                                }
                                ));
                                __builder7.CloseComponent();
                            }
                            ));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(545, "\n            ");
                    __builder4.OpenComponent<Blazorise.CloseButton>(546);
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(547, "\n        ");
                __builder3.OpenComponent<Blazorise.ModalBody>(548);
                __builder3.AddAttribute(549, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Grid>(550);
                    __builder4.AddComponentParameter(551, "Columns", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGridColumns>((Blazorise.IFluentGridColumns)Blazorise.GridColumns.Are3));
                    __builder4.AddComponentParameter(552, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is1));
                    __builder4.AddAttribute(553, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        // Buttons are built from _courseListViewModel, a different list from
                        // _lineCoursesList used by the previous modal and from _coursesList passed
                        // to each OrderItem.
                        foreach (var course in _courseListViewModel)
                        {
                            __builder5.OpenComponent<Blazorise.Button>(554);
                            // The course equal to the line's RsmcID is shown in Success colour and
                            // the others in Primary. With no selected line the left side is null,
                            // so any course whose Id has a value stays Primary.
                            __builder5.AddComponentParameter(555, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(_selectedLine?.RsmcID != course.Id ? Blazorise.Color.Primary : Blazorise.Color.Success));
                            // The lambda passes course.Id, read when the button is clicked from
                            // that iteration's course, to SetCource.
                            __builder5.AddComponentParameter(556, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(() => SetCource(course.Id)))));
                            __builder5.AddAttribute(557, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                            {
                                __builder6.AddContent(558, course.Name);
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.AddComponentReferenceCapture(559, (__value) => {
// Stored in _coursesModalRef for the course handlers to open and close.
_coursesModalRef = (Blazorise.Modal)__value;
        }
        );
        __builder.CloseComponent();
        __builder.AddMarkupContent(560, "\n\n");
        // The alternative unit modal mirrors the course modal: the line description in the header
        // and one button per unit in _alterMUList.
        __builder.OpenComponent<Blazorise.Modal>(561);
        // Closing takes a plain delegate rather than an EventCallback. Blazorise invokes
        // OnAlterMUModelClosing directly when the modal starts to close, and that call does not by
        // itself re-render this page.
        __builder.AddComponentParameter(562, "Closing", (object)new System.Func<Blazorise.ModalClosingEventArgs, System.Threading.Tasks.Task>(OnAlterMUModelClosing));
        __builder.AddAttribute(563, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Blazorise.ModalContent>(564);
            __builder2.AddComponentParameter(565, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
            __builder2.AddComponentParameter(566, "Centered", (object)true);
            __builder2.AddAttribute(567, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.ModalHeader>(568);
                __builder3.AddAttribute(569, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.ModalTitle>(570);
                    __builder4.AddComponentParameter(571, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Primary));
                    __builder4.AddAttribute(572, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Row>(573);
                        __builder5.AddComponentParameter(574, "VerticalGutter", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(0));
                        __builder5.AddComponentParameter(575, "HorizontalGutter", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(0));
                        __builder5.AddAttribute(576, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Column>(577);
                            __builder6.AddComponentParameter(578, "ColumnSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentColumn>((Blazorise.IFluentColumn)Blazorise.ColumnSize.Is12));
                            __builder6.AddAttribute(579, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                            {
                                __builder7.AddContent(580, global::GalteNo.StringResources.sSetAlterMU);
                            }
                            ));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(581, "\n                ");
                        __builder5.OpenComponent<Blazorise.Row>(582);
                        __builder5.AddComponentParameter(583, "VerticalGutter", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(0));
                        __builder5.AddComponentParameter(584, "HorizontalGutter", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(0));
                        __builder5.AddAttribute(585, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Column>(586);
                            __builder6.AddComponentParameter(587, "ColumnSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentColumn>((Blazorise.IFluentColumn)Blazorise.ColumnSize.Is12));
                            __builder6.AddAttribute(588, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                            {
                                __builder7.OpenComponent<Blazorise.Text>(589);
                                __builder7.AddComponentParameter(590, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.ExtraSmall));
                                __builder7.AddComponentParameter(591, "Style", (object)"color:gray");
                                __builder7.AddAttribute(592, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(593, _selectedLine?.ItemDescription);
                                }
                                ));
                                __builder7.CloseComponent();
                            }
                            ));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(594, "\n            ");
                    __builder4.OpenComponent<Blazorise.CloseButton>(595);
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(596, "\n        ");
                __builder3.OpenComponent<Blazorise.ModalBody>(597);
                __builder3.AddAttribute(598, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Grid>(599);
                    __builder4.AddComponentParameter(600, "Columns", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGridColumns>((Blazorise.IFluentGridColumns)Blazorise.GridColumns.Are3));
                    __builder4.AddComponentParameter(601, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is1));
                    __builder4.AddAttribute(602, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        foreach (var alterMuItem in _alterMUList)
                        {
                            __builder5.OpenComponent<Blazorise.Button>(603);
                            // The unit whose MsntID equals the line's AlterMsntID is highlighted
                            // in Success colour. With no selected line every unit with a non-null
                            // MsntID shows Primary.
                            __builder5.AddComponentParameter(604, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(_selectedLine?.AlterMsntID != alterMuItem.MsntID ? Blazorise.Color.Primary : Blazorise.Color.Success));
                            // The whole unit entry, not just its id, is passed to SetAlterMU, so
                            // the handler has the name and id together.
                            __builder5.AddComponentParameter(605, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(() => SetAlterMU(alterMuItem)))));
                            __builder5.AddAttribute(606, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                            {
                                __builder6.AddContent(607, alterMuItem.Name);
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.AddComponentReferenceCapture(608, (__value) => {
// The unit modal is kept in _alterMUModalRef and is null until rendered once.
_alterMUModalRef = (Blazorise.Modal)__value;
        }
        );
        __builder.CloseComponent();
        __builder.AddMarkupContent(609, "\n\n\n");
        // The discount modal offers preset percentage buttons and, when allowed, a manual entry
        // button. Both come from the _discountParams tuple.
        __builder.OpenComponent<Blazorise.Modal>(610);
        __builder.AddAttribute(611, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Blazorise.ModalContent>(612);
            __builder2.AddComponentParameter(613, "Class", (object)"modal--simple");
            __builder2.AddComponentParameter(614, "Background", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Background>(Blazorise.Background.Light));
            __builder2.AddComponentParameter(615, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Primary));
            __builder2.AddComponentParameter(616, "Centered", (object)true);
            __builder2.AddAttribute(617, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.ModalHeader>(618);
                __builder3.AddAttribute(619, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.ModalTitle>(620);
                    __builder4.AddAttribute(621, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Div>(622);
                        __builder5.AddComponentParameter(623, "Class", (object)"modal-title");
                        __builder5.AddComponentParameter(624, "Padding", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)Blazorise.Padding.Is4));
                        __builder5.AddAttribute(625, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddContent(626, global::GalteNo.StringResources.sDiscount);
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(627, "\n            ");
                    __builder4.OpenComponent<Blazorise.CloseButton>(628);
                    __builder4.AddComponentParameter(629, "TextColor", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.TextColor>(Blazorise.TextColor.Primary));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(630, "\n        ");
                __builder3.OpenComponent<Blazorise.ModalBody>(631);
                __builder3.AddAttribute(632, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Grid>(633);
                    __builder4.AddComponentParameter(634, "Columns", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGridColumns>((Blazorise.IFluentGridColumns)Blazorise.GridColumns.Are3));
                    __builder4.AddComponentParameter(635, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is1));
                    __builder4.AddAttribute(636, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        // Until _discountParams is set, the body is empty. The header and close
                        // button still render, so opening the modal early shows a dialog with no
                        // choices.
                        if (_discountParams is not null)
                        {
                            // Item2 supplies the preset percentages, one button each. The loop
                            // variable is fresh per iteration, so each button passes its own value
                            // to SetDiscountByCategory.
                            foreach (var cat in _discountParams.Item2)
                            {
                                __builder5.OpenComponent<Blazorise.Button>(637);
                                __builder5.AddComponentParameter(638, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Primary));
                                __builder5.AddComponentParameter(639, "Padding", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)Blazorise.Padding.Is2));
                                __builder5.AddComponentParameter(640, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(() => SetDiscountByCategory(cat)))));
                                __builder5.AddAttribute(641, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                                {
                                    // Each label is the value followed by a percent sign. For
                                    // example, 10 becomes "10%". The value is formatted with the
                                    // current culture's default format for its type.
                                    __builder6.AddContent(642, $"{cat}%");
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                            // The manual button appears only when Item1 is false. With Item1 true
                            // the user is limited to the preset percentages.
                            if (!_discountParams.Item1)
                            {
                                __builder5.OpenComponent<Blazorise.Button>(643);
                                __builder5.AddComponentParameter(644, "Color", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Primary));
                                __builder5.AddComponentParameter(645, "Padding", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>((Blazorise.IFluentSpacing)Blazorise.Padding.Is2));
                                __builder5.AddComponentParameter(646, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(OnManualClicked))));
                                __builder5.AddComponentParameter(647, "Class", (object)"modal-button");
                                __builder5.AddAttribute(648, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                                {
                                    __builder6.AddContent(649, global::GalteNo.StringResources.sManual);
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                        }
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.AddComponentReferenceCapture(650, (__value) => {
// The discount modal is reached through _modalDiscCatRef once it has been rendered.
_modalDiscCatRef = (Blazorise.Modal)__value;
        }
        );
        __builder.CloseComponent();
        __builder.AddMarkupContent(651, "\n\n\n");
        // The information side panel slides in from the end edge with a backdrop. It holds the
        // order totals, room details and a collapsible block of booking data, and is reached
        // through _offcanvasRef.
        __builder.OpenComponent<Blazorise.Offcanvas>(652);
        __builder.AddComponentParameter(653, "Class", (object)"table-items__offcanvas");
        __builder.AddComponentParameter(654, "ShowBackdrop", (object)true);
        __builder.AddComponentParameter(655, "Placement", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Placement>(Blazorise.Placement.End));
        __builder.AddAttribute(656, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Blazorise.OffcanvasHeader>(657);
            __builder2.AddAttribute(658, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.Strong>(659);
                __builder3.AddComponentParameter(660, "Style", (object)"font-size: 1.05rem; letter-spacing: 0.03em;");
                __builder3.AddAttribute(661, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(662, global::GalteNo.StringResources.sInformation);
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(663, "\n        ");
                __builder3.OpenComponent<Blazorise.CloseButton>(664);
                // This close button calls HideOffcanvas explicitly, unlike the modals' close
                // buttons, which are given no handler here.
                __builder3.AddComponentParameter(665, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(HideOffcanvas))));
                __builder3.AddComponentParameter(666, "Class", (object)"information-close-btn");
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(667, "\n\n    ");
            __builder2.OpenComponent<Blazorise.OffcanvasBody>(668);
            __builder2.AddComponentParameter(669, "Class", (object)"information-body");
            __builder2.AddAttribute(670, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Blazorise.Div>(671);
                // A column of label/value rows with gap 2. Each row is a flex row holding a bold
                // label span and a value span.
                __builder3.AddComponentParameter(672, "Flex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentFlex>((Blazorise.IFluentFlex)Blazorise.Flex.Column));
                __builder3.AddComponentParameter(673, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is2));
                __builder3.AddAttribute(674, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Div>(675);
                    __builder4.AddComponentParameter(676, "Flex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentFlex>((Blazorise.IFluentFlex)Blazorise.Flex.Row));
                    __builder4.AddComponentParameter(677, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is2));
                    __builder4.AddAttribute(678, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Span>(679);
                        __builder5.AddComponentParameter(680, "Class", (object)"text-bold");
                        __builder5.AddComponentParameter(681, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                        __builder5.AddAttribute(682, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddContent(683, global::GalteNo.StringResources.sStarting);
                            __builder6.AddMarkupContent(684, ":\n                ");
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(685, "\n                ");
                        __builder5.OpenComponent<Blazorise.Span>(686);
                        __builder5.AddComponentParameter(687, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                        __builder5.AddAttribute(688, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            // CalculateStartingBalance returns a nullable value. When it has none,
                            // the span shows only the euro sign, because null content renders
                            // nothing. Otherwise it uses two fixed decimals, for example 7 becomes
                            // "7.00€".
                            __builder6.AddContent(689, _pDAOrderEntryViewModel.CalculateStartingBalance()?.ToString("0.00"));
                            __builder6.AddMarkupContent(690, "€\n                ");
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(691, "\n            ");
                    __builder4.OpenComponent<Blazorise.Div>(692);
                    __builder4.AddComponentParameter(693, "Flex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentFlex>((Blazorise.IFluentFlex)Blazorise.Flex.Row));
                    __builder4.AddComponentParameter(694, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is2));
                    __builder4.AddAttribute(695, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Span>(696);
                        __builder5.AddComponentParameter(697, "Class", (object)"text-bold");
                        __builder5.AddComponentParameter(698, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                        __builder5.AddAttribute(699, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddContent(700, global::GalteNo.StringResources.sTotalDiscount);
                            __builder6.AddMarkupContent(701, ":\n                ");
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(702, "\n                ");
                        __builder5.OpenComponent<Blazorise.Span>(703);
                        __builder5.AddComponentParameter(704, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                        __builder5.AddAttribute(705, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            // The same TotalDiscount as in the bottom panel, but shown directly
                            // instead of through string.Format, so a missing value leaves just
                            // "€".
                            __builder6.AddContent(706, _pDAOrderEntryViewModel.TotalDiscount?.ToString("0.00"));
                            __builder6.AddMarkupContent(707, "€\n                ");
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(708, "\n            ");
                    __builder4.OpenComponent<Blazorise.Div>(709);
                    __builder4.AddComponentParameter(710, "Flex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentFlex>((Blazorise.IFluentFlex)Blazorise.Flex.Row));
                    __builder4.AddComponentParameter(711, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is2));
                    __builder4.AddAttribute(712, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Span>(713);
                        __builder5.AddComponentParameter(714, "Class", (object)"text-bold");
                        __builder5.AddComponentParameter(715, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                        __builder5.AddAttribute(716, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddContent(717, global::GalteNo.StringResources.sGrandTotal);
                            __builder6.AddMarkupContent(718, ":\n                ");
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(719, "\n                ");
                        __builder5.OpenComponent<Blazorise.Span>(720);
                        __builder5.AddComponentParameter(721, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                        __builder5.AddAttribute(722, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            // The grand total here is RunTotal, not CalculateOrderTotal as in the
                            // bottom panel, so the two figures come from different members and can
                            // differ.
                            __builder6.AddContent(723, _pDAOrderEntryViewModel.RunTotal?.ToString("0.00"));
                            __builder6.AddMarkupContent(724, "€\n\n                ");
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(725, "\n            ");
                    __builder4.OpenComponent<Blazorise.Div>(726);
                    __builder4.AddComponentParameter(727, "Flex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentFlex>((Blazorise.IFluentFlex)Blazorise.Flex.Row));
                    __builder4.AddComponentParameter(728, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is2));
                    __builder4.AddAttribute(729, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Span>(730);
                        __builder5.AddComponentParameter(731, "Class", (object)"text-bold");
                        __builder5.AddComponentParameter(732, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                        __builder5.AddAttribute(733, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddContent(734, global::GalteNo.StringResources.sTotalPayment);
                            __builder6.AddMarkupContent(735, ":\n                ");
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(736, "\n                ");
                        __builder5.OpenComponent<Blazorise.Span>(737);
                        __builder5.AddComponentParameter(738, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                        __builder5.AddAttribute(739, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            // TotalPayment uses the same nullable two-decimal pattern, so an order
                            // with no recorded payment value shows only the currency sign.
                            __builder6.AddContent(740, _pDAOrderEntryViewModel.TotalPayment?.ToString("0.00"));
                            __builder6.AddMarkupContent(741, "€\n                ");
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(742, "\n            ");
                    __builder4.OpenComponent<Blazorise.Div>(743);
                    __builder4.AddComponentParameter(744, "Flex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentFlex>((Blazorise.IFluentFlex)Blazorise.Flex.Row));
                    __builder4.AddComponentParameter(745, "Gap", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGap>((Blazorise.IFluentGap)Blazorise.Gap.Is2));
                    __builder4.AddAttribute(746, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.Span>(747);
                        __builder5.AddComponentParameter(748, "Class", (object)"text-bold");
                        __builder5.AddComponentParameter(749, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                        __builder5.AddAttribute(750, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddContent(751, global::GalteNo.StringResources.sPricelistName);
                            __builder6.AddMarkupContent(752, ":\n                ");
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(753, "\n                ");
                        __builder5.OpenComponent<Blazorise.Span>(754);
                        __builder5.AddComponentParameter(755, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                        __builder5.AddAttribute(756, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            // PricelistName is shown as stored, so a change made through the price
                            // list modal appears here only once the view model's name field is
                            // updated.
                            __builder6.AddContent(757, _pDAOrderEntryViewModel.PricelistName);
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(758, "\n\n        ");
                // The room section has no IsHotel check, unlike the strip's room elements. It
                // renders in every mode, with empty values when RoomInfo or RoomCode is null.
                __builder3.OpenComponent<Blazorise.Row>(759);
                __builder3.AddComponentParameter(760, "Class", (object)"room-info-text--container");
                __builder3.AddAttribute(761, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Strong>(762);
                    __builder4.AddComponentParameter(763, "Class", (object)"room-info-text");
                    __builder4.AddAttribute(764, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.AddContent(765, global::GalteNo.StringResources.sRoomInfo);
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(766, "\n        ");
                __builder3.OpenComponent<Blazorise.Row>(767);
                __builder3.AddAttribute(768, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Strong>(769);
                    __builder4.AddComponentParameter(770, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                    __builder4.AddComponentParameter(771, "Class", (object)"information-flex-item");
                    __builder4.AddAttribute(772, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.AddContent(773, global::GalteNo.StringResources.sRoom);
                        __builder5.AddContent(774, ": ");
                        // RoomCode is read from the view model directly, and RoomInfo's fields
                        // through ?., so only a null RoomInfo object, not a null view model, is
                        // tolerated here.
                        __builder5.AddContent(775, _pDAOrderEntryViewModel.RoomCode);
                        __builder5.AddMarkupContent(776, "\n                ");
                        __builder5.OpenComponent<Blazorise.Button>(777);
                        __builder5.AddComponentParameter(778, "Class", (object)"disconnect-button");
                        // Disconnect sits on the same line as the room code and calls
                        // DisconnectRoomClicked. It is shown whether or not a room is attached.
                        __builder5.AddComponentParameter(779, "Clicked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(DisconnectRoomClicked))));
                        __builder5.AddAttribute(780, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddContent(781, global::GalteNo.StringResources.sDisconnectButton);
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(782, "\n        ");
                __builder3.OpenComponent<Blazorise.Row>(783);
                __builder3.AddAttribute(784, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Strong>(785);
                    __builder4.AddComponentParameter(786, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                    __builder4.AddAttribute(787, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.AddContent(788, global::GalteNo.StringResources.sMealPlanCode);
                        __builder5.AddContent(789, ": ");
                        // Each RoomInfo field uses ?., so with no room data the label is followed
                        // by ": " and nothing else.
                        __builder5.AddContent(790, _pDAOrderEntryViewModel.RoomInfo?.MealPlanCode);
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(791, "\n        ");
                __builder3.OpenComponent<Blazorise.Row>(792);
                __builder3.AddAttribute(793, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.Strong>(794);
                    __builder4.AddComponentParameter(795, "TextSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentTextSize>((Blazorise.IFluentTextSize)Blazorise.TextSize.Small));
                    __builder4.AddAttribute(796, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.AddContent(797, global::GalteNo.StringResources.sCustomer);
                        __builder5.AddContent(798, ": ");
                        __builder5.AddContent(799, _pDAOrderEntryViewModel.RoomInfo?.CustomerName);
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(800, "\n\n\n\n\n\n        ");
                // Further booking details are grouped in an accordion item with a two-column grid.
                __builder3.OpenComponent<Blazorise.Accordion>(801);
                __builder3.AddComponentParameter(802, "Class", (object)"information-accordion");
                __builder3.AddAttribute(803, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Blazorise.AccordionItem>(804);
                    __builder4.AddAttribute(805, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<Blazorise.AccordionHeader>(806);
                        __builder5.AddAttribute(807, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<Blazorise.Heading>(808);
                            __builder6.AddComponentParameter(809, "Size", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.HeadingSize>(Blazorise.HeadingSize.Is5));
                            __builder6.AddAttribute(810, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                            {
                                __builder7.OpenComponent<Blazorise.AccordionToggle>(811);
                                __builder7.AddAttribute(812, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(813, global::GalteNo.StringResources.sMoreInfo);
                                }
                                ));
                                __builder7.CloseComponent();
                            }
                            ));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(814, "\n                ");
                        __builder5.OpenComponent<Blazorise.AccordionBody>(815);
                        __builder5.AddAttribute(816, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            // Two grid columns hold the rows in order: booker, reservation number,
                            // pax, children, baby cot, extra bed, arrival, departure, bill number,
                            // bill name and cash-only flag.
                            __builder6.OpenComponent<Blazorise.Grid>(817);
                            __builder6.AddComponentParameter(818, "Columns", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentGridColumns>((Blazorise.IFluentGridColumns)Blazorise.GridColumns.Are2));
                            __builder6.AddAttribute(819, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                            {
                                __builder7.OpenComponent<Blazorise.Row>(820);
                                __builder7.AddComponentParameter(821, "Class", (object)"information-item-accordion");
                                __builder7.AddAttribute(822, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(823, global::GalteNo.StringResources.sBookerName);
                                    __builder8.AddContent(824, ": ");
                                    __builder8.AddContent(825, _pDAOrderEntryViewModel.RoomInfo?.BookerName);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(826, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Row>(827);
                                __builder7.AddComponentParameter(828, "Class", (object)"information-item-accordion");
                                __builder7.AddAttribute(829, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(830, global::GalteNo.StringResources.sResNo);
                                    __builder8.AddContent(831, ": ");
                                    __builder8.AddContent(832, _pDAOrderEntryViewModel.RoomInfo?.ResNo);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(833, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Row>(834);
                                __builder7.AddComponentParameter(835, "Class", (object)"information-item-accordion");
                                __builder7.AddAttribute(836, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(837, global::GalteNo.StringResources.sPax);
                                    __builder8.AddContent(838, ": ");
                                    // Pax, children, baby cot and extra bed are written as raw
                                    // values through AddContent, which formats them with their own
                                    // ToString. A null RoomInfo leaves them blank.
                                    __builder8.AddContent(839, _pDAOrderEntryViewModel.RoomInfo?.Pax);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(840, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Row>(841);
                                __builder7.AddComponentParameter(842, "Class", (object)"information-item-accordion");
                                __builder7.AddAttribute(843, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(844, global::GalteNo.StringResources.sChildren);
                                    __builder8.AddContent(845, ": ");
                                    __builder8.AddContent(846, _pDAOrderEntryViewModel.RoomInfo?.Children);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(847, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Row>(848);
                                __builder7.AddComponentParameter(849, "Class", (object)"information-item-accordion");
                                __builder7.AddAttribute(850, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(851, global::GalteNo.StringResources.sBabyCot);
                                    __builder8.AddContent(852, ": ");
                                    __builder8.AddContent(853, _pDAOrderEntryViewModel.RoomInfo?.BabyCot);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(854, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Row>(855);
                                __builder7.AddComponentParameter(856, "Class", (object)"information-item-accordion");
                                __builder7.AddAttribute(857, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(858, global::GalteNo.StringResources.sExtraBed);
                                    __builder8.AddContent(859, ": ");
                                    __builder8.AddContent(860, _pDAOrderEntryViewModel.RoomInfo?.ExtraBed);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(861, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Row>(862);
                                __builder7.AddComponentParameter(863, "Class", (object)"information-item-accordion");
                                __builder7.AddAttribute(864, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    // The arrival row's content is delegated to RenderArrival,
                                    // which writes into this row's builder. Formatting of the
                                    // arrival value lives in that method.
                                    RenderArrival(__builder8);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(868, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Row>(869);
                                __builder7.AddComponentParameter(870, "Class", (object)"information-item-accordion");
                                __builder7.AddAttribute(871, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    // The departure row is filled by RenderDeparture, which writes
                                    // into the builder the same way as the arrival row.
                                    RenderDeparture(__builder8);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(875, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Row>(876);
                                __builder7.AddComponentParameter(877, "Class", (object)"information-item-accordion");
                                __builder7.AddAttribute(878, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(879, global::GalteNo.StringResources.sBillNo);
                                    __builder8.AddContent(880, ": ");
                                    __builder8.AddContent(881, _pDAOrderEntryViewModel.RoomInfo?.BillNo);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(882, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Row>(883);
                                __builder7.AddComponentParameter(884, "Class", (object)"information-item-accordion");
                                __builder7.AddAttribute(885, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(886, global::GalteNo.StringResources.sBillName);
                                    __builder8.AddContent(887, ": ");
                                    __builder8.AddContent(888, _pDAOrderEntryViewModel.RoomInfo?.BillName);
                                }
                                ));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(889, "\n                        ");
                                __builder7.OpenComponent<Blazorise.Row>(890);
                                __builder7.AddComponentParameter(891, "Class", (object)"information-item-accordion");
                                __builder7.AddAttribute(892, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                {
                                    __builder8.AddContent(893, global::GalteNo.StringResources.sPosCashOnly);
                                    __builder8.AddContent(894, ": ");
                                    // PosCashOnly equal to 1 shows the yes text, and any other
                                    // value shows no. A null RoomInfo makes the comparison null ==
                                    // 1, which is false, so it also shows no.
                                    __builder8.AddContent(895, _pDAOrderEntryViewModel.RoomInfo?.PosCashOnly == 1 ? global::GalteNo.StringResources.sYes : global::GalteNo.StringResources.sNo);
                                }
                                ));
                                __builder7.CloseComponent();
                            }
                            ));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.AddComponentReferenceCapture(896, (__value) => {
// The side panel reference is what ShowOffcanvas and HideOffcanvas act on. It is null before the
// page has rendered once.
_offcanvasRef = (Blazorise.Offcanvas)__value;
        }
        );
        __builder.CloseComponent();
    }
}
