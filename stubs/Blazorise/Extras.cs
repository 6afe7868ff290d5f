// Stands in for Blazorise.Animate (Animate, Animations.ZoomIn), Blazorise.SpinKit (the wave spinner) and
// Blazorise.Components (SelectList, an input of Inputs.cs), as GalteNo uses them. Their CSS is in wwwroot/blazorise.css.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise.Animate
{
    public interface IAnimation
    {
        string Name { get; }
    }

    public static class Animations
    {
        private sealed record Animation(string Name) : IAnimation;

        public static IAnimation ZoomIn { get; } = new Animation("zoomIn");
    }

    /// <summary>Plays a CSS animation when its content appears.</summary>
    public class Animate : ComponentBase
    {
        [Parameter] public IAnimation Animation { get; set; }
        [Parameter] public bool Auto { get; set; }
        [Parameter] public TimeSpan? Duration { get; set; }
        [Parameter] public int? DelayMilliseconds { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Auto && Animation != null ? "animate__animated animate__" + Animation.Name : null);
            builder.AddAttribute(2, "style", $"animation-duration:{(Duration ?? TimeSpan.FromMilliseconds(1000)).TotalMilliseconds}ms;animation-delay:{DelayMilliseconds ?? 0}ms;");
            builder.AddContent(3, ChildContent);
            builder.CloseElement();
        }
    }
}

namespace Blazorise.SpinKit
{
    public enum SpinKitType { Wave }

    /// <summary>div.sk-wave with five bars in Color.</summary>
    public class SpinKit : ComponentBase
    {
        [Parameter] public SpinKitType Type { get; set; }
        [Parameter] public string Size { get; set; }
        [Parameter] public string Color { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sk-wave");
            builder.AddAttribute(2, "style", Size == null ? null : $"width:{Size};height:{Size};");
            for (var i = 0; i < 5; i++)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "sk-wave-rect");
                builder.AddAttribute(5, "style", $"background-color:{Color};animation-delay:{-1.2 + i * 0.1:0.0}s;".Replace(',', '.'));
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}

namespace Blazorise.Components
{
    /// <summary>select.form-select of Data, with a first option DefaultItemText for the default value.</summary>
    public class SelectList<TItem, TValue> : InputComponent<TValue>
    {
        [Parameter] public IEnumerable<TItem> Data { get; set; }
        [Parameter] public Func<TItem, string> TextField { get; set; }
        [Parameter] public Func<TItem, TValue> ValueField { get; set; }
        [Parameter] public string DefaultItemText { get; set; }
        [Parameter] public TValue SelectedValue { get; set; }
        [Parameter] public EventCallback<TValue> SelectedValueChanged { get; set; }
        [Parameter] public System.Linq.Expressions.Expression<Func<TValue>> SelectedValueExpression { get; set; }

        protected override string Tag => "select";
        protected override string ControlClass => "form-select";
        protected override TValue CurrentValue => SelectedValue;
        protected override System.Linq.Expressions.LambdaExpression BoundExpression => SelectedValueExpression;

        /// <summary>No value selects the DefaultItemText option.</summary>
        protected override string Format(TValue value) => value?.ToString() ?? "";

        protected override Task SetValue(TValue value)
        {
            SelectedValue = value;
            return SelectedValueChanged.InvokeAsync(value);
        }

        protected override bool TryParse(string text, out TValue value)
        {
            var item = (Data ?? []).FirstOrDefault(i => ValueField(i)?.ToString() == text);
            value = item is null ? default : ValueField(item);
            return true;
        }

        protected override void BuildContent(RenderTreeBuilder builder)
        {
            if (DefaultItemText != null)
            {
                builder.OpenElement(20, "option");
                builder.AddAttribute(21, "value", "");
                builder.AddContent(22, DefaultItemText);
                builder.CloseElement();
            }

            foreach (var item in Data ?? [])
            {
                builder.OpenElement(23, "option");
                builder.AddAttribute(24, "value", ValueField(item)?.ToString());
                builder.AddContent(25, TextField(item));
                builder.CloseElement();
            }
        }
    }
}
