/*
 * Names the two horizontal swipe directions; LeftToRight is the default value.
 */
namespace GalteNo.Shared.Models
{
    public enum SwipeDirection
    {
        LeftToRight,
        RightToLeft
    }
}
