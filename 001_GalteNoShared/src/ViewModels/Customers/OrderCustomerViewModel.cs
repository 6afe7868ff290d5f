/*
 * Plain customer data for an order: identifiers, branch, contact details, tax number and address.
 * With no PylonPropertyName attributes, PylonPropertyMapper would fill none of its properties.
 */
namespace GalteNo.Shared.ViewModels.Customers
{
    public class OrderCustomerViewModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string CustBranchID { get; set; }
        public string CustBranchName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string TIN { get; set; }
        public string Address { get; set; }
    }
}
