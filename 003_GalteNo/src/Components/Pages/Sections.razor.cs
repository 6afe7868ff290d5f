/*
 * The page sits at the root route and shows one card per section for a signed-in user, then sends
 * them to the cashier or table page for the section they pick. On first load it takes the initial
 * setup data from shared global state, or from the local repository when global state has none. It
 * then asks the server for the summary of each configured section and renders the results as
 * cards. A card click reads that same setup data to request the section's categories, sets up the
 * section's actions, and asks the server whether a cashier must be opened before choosing where to
 * navigate. Global data carries the section id, cashier id, section list and transfer data to the
 * pages that follow.
 */
using Blazorise;
using GalteNo.Auth.Providers;
using GalteNo.Models.Extensions;
using GalteNo.Repositories.Contracts;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Sections;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Actions;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace GalteNo.Components.Pages
{
    /// <summary>
    /// Unauthenticated users cannot reach this root page.
    /// </summary>
    [Authorize]
    [Route("/")]
    public class Sections : ComponentBase
    {
        /// <summary>
        /// Starts empty, so any render before initialization finishes shows only the info bar. It
        /// is replaced as a whole on a successful section request.
        /// </summary>
        private List<SectionViewModel> _sections = new List<SectionViewModel>();
        /// <summary>
        /// Set in OnInitializedAsync and read by CardClicked. It stays null when initialization
        /// stops early because no setup data is found.
        /// </summary>
        private InitialDataDto _initialDataDto;
        private string _pageTitle = StringResources.sSections;

        /// <summary>
        /// Each server service is typed by the shape of the Data its response carries; this one
        /// returns the section summaries.
        /// </summary>
        [Inject]
        private IPylonWebService<List<SectionDto>> _pylonWebService { get; set; }
        /// <summary>
        /// Returns the categories and items for one section.
        /// </summary>
        [Inject]
        private IPylonWebService<List<PDACategoryDto>> _pylonItemsWebService { get; set; }
        /// <summary>
        /// Returns a tuple: Item1 is a table handed to the cashier page, Item2 says whether a
        /// cashier must be opened, and Item3 is the cashier id.
        /// </summary>
        [Inject]
        private IPylonWebService<Tuple<System.Data.DataTable, bool, string>> _pylonCashierNewWebService { get; set; }
        [Inject]
        protected IMessageNotificationService NotificationService { get; set; }
        [Inject]
        protected ICustomNavigationManager Navigation { get; set; }
        [Inject]
        protected IGlobalDataService DataTransferService { get; set; }
        [Inject]
        protected AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        /// <summary>
        /// Fallback source for the setup data when global state does not hold it yet.
        /// </summary>
        [Inject]
        private IRepository<Models.Entities.InitialDataModel> _initialDataRepository { get; set; }
        /// <summary>
        /// Created during initialization if needed and torn down by the back button.
        /// </summary>
        [Inject]
        private ISignalRHubService _signalRHubService { get; set; }
        /// <summary>
        /// Receives the chosen section's actions on each card click.
        /// </summary>
        [Inject]
        private IPdaActionManagerService PdaActionManagerService { get; set; }

        /// <summary>
        /// Loads setup data, checks the section list, ensures the hub connection, then fetches
        /// section summaries. Each failure path returns early or logs out, and the remaining steps
        /// are skipped.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Global data is shared across pages, so setup data loaded once is reused on later
            // visits.
            var globalData = DataTransferService.GetGlobalData();
            _initialDataDto = globalData.InitialDataDto;

            if (_initialDataDto == null)
            {
                // The repository result is converted and written back into global data, so the
                // next visit skips this lookup.
                var initialDataModel = await _initialDataRepository.GetFirstOrDefaultAsync();

                if (initialDataModel == null)
                {
                    // Without setup data nothing on the page can work, so the user is told and
                    // logged out. The cast expects the registered provider to be
                    // ExternalAuthStateProvider.
                    await NotificationService.ShowErrorMessage(StringResources.sFailedToGetInitialData ?? "");
                    ((ExternalAuthStateProvider)AuthenticationStateProvider).Logout();
                    return;
                }
                globalData.InitialDataDto = initialDataModel.ToInitialDataDto();
                _initialDataDto = globalData.InitialDataDto;
            }

            // These ids are the only argument of the section request below.
            var sectionIDSectionIDList = _initialDataDto.SectionIDList;
            // A null or empty list shows an error but does not log out. The page then stays with
            // no cards.
            if (sectionIDSectionIDList == null || sectionIDSectionIDList.Count == 0)
            {
                await NotificationService.ShowErrorMessage(StringResources.sFailedToGetSEctionSEtup);
                return;
            }

            // The check keeps a re-entered page from setting up the hub a second time.
            if (!_signalRHubService.IsCreated())
            {
                await _signalRHubService.InitializeHub();
            }

            var serverRequestDto = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetSections",
                Args = new object[] { sectionIDSectionIDList }
            };

            // Success decides the outcome: a failed request logs the user out instead of showing
            // an error.
            var response = await _pylonWebService.ServerRequest(serverRequestDto);

            if (response.Success)
            {
                // A successful response with null Data still yields an empty list. The list is
                // also published to global data for other pages.
                _sections = response.Data?.ToSectionModelList() ?? new List<SectionViewModel>();
                DataTransferService.SetSectionData(_sections);
            }
            else
            {
                ((ExternalAuthStateProvider)AuthenticationStateProvider).Logout();
            }
        }
        /// <summary>
        /// The hub connection is closed before logout, so it is not left open after the user
        /// leaves.
        /// </summary>
        private async Task BackButtonPressed()
        {
            await _signalRHubService.DestroyHubConnection();
            ((ExternalAuthStateProvider)AuthenticationStateProvider).Logout();
        }
        /// <summary>
        /// Called from a card with that section's id. It runs two server requests in order and
        /// navigates only if the second one succeeds.
        /// </summary>
        private async Task CardClicked(string sectionID)
        {
            // The section id is stored before any request, so it stays set even if the requests
            // below fail.
            DataTransferService.GetGlobalData().SectionId = sectionID;
            // The first setup entry whose SectionId matches exactly is used.
            var sectionSetup = _initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(sectionID));
           
            var priceListId = string.Empty;
            // The default price list takes priority and the series price list is used only when
            // the default is null or empty. For example, a DefaultPriceListId of "" with a
            // DefaultSeriesPriceListId of "P2" gives "P2", while "P1" gives "P1".
            if (string.IsNullOrEmpty(sectionSetup.DefaultPriceListId))
                priceListId = sectionSetup.DefaultSeriesPriceListId;
            else
                priceListId = sectionSetup.DefaultPriceListId;

            // The arguments are positional, so their order must match what the server operation
            // expects. They mix section setup fields with values from the role and restaurant
            // parameters.
            var serverRequestDto = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetCategoriesAndItems",
                Args = new object[] { sectionID, _initialDataDto.PDARoleId, sectionSetup.BUId, sectionSetup.CategoryId, priceListId, sectionSetup.RequiredBU, _initialDataDto.RestaurantParams.ForbidItemSell, sectionSetup.DefaultRestDcsrTypeId }
            };

            var response = await _pylonItemsWebService.ServerRequest(serverRequestDto);

            if (response.Success)
            {
                // Categories are kept on the setup entry found above. A failed request leaves that
                // entry as it was and does not stop the flow.
                sectionSetup.PDACategories = response.Data;
            }

            // The request variable is reused. This request sends the whole setup DTO along with
            // the section id.
            serverRequestDto = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "PDAShouldOpenCashier",
                Args = new object[] { _initialDataDto, sectionID }
            };

            var shouldOpenCashierResponse = await _pylonCashierNewWebService.ServerRequest(serverRequestDto);

            // A failed request leaves the user on this page with no message, and actions are not
            // initialized.
            if (shouldOpenCashierResponse.Success)
            {
                // Only actions whose RsssID equals the clicked section id are passed to the action
                // manager.
                var sectionActions = _initialDataDto.PdaRestActionsList.Where(s => s.RsssID.Equals(sectionID)).ToList();
                PdaActionManagerService.InitializeActions(sectionActions);
                var shouldOpenCashier = shouldOpenCashierResponse.Data.Item2;
                var cashierId = shouldOpenCashierResponse.Data.Item3;

                // The cashier id is stored whether or not a cashier has to be opened.
                DataTransferService.GetGlobalData().CashierId = cashierId;
                if (shouldOpenCashier)
                {
                    // The table is handed to the cashier page through transfer data before
                    // navigating there.
                    DataTransferService.SetTransferData(shouldOpenCashierResponse.Data.Item1);
                    await Navigation.NavigateTo("/cashier");
                }
                else
                {
                    await Navigation.NavigateTo("/sectionTables");
                }
            }
        }

        /// <summary>
        /// The render tree is built by hand. Sequence numbers are fixed per source position so
        /// Blazor's diffing can match frames, and numbers repeated across loop iterations are valid
        /// for that reason.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InfoBar>(0);
            builder.AddComponentParameter(1, "Title", _pageTitle);
            builder.AddComponentParameter(2, "IsBackButtonVisible", true);
            builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
            builder.CloseComponent();
            // Plain whitespace markup between the info bar and the list container.
            builder.AddMarkupContent(4, "\n");

            builder.OpenComponent<Div>(5);
            builder.AddComponentParameter(6, "Class", "sections-list__wrap");
            // The list content is a fragment that loops over _sections and emits one row, column
            // and card per section.
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(listBuilder =>
            {
                foreach (var section in _sections)
                {
                    listBuilder.OpenComponent<Row>(8);
                    listBuilder.AddComponentParameter(9, "Class", "sections-list__container");
                    listBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(rowBuilder =>
                    {
                        rowBuilder.OpenComponent<Column>(11);
                        rowBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(columnBuilder =>
                        {
                            columnBuilder.OpenComponent<Card>(13);
                            columnBuilder.AddComponentParameter(14, "Background", Background.Dark);
                            columnBuilder.AddComponentParameter(15, "TextColor", TextColor.Primary);
                            columnBuilder.AddComponentParameter(16, "Class", "sections__container");
                            columnBuilder.AddComponentParameter(17, "Margin", (IFluentSpacing)Margin.Is2.OnY);
                            // The lambda captures the foreach variable, which C# scopes to each
                            // iteration, so each card passes its own section.Id to CardClicked.
                            columnBuilder.AddComponentParameter(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CardClicked(section.Id)));
                            columnBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(cardBuilder =>
                            {
                                cardBuilder.OpenComponent<CardBody>(20);
                                cardBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(bodyBuilder =>
                                {
                                    bodyBuilder.OpenComponent<CardTitle>(22);
                                    // Title size 4 is passed as a nullable int because the
                                    // parameter is declared that way.
                                    bodyBuilder.AddComponentParameter(23, "Size", (int?)4);
                                    bodyBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(titleBuilder =>
                                    {
                                        titleBuilder.OpenComponent<Row>(25);
                                        titleBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(nameRowBuilder =>
                                        {
                                            nameRowBuilder.OpenComponent<Column>(27);
                                            // The name column spans 8 of the grid's 12 columns.
                                            nameRowBuilder.AddComponentParameter(28, "ColumnSize", (IFluentColumn)ColumnSize.Is8);
                                            nameRowBuilder.AddComponentParameter(29, "Style", "font-size:1rem; ");
                                            nameRowBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(nameBuilder =>
                                            {
                                                nameBuilder.AddContent(31, section.Name);
                                            }));
                                            nameRowBuilder.CloseComponent();
                                        }));
                                        titleBuilder.CloseComponent();
                                        titleBuilder.AddMarkupContent(32, "\n                            ");

                                        titleBuilder.OpenComponent<Row>(33);
                                        titleBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(totalRowBuilder =>
                                        {
                                            totalRowBuilder.OpenComponent<Column>(35);
                                            // The total and arrow columns together fill the row:
                                            // 10 plus 2 makes 12.
                                            totalRowBuilder.AddComponentParameter(36, "ColumnSize", (IFluentColumn)ColumnSize.Is10);
                                            totalRowBuilder.AddComponentParameter(37, "Style", "color:#666666; ");
                                            totalRowBuilder.AddAttribute(38, "ChildContent", (RenderFragment)(totalColumnBuilder =>
                                            {
                                                totalColumnBuilder.OpenComponent<Span>(39);
                                                totalColumnBuilder.AddComponentParameter(40, "Class", "tables-total-text");
                                                totalColumnBuilder.AddAttribute(41, "ChildContent", (RenderFragment)(totalBuilder =>
                                                {
                                                    // Shows the localized label followed by the count;
                                                    // with TotalTables 12 the text is the sTables
                                                    // resource, then ": 12".
                                                    totalBuilder.AddContent(42, $"{StringResources.sTables}: {section.TotalTables}");
                                                }));
                                                totalColumnBuilder.CloseComponent();
                                            }));
                                            totalRowBuilder.CloseComponent();
                                            totalRowBuilder.AddMarkupContent(43, "\n                                ");

                                            totalRowBuilder.OpenComponent<Column>(44);
                                            totalRowBuilder.AddComponentParameter(45, "ColumnSize", (IFluentColumn)ColumnSize.Is2);
                                            totalRowBuilder.AddAttribute(46, "ChildContent", (RenderFragment)(arrowColumnBuilder =>
                                            {
                                                arrowColumnBuilder.OpenComponent<Span>(47);
                                                arrowColumnBuilder.AddComponentParameter(48, "TextColor", TextColor.Primary);
                                                arrowColumnBuilder.AddAttribute(49, "ChildContent", (RenderFragment)(arrowBuilder =>
                                                {
                                                    // The arrow icon is written as raw markup rather
                                                    // than as a component.
                                                    arrowBuilder.AddMarkupContent(50, "<i class=\"fa-solid fa-arrow-right\"></i>");
                                                }));
                                                arrowColumnBuilder.CloseComponent();
                                            }));
                                            totalRowBuilder.CloseComponent();
                                        }));
                                        titleBuilder.CloseComponent();
                                    }));
                                    bodyBuilder.CloseComponent();
                                    bodyBuilder.AddMarkupContent(51, "\n                        ");

                                    bodyBuilder.OpenComponent<CardText>(52);
                                    bodyBuilder.AddAttribute(53, "ChildContent", (RenderFragment)(textBuilder =>
                                    {
                                        textBuilder.OpenComponent<Row>(54);
                                        textBuilder.AddAttribute(55, "ChildContent", (RenderFragment)(statusRowBuilder =>
                                        {
                                            statusRowBuilder.OpenComponent<Column>(56);
                                            // The available and occupied columns each take 3 of 12
                                            // columns, and the column-half class styles them
                                            // further.
                                            statusRowBuilder.AddComponentParameter(57, "ColumnSize", (IFluentColumn)ColumnSize.Is3);
                                            statusRowBuilder.AddComponentParameter(58, "Class", "column-half");
                                            statusRowBuilder.AddAttribute(59, "ChildContent", (RenderFragment)(availableBuilder =>
                                            {
                                                availableBuilder.OpenComponent<Div>(60);
                                                // The plain circle marks available tables, and the
                                                // red-circle class below marks occupied ones.
                                                availableBuilder.AddComponentParameter(61, "Class", "circle");
                                                availableBuilder.CloseComponent();
                                                availableBuilder.AddMarkupContent(62, "\n                                    ");
                                                availableBuilder.OpenComponent<Span>(63);
                                                availableBuilder.AddComponentParameter(64, "TextSize", (IFluentTextSize)TextSize.Small);
                                                availableBuilder.AddAttribute(65, "ChildContent", (RenderFragment)(availableTextBuilder =>
                                                {
                                                    // Shows the section's Available count after its
                                                    // localized label.
                                                    availableTextBuilder.AddContent(66, $"{StringResources.sAvailable}: {section.Available}");
                                                }));
                                                availableBuilder.CloseComponent();
                                            }));
                                            statusRowBuilder.CloseComponent();
                                            statusRowBuilder.AddMarkupContent(67, "\n                                ");

                                            statusRowBuilder.OpenComponent<Column>(68);
                                            statusRowBuilder.AddComponentParameter(69, "ColumnSize", (IFluentColumn)ColumnSize.Is3);
                                            statusRowBuilder.AddComponentParameter(70, "Class", "column-half");
                                            statusRowBuilder.AddAttribute(71, "ChildContent", (RenderFragment)(occupiedBuilder =>
                                            {
                                                occupiedBuilder.OpenComponent<Div>(72);
                                                occupiedBuilder.AddComponentParameter(73, "Class", "red-circle circle");
                                                occupiedBuilder.CloseComponent();
                                                occupiedBuilder.AddMarkupContent(74, "\n                                    ");
                                                occupiedBuilder.OpenComponent<Span>(75);
                                                occupiedBuilder.AddComponentParameter(76, "TextSize", (IFluentTextSize)TextSize.Small);
                                                occupiedBuilder.AddAttribute(77, "ChildContent", (RenderFragment)(occupiedTextBuilder =>
                                                {
                                                    // Shows the section's Occupied count after its
                                                    // localized label.
                                                    occupiedTextBuilder.AddContent(78, $"{StringResources.sOccupied}: {section.Occupied}");
                                                }));
                                                occupiedBuilder.CloseComponent();
                                            }));
                                            statusRowBuilder.CloseComponent();
                                        }));
                                        textBuilder.CloseComponent();
                                    }));
                                    bodyBuilder.CloseComponent();
                                }));
                                cardBuilder.CloseComponent();
                            }));
                            columnBuilder.CloseComponent();
                        }));
                        rowBuilder.CloseComponent();
                    }));
                    listBuilder.CloseComponent();
                }
            }));
            // Closes the outer Div opened at sequence 5. Every OpenComponent above has a matching
            // CloseComponent in the same fragment.
            builder.CloseComponent();
        }
    }
}
