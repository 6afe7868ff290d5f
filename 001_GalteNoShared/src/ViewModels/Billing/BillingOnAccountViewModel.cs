/*
 * Billing-account row filled by PylonPropertyMapper. Each PylonPropertyName gives the DataTable
 * column copied into the property below it, and all eight values are strings.
 */
using GalteNo.Shared.Attributes;

namespace GalteNo.Shared.ViewModels.Billing;

public class BillingOnAccountViewModel
{
    [PylonPropertyName("billID")]
    public string BillID { get; set; }

    /// <summary>
    /// The attribute names mix casing. DataTable name lookups ignore case unless two columns differ
    /// only by case, so they still match their columns.
    /// </summary>
    [PylonPropertyName("BillNO")]
    public string BillNo { get; set; }

    [PylonPropertyName("BillCustomer")]
    public string CustomerName { get; set; }

    /// <summary>
    /// Used for when a billing account hasn't a Customer set up
    /// </summary>
    [PylonPropertyName("billCustomerID")]
    public string BillCustomerId { get; set; }

    [PylonPropertyName("GroupGuest")]
    public string GroupName { get; set; }

    [PylonPropertyName("BillName")]
    public string BillName { get; set; }

    [PylonPropertyName("Room")]
    public string RoomCode { get; set; }

    [PylonPropertyName("MealPlan")]
    public string MealPlanCode { get; set; }
}
