/*
 * Renders one step of a split payment: a heading with the unpaid amount, an amount picker, and
 * rows of buttons for cash, card and bank-account payment methods. Each time parameters arrive,
 * the incoming method list is split by type into three lists and the picker is reset to the
 * split's AmountToPay. Picker edits pass through OnPaymentValueChanged into _currentPayment, which
 * is forced to UnpaidAmount on the last payment. A button click writes that amount into the shared
 * SplitPaymentViewModel as AmountPaid, attaches the view model to the chosen method and raises
 * OnPaymentMethodClicked to the parent.
 */
using Blazorise;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using GalteNo.Shared.ViewModels.Payments;

namespace GalteNo.Components
{
    public class Payment : ComponentBase
    {
        /// <summary>
        /// The split this panel pays into. Its AmountToPay seeds the picker on every parameter set,
        /// its IsLastPayment changes how edits are handled, and a click writes AmountPaid into this
        /// same instance, so the parent's object is changed directly.
        /// </summary>
        [Parameter]
        public SplitPaymentViewModel SplitPaymentViewModel { get; set; } = new SplitPaymentViewModel();

        /// <summary>
        /// Source of all buttons. It is filtered into the three per-type lists on each parameter
        /// set, though the bank section reads this list directly.
        /// </summary>
        [Parameter]
        public List<PaymentMethodViewModel> PaymentMethodViewModelList { get; set; } = new List<PaymentMethodViewModel>();

        /// <summary>
        /// Receives the clicked method with SplitPaymentViewModel attached and AmountPaid already
        /// set from the picker.
        /// </summary>
        [Parameter]
        public EventCallback<PaymentMethodViewModel> OnPaymentMethodClicked { get; set; }

        /// <summary>
        /// Shown in the heading, used as the picker's Max, and copied into the picker on the last
        /// payment. When null, the heading shows only the icon and Max is null.
        /// </summary>
        [Parameter]
        public decimal? UnpaidAmount { get; set; }

        /// <summary>
        /// These three lists are rebuilt in OnParametersSetAsync. Their Count decides whether each
        /// section's icon is drawn.
        /// </summary>
        private List<PaymentMethodViewModel> _bankAccountPaymentMethods = new List<PaymentMethodViewModel>();
        private List<PaymentMethodViewModel> _cashPaymentMethods = new List<PaymentMethodViewModel>();
        private List<PaymentMethodViewModel> _cardPaymentMethods = new List<PaymentMethodViewModel>();

        /// <summary>
        /// Amount currently shown in the picker and later copied to AmountPaid. It is reset on
        /// every parameter set, so a re-render with new parameters replaces any value typed since.
        /// </summary>
        private decimal? _currentPayment { get; set; }

