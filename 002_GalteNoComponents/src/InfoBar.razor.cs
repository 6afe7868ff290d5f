/*
 * Renders a top header bar and a slide-in settings panel from Blazorise components, and turns
 * their clicks and typing into the parent's callbacks. The render tree is built by hand in
 * BuildRenderTree, and the markup reads fields that the event handlers change: visibility classes,
 * search text, search-area state and icon name. OnInitializedAsync fixes the button classes once.
 * Search text flows from the TextEdit through OnTextChanged, and then either to the search and
 * clear callbacks or to the buttons. The more-actions dropdown shows a fixed set of actions,
 * filtered by the optional ActionVisibilityDict. A captured Offcanvas reference lets the settings
 * icon open the panel and its close button hide it.
 */
using Blazorise;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using GalteNo.Shared.Dtos.Server;

namespace GalteNo.Components
{
    /// <summary>
    /// Holds no data of its own beyond UI state; every user action ends in an EventCallback, so the
    /// parent owns navigation, search and logout.
    /// </summary>
    public class InfoBar : Microsoft.AspNetCore.Components.ComponentBase
    {
        [Parameter]
        public string Title { get; set; }

        [Parameter]
        public EventCallback OnBackButtonPressed { get; set; }

        [Parameter]
        public EventCallback OnSeatPressed { get; set; }

        /// <summary>
        /// When true, each keystroke reaches the parent through HandleImmediateSearch, and the
        /// explicit search and clear buttons are hidden; when false, typed text is only stored
        /// until a button is pressed.
        /// </summary>
        [Parameter]
        public bool IsImmediateSearch { get; set; }

        /// <summary>
        /// Receives the current _searchFilter; it is also raised with an empty filter when the
        /// search area is closed.
        /// </summary>
        [Parameter]
        public EventCallback<string> OnSearchFilterActionTriggered { get; set; }

        /// <summary>
        /// Raised by the clear button, and in immediate mode whenever the text becomes empty.
        /// </summary>
        [Parameter]
        public EventCallback OnClearSearchFilterActionTriggered { get; set; }

        /// <summary>
        /// Keys are actions and values are visibility flags, where zero hides an entry. An empty or
        /// null dictionary means no configuration, and then every action is shown.
        /// </summary>
        [Parameter]
        public Dictionary<ActionDto.PDARestActionsEnum, short> ActionVisibilityDict { get; set; } = new Dictionary<ActionDto.PDARestActionsEnum, short>();

        /// <summary>
        /// While true, each parameter update empties the search text (see OnParametersSet).
        /// </summary>
        [Parameter]
        public bool IsFilterSectionTablesClicked { get; set; }
        
        [Parameter]
        public EventCallback OnLogoutPressed { get; set; }

        [Parameter]
        public EventCallback<ActionDto.PDARestActionsEnum> OnActionPressed { get; set; }

        /// <summary>
        /// These five flags are read only in OnInitializedAsync, where they become CSS classes, so
        /// changing them after the first initialization does not change the rendered buttons.
        /// </summary>
        [Parameter]
        public bool IsBackButtonVisible { get; set; }

        [Parameter]
        public bool IsSearchButtonVisible { get; set; }

        [Parameter]
        public bool IsSeatVisible { get; set; }

        [Parameter]
        public bool IsSettingsVisible { get; set; }

        [Parameter]
        public bool IsMoreActionsVisible { get; set; }

        /// <summary>
        /// Set as a side effect of GetPDAActions, which the dropdown loop calls before it tests
        /// this flag, so the flag always reflects the current ActionVisibilityDict.
        /// </summary>
        private bool _hasActionsConfiguration { get; set; }

        /// <summary>
        /// Assigned by the reference capture at the end of BuildRenderTree, so it is null until the
        /// Offcanvas has rendered once.
        /// </summary>
        private Offcanvas _settignsOffCanvas;

        public async Task BackButtonPressed()
        {
            await OnBackButtonPressed.InvokeAsync();
        }

        /// <summary>
        /// Focus has to wait until after render, because the search box becomes visible only when
        /// the render triggered by SearchButtonClicked has been applied.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
            // Focus moves to the search box only on the render that follows opening the search
            // area. The captured reference replaces the field
            // initializer's instance during the first render, so focus goes to the rendered
            // TextEdit.
            if (_focusSearchBoxPending)
            {
                // The flag is cleared before awaiting, so any render that happens during the focus
                // call does not focus again.
                _focusSearchBoxPending = false;
                await _searchTextEdit.Focus(focus: true);
            }
        }

