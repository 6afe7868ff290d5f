using GalteNo.Shared.Attributes;
using System;
using System.Linq;

namespace GalteNo.Shared.Dtos.DocEntries
{
    /// <summary>
    /// One VAT rate line of a document. With VATPercent 24 and TSubjectValue 100.00, TVATValue
    /// would be 24.00; charges and their VAT are kept apart in TCharges fields.
    /// </summary>
    [Serializable]
    public class RtdeVATAnalysisDto
    {
        #region Constructor
        /// <summary>
        /// Parameterless constructor lets serializers create the object before filling properties.
        /// </summary>
        public RtdeVATAnalysisDto()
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
        /// Ποσοστό Φ.Π.Α. 
        /// </summary>
        [PylonPropertyName("heVATPercent")]
        public decimal? VATPercent { get; set; }

        /// <summary>
        /// Συνολικό ποσό αναλογιστικό ΦΠΑ'.
        /// </summary>
        [PylonPropertyName("heTSubjectValue")]
        public decimal? TSubjectValue { get; set; }

        /// <summary>
        /// Συνολικό ποσό ΦΠΑ
        /// </summary>
        [PylonPropertyName("heTVATValue")]
        public decimal? TVATValue { get; set; }

        /// <summary>
        /// Συνολικό ποσό ξεχωριστών χρεώσεων (πχ αποστολής)
        /// </summary>
        [PylonPropertyName("heTChargesValue")]
        public decimal? TChargesValue { get; set; }

        /// <summary>
        /// Ποσό ΦΠΑ πάνω στα έξτρα ποσά (πχ αποστολής) 
        /// </summary>
        [PylonPropertyName("heTChargesVATValue")]
        public decimal? TChargesVATValue { get; set; }
        #endregion
    }
}
