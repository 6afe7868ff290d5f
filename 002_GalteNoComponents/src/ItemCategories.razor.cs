/*
 * Shows the categories as a tab strip under a two-part header and lets the user either pick a
 * category or switch the strip between a "horizontal-view" and a "full-view" layout class. The
 * selected category id is copied from SelectedCategoryId whenever parameters are set, replaced
 * locally when a tab is clicked, and then reported to the parent through OnCategorySelected. That
 * one id drives the Tabs' SelectedTab, the "active" class on the matching Tab and the category
 * name in the header. The layout class and its icon class are changed only together, so they
 * always stay paired.
 */
using GalteNo.Shared.Dtos.Orders;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GalteNo.Components
{
    public class ItemCategories : ComponentBase
    {
        /// <summary>
        /// Added with no value to each plain HTML element built in BuildRenderTree and
        /// RenderMenuNavigation. The Blazorise components don't receive it.
        /// </summary>
        private const string ScopeAttribute = "b-ioovjpgskk";

        [Parameter]
        public List<PDACategoryDto> CategoryList { get; set; } = new List<PDACategoryDto>();

        [Parameter]
        public EventCallback<PDACategoryDto> OnCategorySelected { get; set; }

        [Parameter]
        public string SelectedCategoryId { get; set; }
        /// <summary>
        /// Name of the first category whose Id equals the selected id, or an empty string when the
        /// list is empty or nothing matches. It is shown in the second header box.
        /// </summary>
        private string ActiveMenuSectionName
        {
            get
            {
                string categoryName = string.Empty;

                categoryName = CategoryList.FirstOrDefault(s => s.Id == _selectedCategoryID)?.Name ?? "";

                return categoryName;
            }
        }

        private string _selectedCategoryID { get; set; } = string.Empty;
        private string _active = "active";
        private string _fullScreenToogle = "horizontal-view";
        private string _fullScreenToogle_icon = "fa-grip-vertical";

        /// <summary>
        /// A parameter set from the parent overwrites any id chosen by a tab click, so the parent's
        /// SelectedCategoryId wins from then on.
        /// </summary>
        protected override Task OnParametersSetAsync()
        {
            _selectedCategoryID = SelectedCategoryId;

            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// First collapses back to the horizontal layout, then records the id locally before
        /// awaiting the parent. This way the clicked tab is marked active even if the parent never
        /// sends the id back.
        /// </summary>
        protected async Task CategorySelected(PDACategoryDto categoryItem)
        {
            ChangeToHorizontalView();
            _selectedCategoryID = categoryItem.Id;
            await OnCategorySelected.InvokeAsync(categoryItem);
        }

        private void ToggleClass()
        {
            // Flips both fields in step: horizontal-view with fa-grip-vertical becomes full-view
            // with fa-angle-up, and a second call turns it back. Both header boxes and the
            // expander element call this on click.
            _fullScreenToogle = _fullScreenToogle == "horizontal-view" ? "full-view" : "horizontal-view";
            _fullScreenToogle_icon = _fullScreenToogle_icon == "fa-grip-vertical" ? "fa-angle-up" : "fa-grip-vertical";
        }

        private void ChangeToHorizontalView()
        {
            _fullScreenToogle = "horizontal-view";
            _fullScreenToogle_icon = "fa-grip-vertical";
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "max-width:820px; margin: 0 auto;");
            builder.AddAttribute(2, ScopeAttribute);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row");
            builder.AddAttribute(5, ScopeAttribute);

            builder.OpenComponent<Blazorise.Div>(6);
            builder.AddComponentParameter(7, "Flex", Blazorise.Flex.JustifyContent.Between);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)RenderMenuNavigation);
            builder.CloseComponent();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "card p-0");
            builder.AddAttribute(11, ScopeAttribute);

            builder.OpenComponent<Blazorise.Tabs>(12);
            builder.AddComponentParameter(13, "Background", Blazorise.Background.Dark);
            builder.AddComponentParameter(14, "SelectedTab", _selectedCategoryID);
            builder.AddComponentParameter(15, "Class", _fullScreenToogle);
            builder.AddAttribute(16, "Items", (RenderFragment)RenderCategoryTabs);
            builder.CloseComponent();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "item-category-nav__full " + _fullScreenToogle);
            builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleClass));
            builder.AddAttribute(20, ScopeAttribute);
            builder.OpenElement(21, "i");
            builder.AddAttribute(22, "class", "fas " + _fullScreenToogle_icon);
            builder.AddAttribute(23, ScopeAttribute);
            builder.CloseElement();
            builder.CloseElement();

            // Closes, in order, the card div, the row div and the outer div opened above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderMenuNavigation(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "menu-nav " + _fullScreenToogle);
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleClass));
            builder.AddAttribute(3, ScopeAttribute);
            builder.OpenComponent<Blazorise.Span>(4);
            builder.AddComponentParameter(5, "TextSize", Blazorise.TextSize.Medium);
            builder.AddComponentParameter(6, "TextColor", Blazorise.TextColor.Light);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(spanBuilder =>
            {
                spanBuilder.OpenComponent<Blazorise.Strong>(8);
                spanBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(strongBuilder => strongBuilder.AddContent(10, Resources.sMenuItems)));
                spanBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "menu-nav");
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleClass));
            builder.AddAttribute(14, ScopeAttribute);
            builder.OpenComponent<Blazorise.Span>(15);
            builder.AddComponentParameter(16, "TextSize", Blazorise.TextSize.Small);
            builder.AddComponentParameter(17, "TextColor", Blazorise.TextColor.Light);
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(spanBuilder =>
            {
                spanBuilder.OpenComponent<Blazorise.Strong>(19);
                spanBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(strongBuilder => strongBuilder.AddContent(21, ActiveMenuSectionName)));
                spanBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Sets the shared _active field before each Tab is built, so only the tab whose Id equals
        /// the selected id gets "active" and every other tab gets an empty class. All tabs reuse
        /// sequence numbers 0 to 6 because they come from one loop.
        /// </summary>
        private void RenderCategoryTabs(RenderTreeBuilder builder)
        {
            foreach (PDACategoryDto categoryItem in CategoryList)
            {
                if (_selectedCategoryID == categoryItem.Id)
                {
                    _active = "active";
                }
                else
                {
                    _active = "";
                }

                builder.OpenComponent<Blazorise.Tab>(0);
                builder.AddComponentParameter(1, "Background", Blazorise.Background.Dark);
                builder.AddComponentParameter(2, "Name", categoryItem.Id);
                builder.AddComponentParameter(3, "Class", _active);
                // The lambda captures this iteration's categoryItem, so each tab reports its own
                // category when clicked.
                builder.AddComponentParameter(4, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => CategorySelected(categoryItem)));
                builder.AddAttribute(5, "ChildContent", (RenderFragment)(tabBuilder => tabBuilder.AddContent(6, categoryItem.Name)));
                builder.CloseComponent();
            }
        }
    }
}
