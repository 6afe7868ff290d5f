/*
 * Renders one menu item as a card with a placeholder image, its name, its price followed by a euro
 * icon, and minus and plus controls around the current quantity. The card never keeps its own
 * count: CalculateQuantity works it out again from the parent's CurrentPDAOrderEntry when
 * parameters are set and again after each plus or minus callback returns. The parent owns the
 * order lines and changes them in its OnQuantityPlus and OnQuantityMinus handlers, and the card
 * only reads them back. The derived quantity also chooses the CSS class that highlights the card.
 */
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GalteNo.Components
{
    public class Item : ComponentBase
    {
        /// <summary>
        /// Every card shows this same image, and the value goes unchanged into the CardImage
        /// Source.
        /// </summary>
        private const string PlaceholderImageUrl = "https://images.unsplash.com/photo-1588315029754-2dd089d39a1a?q=80&w=3871&auto=format&fit=crop&ixlib=rb-4.0.3&ixid=M3wxMjA3fDB8MHxwaG90by1wYWdlfHx8fGVufDB8fHx8fA%3D%3D";

        [Parameter]
        public ItemViewModel ItemViewModel { get; set; }

        [Parameter]
        public PDAOrderEntryViewModel CurrentPDAOrderEntry { get; set; }

        [Parameter]
        public Blazorise.Background BackgroundColor { get; set; }

        [Parameter]
        public EventCallback<ItemViewModel> OnQuantityPlus { get; set; }

        [Parameter]
        public EventCallback<ItemViewModel> OnQuantityMinus { get; set; }

        [Parameter]
        public bool UseItemList { get; set; } = false;

        private string _cardClass;
        private string _listCardClass;
        /// <summary>
        /// Written only by CalculateQuantity. The highlight rules and the quantity text read it
        /// after that method has run.
        /// </summary>
        private decimal? _itemQuantity;

        /// <summary>
        /// Runs each time the parent supplies parameters, so the highlight follows the order lines
        /// even when they change somewhere other than this card. Example: matching lines totalling
        /// 2 give "item-selected", and no matching lines sum to 0, which is below 1 and gives
        /// "no-item-selected".
        /// </summary>
        protected override Task OnParametersSetAsync()
        {
            int quantity = 1; // it's quantities

            // Must run before the comparison below, or the class would be chosen from the quantity
            // left over from the previous parameter set.
            CalculateQuantity();

            if (_itemQuantity >= quantity)
            {
                _cardClass = "card-item__container item-selected";
            }
            else
            {
                _cardClass = "card-item__container no-item-selected";
            }

            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// Bound to the plus icon. The parent's handler is awaited first so that the recount below
        /// sees the order lines it changed. The click callback has this component as its receiver,
        /// so the card renders again once this method finishes and shows the new count.
        /// </summary>
        public async Task AddQuantity()
        {
            await OnQuantityPlus.InvokeAsync(ItemViewModel);
            CalculateQuantity();

            if (_itemQuantity >= 0)
            {
                _cardClass = "card-item__container item-selected";
            }
        }

        public async Task MinusQuantity()
        {
            int quantity = 1; // it's quantities
            // Same order as AddQuantity: the parent changes the lines first, and only then is the
            // quantity recounted from them.
            await OnQuantityMinus.InvokeAsync(ItemViewModel);
            CalculateQuantity();

            // A result below 1 clears the highlight here; a result of 1 or more leaves the class
            // as it was until OnParametersSetAsync recomputes it. Example: going from 1 to 0 sets
            // "no-item-selected", while going from 2 to 1 does not change the class in this
            // method.
            if (_itemQuantity < quantity)
            {
                _cardClass = "card-item__container no-item-selected";
            }
        }

        /// <summary>
        /// Adds AQty over the order lines whose Color is 0 and whose ItemID equals this card's item
        /// Id, and lines with any other Color are left out. Example: lines for this item of 2 and 1
        /// with Color 0 and 5 with Color 1 give 3. With no matching lines the sum is 0.
        /// CurrentPDAOrderEntry and its OrderLines must be set before any call.
        /// </summary>
        private void CalculateQuantity()
        {
            _itemQuantity = CurrentPDAOrderEntry.OrderLines
                                .Where(x => x.Color == 0 && x.ItemID.Equals(ItemViewModel.Id))
                                .Sum(x => x.AQty);
        }

        /// <summary>
        /// Builds the tree by hand with fixed sequence numbers. The diff pairs frames by these
        /// numbers, so each one must stay tied to the same frame across renders, and new frames
        /// need new numbers. The nested lambdas continue this method's count, while RenderCardBody
        /// and RenderQuantityControls are separate fragments that start again at 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.OpenComponent<Blazorise.Card>(1);
            builder.AddComponentParameter(2, "Margin", Blazorise.Margin.Is1.OnY);
            builder.AddComponentParameter(3, "WhiteText", true);
            // UseItemList only chooses which of the two class fields is passed to the Card.
            builder.AddComponentParameter(4, "Class", UseItemList ? _listCardClass : _cardClass);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<Blazorise.Div>(6);
                cardBuilder.AddComponentParameter(7, "Class", "card-item__image-container");
                cardBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(imageBuilder =>
                {
                    imageBuilder.OpenComponent<Blazorise.CardImage>(9);
                    imageBuilder.AddComponentParameter(10, "id", "cbDesc");
                    imageBuilder.AddComponentParameter(11, "Class", "card-image");
                    imageBuilder.AddComponentParameter(12, "Source", PlaceholderImageUrl);
                    imageBuilder.AddComponentParameter(13, "Alt", "Placeholder image");
                    imageBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();

                cardBuilder.OpenComponent<Blazorise.CardBody>(14);
                cardBuilder.AddComponentParameter(15, "TextColor", Blazorise.TextColor.Primary);
                cardBuilder.AddComponentParameter(16, "Background", Blazorise.Background.Dark);
                cardBuilder.AddComponentParameter(17, "Class", "card-body__item");
                cardBuilder.AddAttribute(18, "ChildContent", (RenderFragment)RenderCardBody);
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void RenderCardBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Blazorise.CardTitle>(0);
            builder.AddComponentParameter(1, "Size", (int?)4);
            builder.AddComponentParameter(2, "Margin", Blazorise.Margin.Is1.FromBottom);
            builder.AddComponentParameter(3, "TextWeight", Blazorise.TextWeight.Light);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.OpenComponent<Blazorise.Div>(5);
                titleBuilder.AddComponentParameter(6, "Flex", Blazorise.Flex.JustifyContent.Center);
                titleBuilder.AddComponentParameter(7, "Style", "margin-top:1px");
                titleBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(flexBuilder =>
                {
                    flexBuilder.OpenComponent<Blazorise.Div>(9);
                    flexBuilder.AddComponentParameter(10, "Padding", Blazorise.Padding.Is0);
                    flexBuilder.AddComponentParameter(11, "Class", "card-item-title");
                    flexBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(nameBuilder => nameBuilder.AddContent(13, ItemViewModel.Name)));
                    flexBuilder.CloseComponent();
                }));
                titleBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Blazorise.CardText>(14);
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.OpenComponent<Blazorise.Div>(16);
                textBuilder.AddComponentParameter(17, "Flex", Blazorise.Flex.JustifyContent.Center);
                textBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(flexBuilder =>
                {
                    flexBuilder.OpenComponent<Blazorise.Div>(19);
                    flexBuilder.AddComponentParameter(20, "Padding", Blazorise.Padding.Is0);
                    flexBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(priceBuilder =>
                    {
                        // The price is written with AddContent's default formatting and then a
                        // space and the euro icon. No currency format is applied here.
                        priceBuilder.AddContent(22, ItemViewModel.Price);
                        priceBuilder.AddContent(23, " ");
                        priceBuilder.OpenComponent<Blazorise.Icon>(24);
                        priceBuilder.AddComponentParameter(25, "Name", Blazorise.IconName.Euro);
                        priceBuilder.CloseComponent();
                    }));
                    flexBuilder.CloseComponent();
                }));
                textBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Blazorise.Div>(26);
            builder.AddComponentParameter(27, "Flex", Blazorise.Flex.JustifyContent.Center);
            builder.AddComponentParameter(28, "Margin", Blazorise.Margin.Is1.FromTop);
            builder.AddComponentParameter(29, "Class", "product-item--container");
            builder.AddAttribute(30, "ChildContent", (RenderFragment)RenderQuantityControls);
            builder.CloseComponent();
        }

        private void RenderQuantityControls(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Blazorise.Div>(0);
            builder.AddComponentParameter(1, "Padding", Blazorise.Padding.Is0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(minusBuilder =>
            {
                minusBuilder.OpenElement(3, "i");
                minusBuilder.AddAttribute(4, "class", "fas fa-minus fa-2x product-item product-item--minus");
                // An EventCallback with this component as receiver, so the card renders again
                // after MinusQuantity completes.
                minusBuilder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MinusQuantity));
                minusBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Blazorise.Div>(6);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(quantityBuilder =>
            {
                quantityBuilder.OpenComponent<Blazorise.Div>(8);
                quantityBuilder.AddComponentParameter(9, "TextColor", Blazorise.TextColor.Primary);
                quantityBuilder.AddComponentParameter(10, "Class", "product-item--quantity");
                quantityBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(valueBuilder =>
                    valueBuilder.AddContent(12, Convert.ToDecimal(_itemQuantity).ToString("0"))));
                quantityBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Blazorise.Div>(13);
            builder.AddComponentParameter(14, "Padding", Blazorise.Padding.Is0);
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(plusBuilder =>
            {
                plusBuilder.OpenElement(16, "i");
                plusBuilder.AddAttribute(17, "class", "fas fa-plus fa-2x product-item product-item--plus");
                plusBuilder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddQuantity));
                plusBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
