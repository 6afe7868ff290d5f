/*
 * Holds one order's customer data as string properties, each tagged with the external field name
 * it maps to.
 */
using GalteNo.Shared.Attributes;

namespace GalteNo.Shared.Dtos.Customers
{
    public class OrderCustomerDto
    {
        /// <summary>
        /// Id, Name and Code map to names with a "he" prefix, while the branch and contact fields
        /// below keep names identical to the property.
        /// </summary>
        [PylonPropertyName("heID")]
        public string Id { get; set; }

        [PylonPropertyName("heName")]
        public string Name { get; set; }

        [PylonPropertyName("heCode")]
        public string Code { get; set; }

        [PylonPropertyName("CustBranchID")]
        public string CustBranchID { get; set; }

        [PylonPropertyName("CustBranchName")]
        public string CustBranchName { get; set; }

        [PylonPropertyName("Phone")]
        public string Phone { get; set; }

        [PylonPropertyName("Email")]
        public string Email { get; set; }

        [PylonPropertyName("TIN")]
        public string TIN { get; set; }

        [PylonPropertyName("Address")]
        public string Address { get; set; }
    }
}