        /// <summary>
        /// Forwards the action chosen in the dropdown; each DropdownItem's lambda passes its own
        /// action.
        /// </summary>
        private async Task ActionClicked(ActionDto.PDARestActionsEnum actionEnum)
        {
           await OnActionPressed.InvokeAsync(actionEnum);
        }

        public async Task SeatPressed()
        {
            await OnSeatPressed.InvokeAsync();
        }

        public async Task SettingsPressed()
        {
            await ShowOffcanvas();
        }

        public async Task LogoutClicked()
        {
            await OnLogoutPressed.InvokeAsync();
        }

        /// <summary>
        /// Toggles the search area. For example, starting hidden with icon fa-search, one click
        /// shows the area, sets the icon to fa-times and requests focus; a second click hides it
        /// again, restores fa-search and clears the filter.
        /// </summary>
        protected async Task SearchButtonClicked()
        {
            _searchAreaIsHidden = !_searchAreaIsHidden;
            // The icon is flipped on its own state, not derived from _searchAreaIsHidden, so the
            // two stay in step only because both start in matching states and change together
            // here.
            _searchAreaIconName = _searchAreaIconName == "fa-times" ? "fa-search" : "fa-times";
            // Focus is requested only when the area has just been opened.
            _focusSearchBoxPending = !_searchAreaIsHidden;

            // Closing the search area resets the filter and notifies the parent through the search
            // callback, not the clear callback, with an empty string.
            if (_searchAreaIsHidden)
            {
                _searchFilter = string.Empty;
                await SearchFilterActionTriggered();
            }
        }

        /// <summary>
        /// Called by the TextEdit's TextChanged. The text is always stored so that the search
        /// button can send it later.
        /// </summary>
        protected async Task OnTextChanged(string searchFilter)
        {
            _searchFilter = searchFilter;

            // In non-immediate mode nothing reaches the parent until the search or clear button is
            // clicked.
            if (!IsImmediateSearch)
            {
                return;
            }

            await HandleImmediateSearch();
        }

        /// <summary>
        /// Sends whatever _searchFilter holds at the time, which may be empty.
        /// </summary>
        protected async Task SearchFilterActionTriggered()
        {
            await OnSearchFilterActionTriggered.InvokeAsync(_searchFilter);
        }

        /// <summary>
        /// Empties the stored text first, so the next render passes an empty Text to the TextEdit.
        /// </summary>
        protected async Task ClearSearchFilterActionTriggered()
        {
            _searchFilter = string.Empty;
            await OnClearSearchFilterActionTriggered.InvokeAsync();
        }

        /// <summary>
        /// Chooses the callback by content: "" or null triggers the clear callback, while any other
        /// text, for example "ta", triggers the search callback with "ta".
        /// </summary>
        private async Task HandleImmediateSearch()
        {
            if (string.IsNullOrEmpty(_searchFilter))
            {
                await ClearSearchFilterActionTriggered();
            }
            else
            {
                await SearchFilterActionTriggered();
            }
        }

        /// <summary>
        /// Opening the panel depends on _settignsOffCanvas having been captured; the settings icon
        /// exists only after a render, so by then it has been.
        /// </summary>
        private async Task ShowOffcanvas()
        {
            await _settignsOffCanvas.Show();
        }

        private async Task HideOffcanvas()
        {
            await _settignsOffCanvas.Hide();
        }

