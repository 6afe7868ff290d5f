/*
 * Selects the printed document kind passed alongside print data in print service calls.
 */
namespace GalteNo.Shared.Models
{
    public enum PrintEnumModel
    {
        Receipt = 0,
        Order = 1,
        Unofficial = 2,
        ReturnOrder = 3,
        ReturnReceipt = 4,
        SelfCons = 5,
        ReturnSelfCons = 6,
    }
}