        /// <summary>
        /// Runs after each parameter assignment, so the lists always follow the latest
        /// PaymentMethodViewModelList. For example, [Cash A, Card B, Cash C] gives cash [A, C],
        /// card [B] and an empty bank list.
        /// </summary>
        protected override Task OnParametersSetAsync()
        {
            _bankAccountPaymentMethods = PaymentMethodViewModelList.Where(paymentMethod => paymentMethod.Type == Shared.ViewModels.Payments.PaymentMethodType.BankAccount).ToList();
            _cashPaymentMethods = PaymentMethodViewModelList.Where(paymentMethod => paymentMethod.Type == Shared.ViewModels.Payments.PaymentMethodType.Cash).ToList();
            _cardPaymentMethods = PaymentMethodViewModelList.Where(paymentMethod => paymentMethod.Type == Shared.ViewModels.Payments.PaymentMethodType.Card).ToList();
            _currentPayment = SplitPaymentViewModel.AmountToPay;

            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// AmountPaid is set before the callback is invoked, so the parent's handler reads the
        /// picker's current value. selectedPaymentMethod is an element of the parent's list, so
        /// attaching the view model changes the parent's object too.
        /// </summary>
        private async Task PaymentMethodClicked(PaymentMethodViewModel selectedPaymentMethod)
        {
            SplitPaymentViewModel.AmountPaid = _currentPayment;
            selectedPaymentMethod.SplitPaymentViewModel = SplitPaymentViewModel;
            await OnPaymentMethodClicked.InvokeAsync(selectedPaymentMethod);
        }

        /// <summary>
        /// On the last payment the typed value is ignored. For example, with UnpaidAmount 30.00 and
        /// 10 typed, _currentPayment becomes 30.00. Because the callback is created with this
        /// component as receiver, the component re-renders afterwards and the picker shows the
        /// forced value again.
        /// </summary>
        private void OnPaymentValueChanged(decimal? newValue)
        {
            if(SplitPaymentViewModel.IsLastPayment)
            {
                _currentPayment = UnpaidAmount;
                return;
            }

            // Otherwise the value is taken as typed. The picker's Min of 0 and Max of UnpaidAmount
            // are the only bounds on it.
            _currentPayment = newValue;
        }

        /// <summary>
        /// The tree is built by hand with constant sequence numbers so the renderer can match
        /// frames between renders. Numbers must stay unique and increase in source order. Inside
        /// the loops the same numbers repeat for each item, which is allowed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Div>(0);
            builder.AddComponentParameter(1, "Flex", Flex.JustifyContent.Center.AlignItems.Center);
            builder.AddComponentParameter(2, "Margin", Margin.IsAuto.OnX.Is3.FromTop);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenComponent<Heading>(4);
                headerBuilder.AddComponentParameter(5, "TextColor", TextColor.Primary);
                headerBuilder.AddComponentParameter(6, "Size", HeadingSize.Is1);
                headerBuilder.AddComponentParameter(7, "TextWeight", TextWeight.Light);
                headerBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(headingBuilder =>
                {
                    // The "0.00" format always gives two decimals, for example 12.5 becomes
                    // "12.50". The decimal separator follows the current culture.
                    headingBuilder.AddContent(9, UnpaidAmount?.ToString("0.00"));
                    headingBuilder.AddContent(10, " ");
                    headingBuilder.OpenComponent<Icon>(11);
                    headingBuilder.AddComponentParameter(12, "IconSize", (IconSize?)IconSize.ExtraSmall);
                    headingBuilder.AddComponentParameter(13, "Class", "icon-size");
                    headingBuilder.AddComponentParameter(14, "Name", (object)IconName.Dollar);
                    headingBuilder.CloseComponent();
                }));
                headerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\n\n \n");

