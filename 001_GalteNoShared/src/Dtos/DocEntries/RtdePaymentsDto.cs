using GalteNo.Shared.Attributes;
using System;
using System.Linq;
using System.Text.Json.Serialization;

namespace GalteNo.Shared.Dtos.DocEntries
{
    /// <summary>
    /// One payment line of a retail document; a document can hold several, as in a split payment.
    /// </summary>
    [Serializable]
    public class RtdePaymentsDto
    {
        #region Constructor

        public RtdePaymentsDto()
        {

        }
        #endregion

        #region Properties

        /// <summary>
        /// PK
        /// </summary>
        [PylonPropertyName("heID")]
        public string ID { get; set; }

        /// <summary>
        /// FK from Ret.RetailDocuments
        /// </summary>
        [PylonPropertyName("heRtdeID")]
        public string RtdeID { get; set; }

        /// <summary>
        /// FK from ret.RetailPaymentMethodDetail
        /// </summary>
        [PylonPropertyName("heRpmdID")]
        public string RpmdID { get; set; }

        /// <summary>
        /// Η αξία της πληρωμής.
        /// </summary>
        [PylonPropertyName("hePayAmount")]
        public decimal? PayAmount { get; set; }

        /// <summary>
        /// FK from Int.CreditCards
        /// </summary>
        [PylonPropertyName("heCrcrID")]
        public string CrcrID { get; set; }

        /// <summary>
        /// No description is given for this field; it maps straight to heEptrID.
        /// </summary>
        [PylonPropertyName("heEptrID")]
        public string EptrID { get; set; }

        #endregion
    }
}
