using GalteNo.Shared.ViewModels.Orders;

namespace GalteNo.Helpers.Orders;

/// <summary>
/// All checks return true for "disabled"; with nothing selected every action is enabled, except
/// discount when its field is hidden.
/// </summary>
public static class ItemDisabledHelper
{
    /// <summary>
    /// With exactly one selected line, enabled only when its Color is 0; two or more selected lines
    /// always disable it.
    /// </summary>
    public static bool IsItemSpecificsDisabled(PDAOrderEntryViewModel currentPDAOrderEntry)
    {
        // Selection is read fresh on each call; the result reflects OrderLines at the moment of
        // the call.
        var selectedLines = currentPDAOrderEntry.OrderLines.Where(x => x.IsLineSelected).ToList();

        if (selectedLines.Count == 0)
        {
            return false;
        }

        // Check if there are not exactly 1 line and if not all lines are open (color == 0)
        return !(selectedLines.Count(x => x.IsLineSelected) <= 1 &&
                 selectedLines.Any(x => x.Color == 0));
    }

    public static bool IsCourseDisabled(PDAOrderEntryViewModel currentPDAOrderEntry)
    {
        var selectedLines = currentPDAOrderEntry.OrderLines.Where(x => x.IsLineSelected).ToList();

        if (selectedLines.Count == 0)
        {
            return false;
        }

        // Check if there are not exactly 1 line and if not all lines are open (color == 0)
        return !(selectedLines.Count(x => x.IsLineSelected) <= 1 &&
                 selectedLines.Any(x => x.Color == 0));
    }

    public static bool IsAlterMUDisabled(PDAOrderEntryViewModel currentPDAOrderEntry)
    {
        var selectedLines = currentPDAOrderEntry.OrderLines.Where(x => x.IsLineSelected).ToList();

        if (selectedLines.Count == 0)
        {
            return false;
        }

        // Check if there are not exactly 1 line and if not all lines are open (color == 0)
        return !(selectedLines.Count(x => x.IsLineSelected) <= 1 &&
                 selectedLines.Any(x => x.Color == 0));
    }

    /// <summary>
    /// Adds one rule to the shared check: the single selected line must also have AllowChangePrice
    /// set.
    /// </summary>
    public static bool IsPriceDisabled(PDAOrderEntryViewModel currentPDAOrderEntry)
    {
        var selectedLines = currentPDAOrderEntry.OrderLines.Where(x => x.IsLineSelected).ToList();

        if (selectedLines.Count == 0)
        {
            return false;
        }

        // Check if there are not exactly 1 line and if not all lines are open (color == 0)
        return !(selectedLines.Count(x => x.IsLineSelected) <= 1 &&
                 (selectedLines.Any(x => x.Color == 0) && !selectedLines.Any(x => !x.AllowChangePrice)));
    }

    /// <summary>
    /// lineDiscountNoVisible wins over the selection, so discount is disabled even when no line is
    /// selected.
    /// </summary>
    public static bool IsDiscountDisabled(PDAOrderEntryViewModel currentPDAOrderEntry, bool lineDiscountNoVisible)
    {
        if (lineDiscountNoVisible)
        {
            return true;
        }

        var selectedLines = currentPDAOrderEntry.OrderLines.Where(x => x.IsLineSelected).ToList();

        if (selectedLines.Count == 0)
        {
            return false;
        }

        // Check if there are not exactly 1 line and if not all lines are open (color == 0)
        return !(selectedLines.Count(x => x.IsLineSelected) <= 1 &&
                 selectedLines.Any(x => x.Color == 0));
    }

    public static bool IsQuantityDisabled(PDAOrderEntryViewModel currentPDAOrderEntry)
    {
        var selectedLines = currentPDAOrderEntry.OrderLines.Where(x => x.IsLineSelected).ToList();

        if (selectedLines.Count == 0)
        {
            return false;
        }

        // Check if there are not exactly 1 line and if not all lines are open (color == 0)
        return !(selectedLines.Count(x => x.IsLineSelected) <= 1 &&
                 selectedLines.Any(x => x.Color == 0));
    }

    /// <summary>
    /// Unlike the other checks, delete ignores how many lines are selected: two open lines can be
    /// deleted, but any selected line with a nonzero Color disables it.
    /// </summary>
    public static bool IsDeleteDisabled(PDAOrderEntryViewModel currentPDAOrderEntry)
    {
        var selectedLines = currentPDAOrderEntry.OrderLines.Where(x => x.IsLineSelected).ToList();

        if (selectedLines.Count == 0)
        {
            return false;
        }

        return selectedLines.Any(x => x.Color != 0);
    }
}
