/*
 * Builds Blazorise DataGrid columns for a grid of TItem rows: each helper opens the generic column
 * component, sets the given parameters under the caller's sequence numbers, and closes it.
 */
using Microsoft.AspNetCore.Components.Rendering;

// Stands in for the helper Razor generates from TableOrder.razor's DataGrid columns (that markup is not
// in the project; TableOrder.Rendering.razor.cs calls the helper).
namespace __Blazor.GalteNo.Components.Pages.TableOrder
{
    internal static class TypeInference
    {
        /// <summary>
        /// Adds a command column with no parameters set.
        /// </summary>
        public static void CreateDataGridCommandColumn_0<TItem>(RenderTreeBuilder __builder, int seq, object __syntheticArg0)
        {
            __builder.OpenComponent<global::Blazorise.DataGrid.DataGridCommandColumn<TItem>>(seq);
            __builder.CloseComponent();
        }

        public static void CreateDataGridColumn_1<TItem>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1)
        {
            __builder.OpenComponent<global::Blazorise.DataGrid.DataGridColumn<TItem>>(seq);
            __builder.AddComponentParameter(__seq0, "Field", __arg0);
            __builder.AddComponentParameter(__seq1, "Caption", __arg1);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Column 2 renders exactly as column 1, with its own Field and Caption.
        /// </summary>
        public static void CreateDataGridColumn_2<TItem>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1)
            => CreateDataGridColumn_1<TItem>(__builder, seq, __syntheticArg0, __seq0, __arg0, __seq1, __arg1);
    }
}
