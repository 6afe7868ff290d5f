// Stands in for Blazorise.DataGrid as GalteNo's price-list picker uses it: columns by property name, a row click
// selects the row (SelectedRow/SelectedRowChanged), a pager of PageSize rows, EmptyTemplate when there is no data.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Blazorise.DataGrid;

public class DataGrid<TItem> : BaseComponent
{
    private readonly List<DataGridColumn<TItem>> _columns = new();
    private bool _hasCommandColumn;
    private int _page = 1;

    [Parameter] public IEnumerable<TItem> Data { get; set; }
    [Parameter] public TItem SelectedRow { get; set; }
    [Parameter] public EventCallback<TItem> SelectedRowChanged { get; set; }
    [Parameter] public bool Responsive { get; set; }
    [Parameter] public bool ShowPager { get; set; }
    [Parameter] public bool Hoverable { get; set; }
    [Parameter] public int PageSize { get; set; } = 10;
    [Parameter] public RenderFragment DataGridColumns { get; set; }
    [Parameter] public RenderFragment EmptyTemplate { get; set; }

    internal void AddColumn(DataGridColumn<TItem> column)
    {
        _columns.Add(column);
        StateHasChanged();
    }

    internal void AddCommandColumn()
    {
        _hasCommandColumn = true;
        StateHasChanged();
    }

    private int PageCount => Math.Max(1, (int)Math.Ceiling((Data?.Count() ?? 0) / (double)Math.Max(1, PageSize)));

    private async Task Select(TItem item)
    {
        SelectedRow = item;
        await SelectedRowChanged.InvokeAsync(item);
    }

    protected override string OwnClass => Responsive ? "table-responsive" : null;

    protected override void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<DataGrid<TItem>>>(20);
        builder.AddComponentParameter(21, "Value", this);
        builder.AddComponentParameter(22, "IsFixed", true);
        builder.AddComponentParameter(23, "ChildContent", DataGridColumns);
        builder.CloseComponent();

        var items = (Data ?? []).ToList();
        _page = Math.Min(_page, PageCount);
        builder.OpenElement(24, "table");
        builder.AddAttribute(25, "class", "table" + (Hoverable ? " table-hover" : ""));
        builder.OpenElement(26, "thead");
        builder.OpenElement(27, "tr");
        if (_hasCommandColumn)
            builder.AddMarkupContent(28, "<th></th>");
        // Header cells only show the caption and sort nothing on click, unlike the Blazorise
        // DataGrid, which sorts by a column when its header is clicked unless sorting is turned
        // off.
        foreach (var column in _columns)
        {
            builder.OpenElement(29, "th");
            builder.AddContent(30, column.Caption);
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(31, "tbody");
        if (items.Count == 0)
        {
            builder.OpenElement(32, "tr");
            builder.OpenElement(33, "td");
            builder.AddAttribute(34, "colspan", _columns.Count + (_hasCommandColumn ? 1 : 0));
            builder.AddContent(35, EmptyTemplate);
            builder.CloseElement();
            builder.CloseElement();
        }

        foreach (var item in items.Skip((_page - 1) * PageSize).Take(PageSize))
        {
            builder.OpenElement(36, "tr");
            builder.AddAttribute(37, "class", EqualityComparer<TItem>.Default.Equals(item, SelectedRow) ? "table-active" : null);
            builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Select(item)));
            if (_hasCommandColumn)
                builder.AddMarkupContent(39, "<td></td>");
            foreach (var column in _columns)
            {
                builder.OpenElement(40, "td");
                builder.AddContent(41, column.ValueOf(item));
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();

        if (!ShowPager || items.Count == 0)
            return;
        builder.OpenElement(42, "ul");
        builder.AddAttribute(43, "class", "pagination");
        for (var page = 1; page <= PageCount; page++)
        {
            var target = page;
            builder.OpenElement(44, "li");
            builder.AddAttribute(45, "class", "page-item" + (page == _page ? " active" : ""));
            builder.OpenElement(46, "button");
            builder.AddAttribute(47, "type", "button");
            builder.AddAttribute(48, "class", "page-link");
            builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _page = target));
            builder.AddContent(50, page);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}

/// <summary>A column showing the item's property named Field under Caption.</summary>
public class DataGridColumn<TItem> : ComponentBase
{
    [CascadingParameter] internal DataGrid<TItem> ParentDataGrid { get; set; }
    [Parameter] public string Field { get; set; }
    [Parameter] public string Caption { get; set; }

    protected override void OnInitialized() => ParentDataGrid?.AddColumn(this);

    /// <summary>
    /// A dotted Field such as "Customer.Name" finds no property here, so the cell stays empty;
    /// Blazorise follows such nested field paths.
    /// </summary>
    internal object ValueOf(TItem item) => item?.GetType().GetProperty(Field)?.GetValue(item);
}

/// <summary>The command column; with no editing it renders empty cells.</summary>
public class DataGridCommandColumn<TItem> : ComponentBase
{
    [CascadingParameter] internal DataGrid<TItem> ParentDataGrid { get; set; }

    protected override void OnInitialized() => ParentDataGrid?.AddCommandColumn();
}
