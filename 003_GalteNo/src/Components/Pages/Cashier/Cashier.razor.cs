/*
 * Lets an authorized user enter a starting balance and open a cashier. The balance is held in
 * _startingBalance through the NumericPicker's two-way binding, and the picker is focused after
 * each render. On save, the initial data, section id and cashier id from the global data service
 * are combined with the balance and the pending transfers table into one server request. Once that
 * request completes, the page navigates to the section tables, and the back button returns to the
 * root page.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Blazorise;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace GalteNo.Components.Pages.Cashier
{
    [Authorize]
    [Route("/cashier")]
    public class Cashier : ComponentBase
    {
        /// <summary>
        /// Set by the reference capture during rendering, so it is already assigned when
        /// OnAfterRenderAsync first runs.
        /// </summary>
        NumericPicker<decimal?> _startingBalancePicker;

        [Inject]
        protected ICustomNavigationManager Navigation { get; set; }

        [Inject]
        private IPylonWebService<string> _pylonCashierWebService { get; set; }

        [Inject]
        protected IGlobalDataService DataTransferService { get; set; }

        /// <summary>
        /// Null until the user enters a value, and sent as null if Save is clicked with the field
        /// empty; the picker is given a Min of 0.
        /// </summary>
        decimal? _startingBalance { get; set; }

        async Task BackButtonPressed()
        {
            await Navigation.NavigateTo("/");
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);

            // Runs after every render, not only the first, so each re-render of this page moves
            // focus back to the balance field.
            await _startingBalancePicker.Focus(true);
        }

        async Task SaveClicked()
        {
            InitialDataDto? initialDataDto = DataTransferService.GetGlobalData().InitialDataDto;

            object transferData = DataTransferService.GetTransferData(true);

            // A value that is not a DataTable becomes null through the as cast; the null-forgiving
            // operator only silences the compiler warning, so null can reach the request
            // arguments.
            System.Data.DataTable pendingTransfersDataTable = (transferData as System.Data.DataTable)!;

            string? cashierId = DataTransferService.GetGlobalData().CashierId;

            string? sectionId = DataTransferService.GetGlobalData().SectionId;

            // Args are positional, in the order initial data, section id, balance, pending
            // transfers and cashier id; reordering the array changes which value lands in each
            // slot of the request.
            var request = new GalteNo.Shared.Dtos.Server.ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "PDAOpenCashier",
                Args = new object[] { initialDataDto, sectionId, _startingBalance, pendingTransfersDataTable, cashierId }
            };
            await _pylonCashierWebService.ServerRequest(request, default, true, true, false);

            // Reached only if ServerRequest returns without throwing; an exception skips this
            // navigation and leaves the user on this page.
            await Navigation.NavigateTo("/sectionTables");
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InfoBar>(0);
            builder.AddComponentParameter(1, "Title", StringResources.sCashier);
            builder.AddComponentParameter(2, "IsBackButtonVisible", true);
            builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n\n\n");

            builder.OpenComponent<Div>(5);
            builder.AddComponentParameter(6, "Class", "cashier-container");
            builder.AddComponentParameter(7, "Flex", Flex.JustifyContent.Start);
            builder.AddComponentParameter(8, "Margin", Margin.Is1.FromTop);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(containerBuilder =>
            {
                containerBuilder.OpenComponent<Div>(10);
                containerBuilder.AddComponentParameter(11, "Padding", Padding.Is2);
                containerBuilder.AddComponentParameter(12, "Flex", Flex.Grow.Is1);
                containerBuilder.AddAttribute(13, "ChildContent", (RenderFragment)(innerBuilder =>
                {
                    innerBuilder.OpenComponent<Field>(14);
                    innerBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(fieldBuilder =>
                    {
                        fieldBuilder.OpenComponent<FieldLabel>(16);
                        fieldBuilder.AddComponentParameter(17, "TextColor", TextColor.Success);
                        fieldBuilder.AddComponentParameter(18, "Class", "field-label--name");
                        fieldBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(labelBuilder =>
                        {
                            labelBuilder.AddContent(20, StringResources.sStartingBalance);
                        }));
                        fieldBuilder.CloseComponent();
                        fieldBuilder.AddMarkupContent(21, "\n            ");

                        fieldBuilder.OpenComponent<NumericPicker<decimal?>>(22);
                        fieldBuilder.AddComponentParameter(23, "Background", Background.Light);
                        fieldBuilder.AddComponentParameter(24, "TextColor", TextColor.Primary);
                        fieldBuilder.AddComponentParameter(25, "Min", (decimal?)0m);
                        fieldBuilder.AddComponentParameter(26, "CurrencySymbol", "€");
                        fieldBuilder.AddComponentParameter(27, "Decimals", 2);
                        fieldBuilder.AddComponentParameter(28, "Placeholder", "0.00");
                        fieldBuilder.AddComponentParameter(29, "Value", _startingBalance);
                        // ValueChanged writes the new value back, and ValueExpression names the
                        // bound member; Blazor two-way binding needs this pair. For example,
                        // typing 12.5 sets _startingBalance to 12.5, which the picker shows with
                        // two decimals as 12.50.
                        fieldBuilder.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value =>
                        {
                            _startingBalance = value;
                        }));
                        fieldBuilder.AddComponentParameter(31, "ValueExpression", (Expression<Func<decimal?>>)(() => _startingBalance));
                        fieldBuilder.AddComponentReferenceCapture(32, reference => _startingBalancePicker = (NumericPicker<decimal?>)reference);
                        fieldBuilder.CloseComponent();
                    }));
                    innerBuilder.CloseComponent();
                }));
                containerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(33, "\n\n ");

            builder.OpenComponent<Button>(34);
            builder.AddComponentParameter(35, "Class", "cashier-btn-save");
            builder.AddComponentParameter(36, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, SaveClicked));
            builder.AddAttribute(37, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.AddContent(38, StringResources.sSave);
            }));
            builder.CloseComponent();
        }
    }
}