        /// <summary>
        /// Runs on every parameter update, not only the first. While the parent keeps
        /// IsFilterSectionTablesClicked true, any typed text is wiped on its next re-render.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (IsFilterSectionTablesClicked)
            {
                _searchFilter = string.Empty;
            }
        }

        /// <summary>
        /// Replaced in OnInitializedAsync, where a " hidden" suffix is appended for buttons turned
        /// off by their parameter.
        /// </summary>
        private string backButtonClass = "button-back";
        private string seatButtonClass = "button";
        private string searchButtonClass = "button-search";
        private string settingsButtonClass = "button-settings";
        private string moreActionsButtonClass = "button-moreActions";
        /// <summary>
        /// Font Awesome class names passed to the toggle icon's IconName; SearchButtonClicked swaps
        /// between exactly these two values.
        /// </summary>
        private string _searchAreaIconName = "fa-search";

        /// <summary>
        /// Returns null for actions outside the listed cases, so such an item would render an Icon
        /// with no name.
        /// </summary>
        private IconName? GetIconName(ActionDto.PDARestActionsEnum action)
        {
            switch (action)
            {
                // OrderDiscount and Tip share the Sync icon; only their labels from GetActionLabel
                // tell them apart.
                case ActionDto.PDARestActionsEnum.OrderDiscount:
                case ActionDto.PDARestActionsEnum.Tip:
                    return IconName.Sync;
                case ActionDto.PDARestActionsEnum.Transfer:
                    return IconName.RightLong;
                case ActionDto.PDARestActionsEnum.Merge:
                    return IconName.LeftLong;
                case ActionDto.PDARestActionsEnum.Remarks:
                    return IconName.CommentDots;
                case ActionDto.PDARestActionsEnum.NewOrder:
                    return IconName.Plus;
                case ActionDto.PDARestActionsEnum.PrintUnofficial:
                    return IconName.Print;
                case ActionDto.PDARestActionsEnum.ChangePricelist:
                    return IconName.ExchangeAlt;
                case ActionDto.PDARestActionsEnum.Fire:
                    return IconName.Fire;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Labels come from the Resources strings; any action not listed gets no label text.
        /// </summary>
        private string GetActionLabel(ActionDto.PDARestActionsEnum action)
        {
            switch (action)
            {
                case ActionDto.PDARestActionsEnum.OrderDiscount:
                    return Resources.sAddDiscount;
                case ActionDto.PDARestActionsEnum.Transfer:
                    return Resources.sTransfer;
                case ActionDto.PDARestActionsEnum.Merge:
                    return Resources.sMerge;
                case ActionDto.PDARestActionsEnum.Remarks:
                    return Resources.sRemarks;
                case ActionDto.PDARestActionsEnum.NewOrder:
                    return Resources.sNewOrder;
                case ActionDto.PDARestActionsEnum.PrintUnofficial:
                    return Resources.sPrintUnofficial;
                case ActionDto.PDARestActionsEnum.ChangePricelist:
                    return Resources.sChangePricelist;
                case ActionDto.PDARestActionsEnum.Fire:
                    return Resources.sFire;
                case ActionDto.PDARestActionsEnum.Tip:
                    return Resources.sTip;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns a new set of the same nine actions on every call, and updates
        /// _hasActionsConfiguration as a side effect. Visibility is applied by the caller, not
        /// here.
        /// </summary>
        public HashSet<ActionDto.PDARestActionsEnum> GetPDAActions()
        {
            // Null and empty are treated alike, so a parent passing null still sees every action.
            _hasActionsConfiguration = ActionVisibilityDict != null && ActionVisibilityDict.Count > 0;

            // Every action here has a case in both GetIconName and GetActionLabel; adding one to
            // the set needs entries in both switches to get an icon and a label.
            var mobileActions = new HashSet<ActionDto.PDARestActionsEnum>{
                    ActionDto.PDARestActionsEnum.OrderDiscount,
                    ActionDto.PDARestActionsEnum.Transfer,
                    ActionDto.PDARestActionsEnum.Merge,
                    ActionDto.PDARestActionsEnum.Remarks,
                    ActionDto.PDARestActionsEnum.NewOrder,
                    ActionDto.PDARestActionsEnum.PrintUnofficial,
                    ActionDto.PDARestActionsEnum.ChangePricelist,
                    ActionDto.PDARestActionsEnum.Fire,
                    ActionDto.PDARestActionsEnum.Tip};
            
            return mobileActions;
        }

        /// <summary>
        /// Runs once per component instance, so the classes chosen here stay fixed for its lifetime
        /// even if the visibility parameters change later.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            if (IsBackButtonVisible)
            {
                this.backButtonClass = "button-back";
            } else
            {
                this.backButtonClass = "button-back hidden";
            }
            if (IsSeatVisible)
            {
                this.seatButtonClass = "button-seat";
            } else
            {
                this.seatButtonClass = "button-seat hidden";
            }
            if (IsSearchButtonVisible)
            {
                this.searchButtonClass = "button-search";
            } else
            {
                this.searchButtonClass = "button-search hidden";
            }
            if (IsSettingsVisible)
            {
                this.settingsButtonClass = "button-settings";
            } else
            {
                this.settingsButtonClass  = "button-settings hidden";
            }
            if (IsMoreActionsVisible)
            {
                this.moreActionsButtonClass = "button-moreActions";
            } else
            {
                this.moreActionsButtonClass = "button-moreActions hidden";
            }

            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Sequence numbers must stay constant literals so the renderer can diff consecutive
        /// renders; reusing one number inside the action loop is how repeated items are matched.
        /// The tree has two siblings: the header Div and the settings Offcanvas.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Header order: back icon, title, search container, seat icon, settings icon, then the
            // more-actions dropdown.
            builder.OpenComponent<Div>(0);
            builder.AddComponentParameter(1, "Background", Background.Primary);
            builder.AddComponentParameter(2, "Class", "header-submenu-top");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenComponent<BarIcon>(4);
                header.AddComponentParameter(5, "Class", backButtonClass);
                header.AddComponentParameter(6, "IconName", IconName.ArrowLeft);
                header.AddComponentParameter(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, BackButtonPressed));
                header.CloseComponent();
                header.AddContent(8, " ");

                header.OpenElement(9, "span");
                header.AddAttribute(10, "class", "header-submenu-title");
                header.AddContent(11, Title);
                header.CloseElement();

                header.OpenComponent<Div>(13);
                header.AddComponentParameter(14, "Class", "search-filter__container");
                header.AddAttribute(15, "ChildContent", (RenderFragment)(searchContainer =>
                {
                    searchContainer.OpenComponent<Div>(16);
                    searchContainer.AddComponentParameter(17, "Class", "search-filter-input__container");
                    // While true, the TextEdit and its buttons are hidden, but the toggle icon
                    // after this Div stays visible.
                    searchContainer.AddComponentParameter(18, "hidden", _searchAreaIsHidden);
                    searchContainer.AddAttribute(19, "ChildContent", (RenderFragment)(searchInput =>
                    {
                        searchInput.OpenComponent<TextEdit>(20);
                        searchInput.AddComponentParameter(21, "Background", Background.Light);
                        searchInput.AddComponentParameter(22, "TextColor", TextColor.Primary);
                        // The stored filter is pushed back into the TextEdit on every render, so
                        // clearing _searchFilter in code also empties the box.
                        searchInput.AddComponentParameter(23, "Text", _searchFilter);
                        // The cast matches the nullable Immediate parameter; with true,
                        // TextChanged fires per keystroke rather than after the input loses focus.
                        searchInput.AddComponentParameter(24, "Immediate", (bool?)IsImmediateSearch);
                        searchInput.AddComponentParameter(25, "Class", "search-filter-input");
                        searchInput.AddComponentParameter(26, "TextChanged", EventCallback.Factory.Create<string>(this, OnTextChanged));
                        searchInput.AddComponentParameter(27, "Placeholder", Resources.sSearch);
                        // Replaces the field's initial TextEdit with the rendered one, which
                        // OnAfterRenderAsync then focuses.
                        searchInput.AddComponentReferenceCapture(28, value => _searchTextEdit = (TextEdit)value);
                        searchInput.CloseComponent();

                        searchInput.OpenComponent<Button>(30);
                        // The search and clear buttons are needed only in non-immediate mode,
                        // because immediate mode already sends each change.
                        searchInput.AddComponentParameter(31, "hidden", IsImmediateSearch);
                        searchInput.AddComponentParameter(32, "Class", "search-filter-search-icon");
                        searchInput.AddComponentParameter(33, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, SearchFilterActionTriggered));
                        searchInput.AddAttribute(34, "ChildContent", (RenderFragment)(searchIcon =>
                        {
                            searchIcon.OpenComponent<BarIcon>(35);
                            searchIcon.AddComponentParameter(36, "TextColor", TextColor.Primary);
                            searchIcon.AddComponentParameter(37, "IconName", IconName.Search);
                            searchIcon.CloseComponent();
                        }));
                        searchInput.CloseComponent();

                        searchInput.OpenComponent<Button>(39);
                        searchInput.AddComponentParameter(40, "hidden", IsImmediateSearch);
                        searchInput.AddComponentParameter(41, "Class", "search-filter-clear-icon");
                        searchInput.AddComponentParameter(42, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, ClearSearchFilterActionTriggered));
                        searchInput.AddAttribute(43, "ChildContent", (RenderFragment)(clearButton =>
                        {
                            clearButton.OpenComponent<Span>(44);
                            clearButton.AddComponentParameter(45, "Class", "clear-filter-slash");
                            clearButton.AddAttribute(46, "ChildContent", (RenderFragment)(clearIcon =>
                            {
                                clearIcon.OpenComponent<BarIcon>(47);
                                clearIcon.AddComponentParameter(48, "TextColor", TextColor.Primary);
                                clearIcon.AddComponentParameter(49, "IconName", IconName.Filter);
                                clearIcon.CloseComponent();
                            }));
                            clearButton.CloseComponent();
                        }));
                        searchInput.CloseComponent();
                    }));
                    searchContainer.CloseComponent();

                    // The toggle icon sits outside the hidden input Div, so it can open the area
                    // again.
                    searchContainer.OpenComponent<BarIcon>(51);
                    searchContainer.AddComponentParameter(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SearchButtonClicked));
                    searchContainer.AddComponentParameter(53, "Class", searchButtonClass);
                    // Reads the current icon string, so the re-render after SearchButtonClicked
                    // shows the swapped icon.
                    searchContainer.AddComponentParameter(54, "IconName", _searchAreaIconName);
                    searchContainer.CloseComponent();
                }));
                header.CloseComponent();

                header.OpenComponent<BarIcon>(56);
                header.AddComponentParameter(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SeatPressed));
                header.AddComponentParameter(58, "Class", seatButtonClass);
                header.AddComponentParameter(59, "IconName", IconName.Users);
                header.CloseComponent();

                header.OpenComponent<BarIcon>(61);
                header.AddComponentParameter(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SettingsPressed));
                header.AddComponentParameter(63, "Class", settingsButtonClass);
                header.AddComponentParameter(64, "IconName", IconName.Bars);
                header.CloseComponent();

                // The DropdownItem list is rebuilt from GetPDAActions each time this fragment
                // renders, so visibility follows the latest ActionVisibilityDict.
                header.OpenComponent<Dropdown>(66);
                header.AddComponentParameter(67, "Class", moreActionsButtonClass);
                header.AddAttribute(68, "ChildContent", (RenderFragment)(dropdown =>
                {
                    dropdown.OpenComponent<DropdownToggle>(69);
                    dropdown.AddComponentParameter(70, "Color", Color.Primary);
                    dropdown.AddAttribute(71, "ChildContent", (RenderFragment)(toggle =>
                    {
                        toggle.OpenComponent<BarIcon>(72);
                        toggle.AddComponentParameter(73, "IconName", IconName.MoreVertical);
                        toggle.CloseComponent();
                    }));
                    dropdown.CloseComponent();

                    dropdown.OpenComponent<DropdownMenu>(75);
                    dropdown.AddAttribute(76, "ChildContent", (RenderFragment)(menu =>
                    {
                        // Calling GetPDAActions here refreshes _hasActionsConfiguration before the
                        // first condition check.
                        foreach (var action in GetPDAActions())
                        {
                            // With configuration present, an action shows only when it has an
                            // entry with a nonzero value; an action missing from the dictionary is
                            // hidden. When the flag is false, short-circuiting skips TryGetValue,
                            // so a null dictionary is never read.
                            if (!_hasActionsConfiguration || (ActionVisibilityDict.TryGetValue(action, out var visibility) && visibility != 0))
                            {
                                menu.OpenComponent<DropdownItem>(77);
                                // The foreach variable is fresh on each iteration, so each item's
                                // handler captures its own action value.
                                menu.AddComponentParameter(78, "Clicked", EventCallback.Factory.Create<object>(this, () => ActionClicked(action)));
                                menu.AddAttribute(79, "ChildContent", (RenderFragment)(item =>
                                {
                                    item.OpenComponent<Icon>(80);
                                    // May pass null for an action without an icon mapping.
                                    item.AddComponentParameter(81, "Name", GetIconName(action));
                                    item.CloseComponent();
                                    item.AddContent(82, " ");
                                    item.AddContent(83, GetActionLabel(action));
                                }));
                                menu.CloseComponent();
                            }
                        }
                    }));
                    dropdown.CloseComponent();
                }));
                header.CloseComponent();
            }));
            builder.CloseComponent();

            // The settings panel slides in from the start edge with a backdrop; it starts closed
            // and is opened only through ShowOffcanvas.
            builder.OpenComponent<Offcanvas>(85);
            builder.AddComponentParameter(86, "Class", "info-bar__offcanvas");
            builder.AddComponentParameter(87, "ShowBackdrop", true);
            builder.AddComponentParameter(88, "Placement", Placement.Start);
            builder.AddAttribute(89, "ChildContent", (RenderFragment)(offcanvas =>
            {
                offcanvas.OpenComponent<OffcanvasHeader>(90);
                offcanvas.AddAttribute(91, "ChildContent", (RenderFragment)(offcanvasHeader =>
                {
                    offcanvasHeader.AddContent(92, Resources.sSettings);
                    offcanvasHeader.OpenComponent<CloseButton>(94);
                    // The close button goes through HideOffcanvas, which uses the same captured
                    // reference as ShowOffcanvas.
                    offcanvasHeader.AddComponentParameter(95, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, HideOffcanvas));
                    offcanvasHeader.CloseComponent();
                }));
                offcanvas.CloseComponent();

                offcanvas.OpenComponent<OffcanvasBody>(97);
                offcanvas.AddAttribute(98, "ChildContent", (RenderFragment)(offcanvasBody =>
                {
                    offcanvasBody.OpenComponent<Div>(99);
                    offcanvasBody.AddComponentParameter(100, "Flex", Flex.AlignItems.Start);
                    offcanvasBody.AddComponentParameter(101, "Margin", Margin.Is3.FromBottom);
                    offcanvasBody.AddComponentParameter(102, "Class", "pointer settings-menu-logout");
                    offcanvasBody.AddAttribute(103, "ChildContent", (RenderFragment)(logoutRow =>
                    {
                        logoutRow.OpenComponent<Div>(104);
                        logoutRow.AddComponentParameter(105, "Padding", Padding.Is2);
                        logoutRow.AddAttribute(106, "ChildContent", (RenderFragment)(logoutIcon =>
                        {
                            logoutIcon.OpenComponent<BarIcon>(107);
                            logoutIcon.AddComponentParameter(108, "IconName", IconName.SignOutAlt);
                            logoutIcon.CloseComponent();
                        }));
                        logoutRow.CloseComponent();

                        logoutRow.OpenComponent<Div>(110);
                        logoutRow.AddComponentParameter(111, "Width", Width.Is100);
                        logoutRow.AddAttribute(112, "ChildContent", (RenderFragment)(logoutTextContainer =>
                        {
                            logoutTextContainer.OpenComponent<Text>(113);
                            logoutTextContainer.AddComponentParameter(114, "Width", Width.Is100);
                            logoutTextContainer.AddComponentParameter(115, "Display", Display.Block);
                            logoutTextContainer.AddComponentParameter(116, "Padding", Padding.Is2);
                            // Only the text element carries the click handler, so clicking the
                            // sign-out icon beside it does nothing; the panel is not hidden before
                            // the parent's logout callback runs.
                            logoutTextContainer.AddComponentParameter(117, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LogoutClicked));
                            logoutTextContainer.AddAttribute(118, "ChildContent", (RenderFragment)(logoutText =>
                            {
                                logoutText.AddContent(119, Resources.sLogout);
                            }));
                            logoutTextContainer.CloseComponent();
                        }));
                        logoutRow.CloseComponent();
                    }));
                    offcanvasBody.CloseComponent();
                }));
                offcanvas.CloseComponent();
            }));
            // Captures the Offcanvas instance so that ShowOffcanvas and HideOffcanvas can call
            // into it.
            builder.AddComponentReferenceCapture(120, value => _settignsOffCanvas = (Offcanvas)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Starts as a standalone instance so the field is never null.
        /// </summary>
        private TextEdit _searchTextEdit = new TextEdit();
        /// <summary>
        /// Starts true, matching the initial fa-search icon.
        /// </summary>
        private bool _searchAreaIsHidden = true;
        /// <summary>
        /// Set by SearchButtonClicked and consumed once by OnAfterRenderAsync.
        /// </summary>
        private bool _focusSearchBoxPending;
        /// <summary>
        /// Public property holding the current search text; it is read into the TextEdit on each
        /// render and sent with the search callback.
        /// </summary>
        public string _searchFilter { get; set; } = string.Empty;
    }
}