            builder.OpenComponent<Div>(16);
            builder.AddComponentParameter(17, "Flex", Flex.JustifyContent.Center);
            builder.AddComponentParameter(18, "Margin", Margin.IsAuto.OnX);
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(totalBuilder =>
            {
                totalBuilder.OpenComponent<Paragraph>(20);
                totalBuilder.AddComponentParameter(21, "Margin", Margin.Is1.OnY);
                totalBuilder.AddComponentParameter(22, "TextAlignment", TextAlignment.Center);
                totalBuilder.AddComponentParameter(23, "Style", "color:gray;");
                totalBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(paragraphBuilder =>
                {
                    paragraphBuilder.AddContent(25, Resources.sTotalDuePayment);
                }));
                totalBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(26, " \n\n\n");

            builder.OpenComponent<Div>(27);
            builder.AddComponentParameter(28, "Flex", Flex.JustifyContent.Start);
            builder.AddComponentParameter(29, "Margin", Margin.Is1.FromTop);
            builder.AddAttribute(30, "ChildContent", (RenderFragment)(amountBuilder =>
            {
                amountBuilder.OpenComponent<Div>(31);
                amountBuilder.AddComponentParameter(32, "Padding", Padding.Is2);
                amountBuilder.AddComponentParameter(33, "Flex", Flex.Grow.Is1);
                amountBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(containerBuilder =>
                {
                    containerBuilder.OpenComponent<Field>(35);
                    containerBuilder.AddAttribute(36, "ChildContent", (RenderFragment)(fieldBuilder =>
                    {
                        fieldBuilder.OpenComponent<FieldLabel>(37);
                        fieldBuilder.AddComponentParameter(38, "Class", "field-label--name");
                        fieldBuilder.AddComponentParameter(39, "TextColor", TextColor.Success);
                        fieldBuilder.AddAttribute(40, "ChildContent", (RenderFragment)(labelBuilder =>
                        {
                            labelBuilder.AddContent(41, Resources.sPayment);
                        }));
                        fieldBuilder.CloseComponent();
                        fieldBuilder.AddMarkupContent(42, "\n            ");
                        // ValueChanged is wired to OnPaymentValueChanged instead of assigning
                        // _currentPayment directly, so the last-payment override runs on every
                        // edit.
                        fieldBuilder.OpenComponent<NumericPicker<decimal?>>(43);
                        fieldBuilder.AddComponentParameter(44, "Background", Background.Light);
                        fieldBuilder.AddComponentParameter(45, "TextColor", TextColor.Primary);
                        // The picker's lower bound is zero. The upper bound is whatever is still
                        // unpaid.
                        fieldBuilder.AddComponentParameter(46, "Min", (decimal?)0m);
                        fieldBuilder.AddComponentParameter(47, "Max", UnpaidAmount);
                        fieldBuilder.AddComponentParameter(48, "Value", _currentPayment);
                        fieldBuilder.AddComponentParameter(49, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, newValue => OnPaymentValueChanged(newValue)));
                        // The currency symbol is fixed and two decimals are shown, matching the
                        // heading's format.
                        fieldBuilder.AddComponentParameter(50, "CurrencySymbol", "€");
                        fieldBuilder.AddComponentParameter(51, "Decimals", 2);
                        fieldBuilder.CloseComponent();
                    }));
                    containerBuilder.CloseComponent();
                }));
                amountBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(52, "\n\n");

            builder.OpenComponent<Div>(53);
            builder.AddComponentParameter(54, "Padding", Padding.Is2);
            builder.AddAttribute(55, "ChildContent", (RenderFragment)(cashBuilder =>
            {
                // The icon appears only when at least one cash method exists. The grid below is
                // rendered even when the list is empty.
                if (_cashPaymentMethods.Count > 0)
                {
                    cashBuilder.OpenComponent<Icon>(56);
                    cashBuilder.AddComponentParameter(57, "Name", (object)IconName.Dollar);
                    cashBuilder.AddComponentParameter(58, "TextColor", TextColor.Primary);
                    cashBuilder.AddComponentParameter(59, "IconSize", (IconSize?)IconSize.Large);
                    cashBuilder.AddComponentParameter(60, "Class", "margin-bottom");
                    cashBuilder.CloseComponent();
                }
                cashBuilder.OpenComponent<Grid>(61);
                cashBuilder.AddComponentParameter(62, "Class", "payment-grid--container");
                cashBuilder.AddComponentParameter(63, "Gap", Gap.Is1);
                cashBuilder.AddAttribute(64, "ChildContent", (RenderFragment)(gridBuilder =>
                {
                    foreach (var paymentMethod in _cashPaymentMethods)
                    {
                        // Methods flagged as self-consumption or room charge get no button here.
                        // They still count toward the icon check above, so the icon can show over
                        // an empty grid.
                        if (paymentMethod.Type == Shared.ViewModels.Payments.PaymentMethodType.Cash && !paymentMethod.IsSelfConsumption && !paymentMethod.IsRoomCharge)
                        {
                            gridBuilder.OpenComponent<Button>(65);
                            gridBuilder.AddComponentParameter(66, "TextColor", TextColor.White);
                            gridBuilder.AddComponentParameter(67, "Background", Background.Success);
                            // A disabled method is still rendered, but its button cannot be
                            // clicked.
                            gridBuilder.AddComponentParameter(68, "Disabled", paymentMethod.IsDisabled);
                            // The lambda captures the foreach variable, which C# scopes per
                            // iteration, so each button passes its own method to
                            // PaymentMethodClicked.
                            gridBuilder.AddComponentParameter(69, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => PaymentMethodClicked(paymentMethod)));
                            gridBuilder.AddAttribute(70, "ChildContent", (RenderFragment)(buttonBuilder =>
                            {
                                buttonBuilder.AddContent(71, paymentMethod.Name);
                            }));
                            gridBuilder.CloseComponent();
                        }
                    }
                }));
                cashBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(72, "\n");

            builder.OpenComponent<Div>(73);
            builder.AddComponentParameter(74, "Padding", Padding.Is2);
            builder.AddAttribute(75, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                // Same pattern as the cash section, with its own icon and button sequence numbers.
                if (_cardPaymentMethods.Count > 0)
                {
                    cardBuilder.OpenComponent<Icon>(76);
                    cardBuilder.AddComponentParameter(77, "Name", (object)IconName.CreditCard);
                    cardBuilder.AddComponentParameter(78, "TextColor", TextColor.Primary);
                    cardBuilder.AddComponentParameter(79, "IconSize", (IconSize?)IconSize.Large);
                    cardBuilder.AddComponentParameter(80, "Class", "margin-bottom");
                    cardBuilder.CloseComponent();
                }
                cardBuilder.OpenComponent<Grid>(81);
                cardBuilder.AddComponentParameter(82, "Class", "payment-grid--container");
                cardBuilder.AddComponentParameter(83, "Gap", Gap.Is1);
                cardBuilder.AddAttribute(84, "ChildContent", (RenderFragment)(gridBuilder =>
                {
                    foreach (var paymentMethod in _cardPaymentMethods)
                    {
                        if (paymentMethod.Type == Shared.ViewModels.Payments.PaymentMethodType.Card && !paymentMethod.IsSelfConsumption && !paymentMethod.IsRoomCharge)
                        {
                            gridBuilder.OpenComponent<Button>(85);
                            gridBuilder.AddComponentParameter(86, "TextColor", TextColor.White);
                            // Card buttons get their colour from a CSS class rather than the
                            // Background parameter used by the other sections.
                            gridBuilder.AddComponentParameter(87, "Class", "background-cyan");
                            gridBuilder.AddComponentParameter(88, "Disabled", paymentMethod.IsDisabled);
                            gridBuilder.AddComponentParameter(89, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => PaymentMethodClicked(paymentMethod)));
                            gridBuilder.AddAttribute(90, "ChildContent", (RenderFragment)(buttonBuilder =>
                            {
                                buttonBuilder.AddContent(91, paymentMethod.Name);
                            }));
                            gridBuilder.CloseComponent();
                        }
                    }
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(92, "\n");

            builder.OpenComponent<Div>(93);
            builder.AddComponentParameter(94, "Class", "split-payment--padding");
            builder.AddComponentParameter(95, "Padding", Padding.Is2);
            builder.AddAttribute(96, "ChildContent", (RenderFragment)(bankBuilder =>
            {
                // The icon check uses the filtered bank list, while the grid below loops over the
                // full list.
                if (_bankAccountPaymentMethods.Count > 0)
                {
                    bankBuilder.OpenComponent<Icon>(97);
                    bankBuilder.AddComponentParameter(98, "Name", (object)IconName.Building);
                    bankBuilder.AddComponentParameter(99, "TextColor", TextColor.Primary);
                    bankBuilder.AddComponentParameter(100, "IconSize", (IconSize?)IconSize.Large);
                    bankBuilder.AddComponentParameter(101, "Class", "margin-bottom");
                    bankBuilder.CloseComponent();
                }
                bankBuilder.OpenComponent<Grid>(102);
                bankBuilder.AddComponentParameter(103, "Class", "payment-grid--container");
                bankBuilder.AddComponentParameter(104, "Gap", Gap.Is1);
                bankBuilder.AddAttribute(105, "ChildContent", (RenderFragment)(gridBuilder =>
                {
                    // Iterating the full list and filtering on Type here yields the same methods
                    // as _bankAccountPaymentMethods, minus self-consumption and room-charge
                    // entries.
                    foreach (var paymentMethod in PaymentMethodViewModelList)
                    {
                        if (paymentMethod.Type == Shared.ViewModels.Payments.PaymentMethodType.BankAccount && !paymentMethod.IsSelfConsumption && !paymentMethod.IsRoomCharge)
                        {
                            gridBuilder.OpenComponent<Button>(106);
                            gridBuilder.AddComponentParameter(107, "Background", Background.Light);
                            gridBuilder.AddComponentParameter(108, "TextColor", TextColor.Success);
                            gridBuilder.AddComponentParameter(109, "Disabled", paymentMethod.IsDisabled);
                            // Clicking a bank button follows the same path as cash and card: the
                            // amount is copied, the view model is attached and the parent callback
                            // fires.
                            gridBuilder.AddComponentParameter(110, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => PaymentMethodClicked(paymentMethod)));
                            gridBuilder.AddAttribute(111, "ChildContent", (RenderFragment)(buttonBuilder =>
                            {
                                buttonBuilder.AddContent(112, paymentMethod.Name);
                            }));
                            gridBuilder.CloseComponent();
                        }
                    }
                }));
                bankBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
