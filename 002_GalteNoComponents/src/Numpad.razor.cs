/*
 * Renders a Blazorise numeric keypad as a three-column grid of large buttons and reports each
 * press to the parent through NumpadClicked as a key string. BuildRenderTree wraps the grid around
 * BuildKeys, which adds digits 1–9, backspace "b", "0", the check key "c" and, when UseDecimals is
 * set, "." and "clear". AddKey builds each button and binds its click to ButtonClicked for that
 * key.
 */
using Blazorise;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace GalteNo.Components;

public class Numpad : ComponentBase
{
    #region Parameters
    [Parameter]
    public EventCallback<string> NumpadClicked { get; set; }

    [Parameter]
    public bool UseDecimals { get; set; }
    #endregion Parameters

    #region Events
    public async Task ButtonClicked(string button)
    {
        await NumpadClicked.InvokeAsync(button);
    }
    #endregion Events

    #region Rendering
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Grid>(0);
        builder.AddComponentParameter(1, "Class", "numpad");
        builder.AddComponentParameter(2, "Columns", GridColumns.Are3);
        builder.AddComponentParameter(3, "Gap", Gap.Is2);
        builder.AddComponentParameter(4, "Padding", Padding.Is1.OnX);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildKeys);
        builder.CloseComponent();
    }

    private void BuildKeys(RenderTreeBuilder builder)
    {
        // All nine digit buttons share sequence 10 because they come from one source position in
        // the loop; Blazor tells them apart by order.
        for (var digit = 1; digit <= 9; digit++)
        {
            var key = digit.ToString();
            AddKey(builder, 10, key, TextContent(key));
        }

        AddKey(builder, 20, "b", IconContent(IconName.Backspace));
        AddKey(builder, 30, "0", TextContent("0"));

        if (UseDecimals)
        {
            AddKey(builder, 40, ".", TextContent("."));
            AddKey(builder, 50, "clear", TextContent("C"));
        }

        // Without decimals the empty string is still non-null, so AddKey still sets Class, just to
        // nothing.
        AddKey(builder, 60, "c", IconContent(IconName.Check), TextColor.White, Background.Success, UseDecimals ? "numpad-btn-span" : "");
    }

    /// <summary>
    /// Each key uses sequence numbers from its base to base+6, so bases 10 apart never overlap.
    /// Null colours fall back to success text on a light background.
    /// </summary>
    private void AddKey(RenderTreeBuilder builder, int sequence, string key, RenderFragment content,
        TextColor textColor = null, Background background = null, string cssClass = null)
    {
        builder.OpenComponent<Button>(sequence);
        if (cssClass != null)
            builder.AddComponentParameter(sequence + 1, "Class", cssClass);
        builder.AddComponentParameter(sequence + 2, "TextColor", textColor ?? TextColor.Success);
        builder.AddComponentParameter(sequence + 3, "Background", background ?? Background.Light);
        builder.AddComponentParameter(sequence + 4, "Size", (Size?)Size.Large);
        // The lambda captures this call's key, so each button reports its own value.
        builder.AddComponentParameter(sequence + 5, "Clicked", EventCallback.Factory.Create<MouseEventArgs>(this, () => ButtonClicked(key)));
        builder.AddAttribute(sequence + 6, "ChildContent", content);
        builder.CloseComponent();
    }

    private static RenderFragment TextContent(string text) => builder => builder.AddContent(0, text);

    private static RenderFragment IconContent(IconName name) => builder =>
    {
        builder.OpenComponent<Icon>(0);
        builder.AddComponentParameter(1, "Name", name);
        builder.CloseComponent();
    };
    #endregion Rendering
}
