namespace GalteNo.Components
{
    /// <summary>
    /// Colour code of an order line (PDAOrderLineEntryViewModel.Color). Black (0) is a line not yet sent;
    /// OrderItem shows Blue highlighted and any other code red.
    /// </summary>
    public enum ItemColor
    {
        Black = 0,
        Blue = 1
    }
}
