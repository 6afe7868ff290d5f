using Blazorise;

namespace GalteNo.Components.ViewModels
{
    /// <summary>
    /// Helper for the Sync shared component
    /// </summary>
    internal class CustomBadge
    {
        /// <summary>
        /// Colour, icon and text of one per-table sync result badge.
        /// </summary>
        public Color Color { get; set; }
        public IconName IconName { get; set; }

        public string Message { get; set; }

    }
}
