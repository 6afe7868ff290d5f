/*
 * Holds show-or-hide flags for five positions: the four corners and the center.
 */
namespace GalteNo.Shared.Helpers
{
    public class TableElementsVisibilityHelper
    {
        public bool TopLeft { get; set; }
        public bool TopRight { get; set; }
        public bool Center { get; set; }
        public bool BottomLeft { get; set; }
        public bool BottomRight { get; set; }
    }
}
