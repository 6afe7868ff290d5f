/*
 * Shows a numeric entry page that asks how many payments a table's bill is split into, starting
 * from the cover count held in the global data service. The typed value lives in a StringBuilder
 * that the numpad handler edits and the render tree displays. On confirm, the number is handed to
 * the global data service's transfer slot before moving to the split payment page. The back button
 * returns to the table order page instead.
 */
#pragma warning disable 1591

namespace GalteNo.Components.Pages
{
    #region Using Directives

    using GalteNo;
    using GalteNo.Shared.Models;
    using Shared.Services.Contracts;
    using global::Microsoft.AspNetCore.Authorization;
    using global::Microsoft.AspNetCore.Components;
    using global::Microsoft.AspNetCore.Components.Authorization;
    using global::Microsoft.AspNetCore.Components.Forms;
    using global::Microsoft.AspNetCore.Components.Routing;
    using global::Microsoft.AspNetCore.Components.Web;
    using global::Microsoft.AspNetCore.Components.Web.Virtualization;
    using global::Microsoft.JSInterop;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Security.Claims;
    using Blazorise;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.Maui.Controls.Xaml;
    using System.Text;

    #endregion Using Directives

    [Authorize]
    [Route("/splitPaymentNo")]
    public class SplitPaymentNo : ComponentBase
    {
        /// <summary>
        /// Custom navigation service whose NavigateToLogin calls take every route change on this
        /// page.
        /// </summary>
        [Inject] protected ICustomNavigationManager Navigation { get; set; }
        /// <summary>
        /// Shared global data store: read once on init for the cover count, and written on confirm
        /// to pass the split count on.
        /// </summary>
        [Inject] protected IGlobalDataService DataTransferService { get; set; }
        [Inject] protected IMessageNotificationService NotificationService { get; set; }

        /// <summary>
        /// Route parameter; nothing in this component reads it.
        /// </summary>
        [Parameter] public string TableId { get; set; }

        /// <summary>
        /// Holds the digits typed so far as text. It is kept as text so backspace and appending
        /// work per character, and it is parsed to an int only on confirm.
        /// </summary>
        private StringBuilder _splitNo = new StringBuilder("");


        /// <summary>
        /// Seeds the entry with the table's cover count, so 4 covers shows "4" and a further "2"
        /// keypress gives "42".
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            var globalData = DataTransferService.GetGlobalData();
            _splitNo.Append(globalData.Covers.ToString());
            return base.OnInitializedAsync();
        }


        private async Task BackButtonPressed()
        {
            await Navigation.NavigateToLogin("/tableOrder");
        }

        /// <summary>
        /// Handles every numpad key. "b" deletes the last digit and "c" validates and confirms. Any
        /// other string is appended as a digit. Because the callback is bound to this component, it
        /// re-renders after each call and shows the updated buffer.
        /// </summary>
        private async Task OnNumpadClicked( string button )
        {
            if ( button.Equals("b") )
            {
                // Backspace on an empty buffer does nothing, so Remove is never called with a
                // negative index.
                if (_splitNo.Length > 0) { _splitNo.Remove(_splitNo.Length - 1, 1); }
                return;
            }

            if ( button.Equals( "c") ) 
            {
                // Rejects an empty entry or a lone zero, since zero payments is not a valid split.
                // The user stays on the page.
                if ( _splitNo.Length == 0 || _splitNo.ToString().Equals("0"))
                {
                    await NotificationService.ShowErrorMessage(StringResources.sInvalidSplitNo);
                    return;
                }
                
                int val = Convert.ToInt32(_splitNo.ToString());

                // The parsed count travels to the split payment page through the shared transfer
                // slot, so it is set before navigating.
                DataTransferService.SetTransferData(val);
                await Navigation.NavigateToLogin("/splitPayment");
                return;
            }

            
            if (_splitNo.Length > 0) 
            { 
                // Stops a leading zero. When the buffer starts with '0', it can only be the single
                // character "0", so removing the last character clears it. Pressing "5" then turns
                // "0" into "5" instead of "05".
                if( _splitNo[0].Equals('0') ) { _splitNo.Remove(_splitNo.Length - 1, 1); }
            }
            
            _splitNo.Append(button);
        }

        /// <summary>
        /// Builds the page by hand. The integer sequence numbers are fixed per call site so
        /// Blazor's diffing can match elements between renders, and they must stay unique and in
        /// order when editing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InfoBar>(0);
            builder.AddComponentParameter(1, "Title", StringResources.sSplitPayment);
            builder.AddComponentParameter(2, "IsBackButtonVisible", true);
            builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n\n");

            builder.OpenComponent<Div>(5);
            builder.AddComponentParameter(6, "Class", "item-category-nav__container");
            builder.AddComponentParameter(7, "Flex", Flex.JustifyContent.Center);
            builder.AddComponentParameter(8, "Margin", Margin.IsAuto.OnX.Is4.FromTop);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(headingBuilder =>
            {
                headingBuilder.OpenComponent<Heading>(10);
                headingBuilder.AddComponentParameter(11, "TextColor", TextColor.Primary);
                headingBuilder.AddComponentParameter(12, "Size", HeadingSize.Is3);
                headingBuilder.AddComponentParameter(13, "TextWeight", TextWeight.SemiBold);
                headingBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddContent(15, StringResources.sHowManyPayments);
                }));
                headingBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\n\n");

            builder.OpenComponent<Div>(17);
            builder.AddComponentParameter(18, "Flex", Flex.JustifyContent.Center);
            builder.AddComponentParameter(19, "Margin", Margin.IsAuto.OnX.Is2.OnY);
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(headingBuilder =>
            {
                headingBuilder.OpenComponent<Heading>(21);
                headingBuilder.AddComponentParameter(22, "Size", HeadingSize.Is1);
                headingBuilder.AddComponentParameter(23, "TextWeight", TextWeight.SemiBold);
                headingBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<Blazorise.Text>(25);
                    textBuilder.AddComponentParameter(26, "TextColor", TextColor.Primary);
                    textBuilder.AddComponentParameter(27, "TextSize", TextSize.Heading1);
                    textBuilder.AddComponentParameter(28, "TextWeight", TextWeight.SemiBold);
                    textBuilder.AddAttribute(29, "ChildContent", (RenderFragment)(contentBuilder =>
                    {
                        // Renders the StringBuilder's current text, which reflects each numpad
                        // edit on re-render.
                        contentBuilder.AddContent(30, _splitNo);
                    }));
                    textBuilder.CloseComponent();
                }));
                headingBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(31, "\n\n");

            builder.OpenComponent<Numpad>(32);
            // Wires the numpad's string key events to OnNumpadClicked, the only path that changes
            // the entered value.
            builder.AddComponentParameter(33, "NumpadClicked", EventCallback.Factory.Create<string>(this, OnNumpadClicked));
            builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
