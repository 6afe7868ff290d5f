/*
 * Renders one restaurant-style table as a clickable Blazorise card whose colours and visible
 * labels depend on whether the table is reserved and whether it carries a colour. Whenever
 * parameters arrive, OnParametersSet calls TableAdjustment, which picks one of four colour
 * schemes, fills the private background, text and border colour fields, and sets the five position
 * flags on the visibility helper. BuildRenderTree then reads those fields and flags to draw the
 * card, so they must be set before rendering, which the parameter-set step guarantees. Clicking
 * the card hands the current TablePerSection to the OnTableClicked callback.
 */
using Blazorise;
using GalteNo.Shared.Helpers;
using GalteNo.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace GalteNo.Components
{
    public class SectionTable : ComponentBase
    {
        #region Parameters
        /// <summary>
        /// Starts as an empty view model so TableAdjustment can read IsReserved and Color before a
        /// parent supplies one; callers must not pass null, since TableAdjustment dereferences it
        /// immediately.
        /// </summary>
        [Parameter]
        public TablesPerSectionViewModel TablePerSection { get; set; } = new TablesPerSectionViewModel();

        [Parameter]
        public EventCallback<TablesPerSectionViewModel> OnTableClicked { get; set; }

        [Parameter]
        public Background BackgroundColor { get; set; }

        /// <summary>
        /// Read only for tables whose Color is set, where it becomes both the background and the
        /// border colour; non-colored tables ignore it.
        /// </summary>
        [Parameter]
        public string CustomBackgroundColor {get; set;}

        /// <summary>
        /// Affects only non-colored tables: dark theme gives #1B1F22 for free tables and #000000
        /// for reserved ones, light theme gives #ffffff for both.
        /// </summary>
        [Parameter]

        public bool IsDarkTheme { get; set; }


        #endregion

        #region Variables

        /// <summary>
        /// Holds which of the five card positions BuildRenderTree fills; every parameter set
        /// overwrites all five flags through DecideElementsVisibility.
        /// </summary>
        private TableElementsVisibilityHelper _visibilityHelper {get;set;} = new TableElementsVisibilityHelper();

        #endregion

        #region Properties
        /// <summary>
        /// These three colour strings are written only by the four scheme methods and read only by
        /// BuildRenderTree into inline CSS; a null value produces an empty declaration such as
        /// "color:;".
        /// </summary>
        private string _borderColor;
        
        private string _textColor;

        private string _backgroundColor;

        #endregion
             
        /// <summary>
        /// Runs before each render caused by new parameters, so colours and flags always follow the
        /// latest TablePerSection and theme.
        /// </summary>
        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            TableAdjustment();
        }
        
        /// <summary>
        /// IsReserved is compared against exactly 1 and 0; any other value, for example 2, matches
        /// none of the first three branches and falls into the final else, so it is styled as
        /// non-reserved and non-colored even when Color is set.
        /// </summary>
        private void TableAdjustment()
        {
            //Reserved and non colored
            if (TablePerSection.IsReserved == 1 && TablePerSection.Color == null)
            {
                ReservedNonColoredTable();
                // Non-colored tables hide the top-right covers and bottom-right running total,
                // showing cashier, table code and open time.
                DecideElementsVisibility(true, false, true, true, false);
            }
            //Non Reserved and Colored
            else if (TablePerSection.IsReserved == 0 && TablePerSection.Color != null)
            {
                NonReservedColoredTable();
                // Colored tables show all five positions, including covers and running total.
                DecideElementsVisibility(true, true, true, true, true);
            }
            //Reserved and Colored
            else if (TablePerSection.IsReserved == 1 && TablePerSection.Color != null)
            {
                ReservedColoredTable();
                DecideElementsVisibility(true, true, true, true, true);
            }
            //Non reserved and non colored
            else
            {
                NonReservedNonColoredTable();
                DecideElementsVisibility(true, false, true, true, false);
            }
        }

        #region Decide backgroung/font color
        /// <summary>
        /// Free, uncoloured tables use teal #006D77 for both text and border, so only the
        /// background changes with the theme.
        /// </summary>
        private void NonReservedNonColoredTable()
        {
            if(IsDarkTheme)
            {
                _backgroundColor = "#1B1F22";
            }
            else
            {
                _backgroundColor = "#ffffff";
            }
            _textColor = "#006D77";
            _borderColor = "#006D77";
        }
        /// <summary>
        /// Text is forced to white on the custom colour, and the border reuses that colour so the
        /// card edge blends with its fill.
        /// </summary>
        private void NonReservedColoredTable()
        {
            _backgroundColor = CustomBackgroundColor;
            _textColor = "#ffffff";
            _borderColor = CustomBackgroundColor;
        }
        /// <summary>
        /// Reserved, uncoloured tables use blue #005f9e text and border to set them apart from the
        /// teal free tables.
        /// </summary>
        private void ReservedNonColoredTable()
        {
            if(IsDarkTheme)
            {
                _backgroundColor = "#000000";
            }
            else
            {
                _backgroundColor = "#ffffff";
            }
            _textColor = "#005f9e";
            _borderColor = "#005f9e";
        }
        private void ReservedColoredTable()
        {
            _backgroundColor = CustomBackgroundColor;
            _textColor = "#ffffff";
            _borderColor = CustomBackgroundColor;
        }
        #endregion

        /// <summary>
        /// Argument order is top-left, top-right, center, bottom-left, bottom-right; every call
        /// site in TableAdjustment relies on that order.
        /// </summary>
        private void DecideElementsVisibility(bool topLeft, bool topRight, bool center, bool bottomLeft, bool BottomRight){
            _visibilityHelper.TopLeft = topLeft;
            _visibilityHelper.TopRight = topRight;
            _visibilityHelper.Center = center;
            _visibilityHelper.BottomLeft = bottomLeft;
            _visibilityHelper.BottomRight = BottomRight;
        }

        /// <summary>
        /// Forwards the clicked table to the parent; an OnTableClicked with no delegate attached
        /// completes without doing anything.
        /// </summary>
        private async Task CardClicked(TablesPerSectionViewModel table){
            await OnTableClicked.InvokeAsync(table);
        }

        #region Layout
        /// <summary>
        /// Builds the markup by hand; the integer sequence numbers must stay fixed and unique per
        /// source position because Blazor's diffing matches frames between renders by them, so
        /// edits should add new numbers rather than renumber.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Card>(0);
            builder.AddAttribute(1, "Class", "section-tables__container");
            builder.AddAttribute(2, "Shadow", Shadow.Large);
            // Colours come from the fields set in TableAdjustment, so this style reflects the
            // scheme chosen at the last parameter set.
            builder.AddAttribute(3, "Style", $"background-color:{_backgroundColor}; border: 1px solid {_borderColor};");
            builder.AddAttribute(4, "WhiteText", true);
            // TablePerSection is read when the click happens, so the callback receives whatever
            // model is current at that moment.
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CardClicked(TablePerSection)));
            builder.AddAttribute(6, "Margin", Margin.Is0);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<CardBody>(8);
                cardBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(bodyBuilder =>
                {
                    //Top left: cashier
                    bodyBuilder.OpenComponent<CardText>(10);
                    bodyBuilder.AddAttribute(11, "Position", Position.Absolute.Top.Is0.Start.Is0);
                    bodyBuilder.AddAttribute(12, "Padding", Padding.Is2);
                    bodyBuilder.AddAttribute(13, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        // The CardText wrapper is always emitted; only its inner Div depends on
                        // the flag, so a hidden label still leaves an empty positioned element.
                        if (_visibilityHelper.TopLeft)
                        {
                            textBuilder.OpenComponent<Div>(14);
                            textBuilder.AddAttribute(15, "Style", "color:" + _textColor + ";");
                            textBuilder.AddAttribute(16, "TextSize", TextSize.ExtraSmall);
                            textBuilder.AddAttribute(17, "TextWeight", TextWeight.Light);
                            textBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(divBuilder =>
                            {
                                divBuilder.AddContent(19, TablePerSection.CashierName);
                            }));
                            textBuilder.CloseComponent();
                        }
                    }));
                    bodyBuilder.CloseComponent();
                    // Adds whitespace markup between the positioned texts.
                    bodyBuilder.AddMarkupContent(20, "\n            ");

                    //Top right: covers
                    bodyBuilder.OpenComponent<CardText>(21);
                    bodyBuilder.AddAttribute(22, "Position", Position.Absolute.Top.Is0.End.Is0);
                    bodyBuilder.AddAttribute(23, "Padding", Padding.Is2);
                    bodyBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        if (_visibilityHelper.TopRight)
                        {
                            textBuilder.OpenComponent<Div>(25);
                            textBuilder.AddAttribute(26, "Style", "color:" + _textColor + ";");
                            textBuilder.AddAttribute(27, "TextSize", TextSize.ExtraSmall);
                            textBuilder.AddAttribute(28, "Class", "align");
                            textBuilder.AddAttribute(29, "ChildContent", (RenderFragment)(divBuilder =>
                            {
                                divBuilder.OpenComponent<Icon>(30);
                                divBuilder.AddAttribute(31, "Name", IconName.Users);
                                divBuilder.CloseComponent();
                                divBuilder.AddMarkupContent(32, "\n                        ");
                                // Covers are written after the users icon and the whitespace
                                // markup.
                                divBuilder.AddContent(33, TablePerSection.Covers);
                            }));
                            textBuilder.CloseComponent();
                        }
                    }));
                    bodyBuilder.CloseComponent();
                    bodyBuilder.AddMarkupContent(34, "\n            ");

                    //Center: table code
                    bodyBuilder.OpenComponent<CardText>(35);
                    // Top 50 and Start 50 place the corner at the middle, and Translate.Middle
                    // shifts it back by half its size so the table code sits centred.
                    bodyBuilder.AddAttribute(36, "Position", Position.Absolute.Top.Is50.Start.Is50.Translate.Middle);
                    bodyBuilder.AddAttribute(37, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        if (_visibilityHelper.Center)
                        {
                            textBuilder.OpenComponent<Div>(38);
                            textBuilder.AddAttribute(39, "Style", "color:" + _textColor + ";");
                            textBuilder.AddAttribute(40, "TextSize", TextSize.ExtraLarge);
                            textBuilder.AddAttribute(41, "TextWeight", TextWeight.Light);
                            textBuilder.AddAttribute(42, "ChildContent", (RenderFragment)(divBuilder =>
                            {
                                divBuilder.AddContent(43, TablePerSection.TableCode);
                            }));
                            textBuilder.CloseComponent();
                        }
                    }));
                    bodyBuilder.CloseComponent();
                    bodyBuilder.AddMarkupContent(44, "\n            ");

                    //Bottom left: open time
                    bodyBuilder.OpenComponent<CardText>(45);
                    bodyBuilder.AddAttribute(46, "Position", Position.Absolute.Bottom.Is0.Start.Is0);
                    bodyBuilder.AddAttribute(47, "Padding", Padding.Is2);
                    bodyBuilder.AddAttribute(48, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        if (_visibilityHelper.BottomLeft)
                        {
                            textBuilder.OpenComponent<Div>(49);
                            textBuilder.AddAttribute(50, "Style", "color:" + _textColor + ";");
                            textBuilder.AddAttribute(51, "TextSize", TextSize.ExtraSmall);
                            textBuilder.AddAttribute(52, "ChildContent", (RenderFragment)(divBuilder =>
                            {
                                // A missing OpenTime renders as empty text; otherwise it is
                                // formatted as two-digit hours and minutes with a literal colon.
                                divBuilder.AddContent(53, TablePerSection.OpenTime.HasValue
                                    ? TablePerSection.OpenTime.Value.ToString(@"hh\:mm")
                                    : string.Empty);
                            }));
                            textBuilder.CloseComponent();
                        }
                    }));
                    bodyBuilder.CloseComponent();
                    bodyBuilder.AddMarkupContent(54, "\n            ");

                    //Bottom right: running total
                    bodyBuilder.OpenComponent<CardText>(55);
                    bodyBuilder.AddAttribute(56, "Position", Position.Absolute.Bottom.Is0.End.Is0);
                    bodyBuilder.AddAttribute(57, "Padding", Padding.Is2);
                    bodyBuilder.AddAttribute(58, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        if (_visibilityHelper.BottomRight)
                        {
                            textBuilder.OpenComponent<Div>(59);
                            textBuilder.AddAttribute(60, "Style", "color:" + _textColor + ";");
                            textBuilder.AddAttribute(61, "TextSize", TextSize.ExtraSmall);
                            textBuilder.AddAttribute(62, "Class", "align");
                            textBuilder.AddAttribute(63, "ChildContent", (RenderFragment)(divBuilder =>
                            {
                                // The null-conditional call yields null when RunTotal is absent,
                                // rendering no amount; otherwise two decimals are shown, for
                                // example 12.5 becomes "12.50", and the dollar icon follows.
                                divBuilder.AddContent(64, TablePerSection.RunTotal?.ToString("0.00"));
                                divBuilder.AddMarkupContent(65, "\n                        ");
                                divBuilder.OpenComponent<Icon>(66);
                                divBuilder.AddAttribute(67, "Name", IconName.DollarSign);
                                divBuilder.CloseComponent();
                            }));
                            textBuilder.CloseComponent();
                        }
                    }));
                    bodyBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            // Closes the Card opened at sequence 0; each Open call above is paired with a matching
            // Close in the same builder.
            builder.CloseComponent();
        }
        #endregion
    }
}
