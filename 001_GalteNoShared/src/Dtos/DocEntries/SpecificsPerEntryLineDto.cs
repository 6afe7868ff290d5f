using GalteNo.Shared.Attributes;
using System;
using System.Linq;

namespace GalteNo.Shared.Dtos.DocEntries
{
    /// <summary>
    /// Per-line extra data tied to one entry line through RtelID.
    /// </summary>
    [Serializable]
    public class SpecificsPerEntryLineDto
    {
        #region Constructor

        /// <summary>
        /// Parameterless constructor lets serializers create the object before filling properties.
        /// </summary>
        public SpecificsPerEntryLineDto()
        {

        }

        #endregion

        #region Properties

        /// <summary>
        ///  PK
        /// </summary>
        [PylonPropertyName("heID")]
        public string ID { get; set; }

        /// <summary>
        /// FK from Ret.RetailEntryLines
        /// </summary>
        [PylonPropertyName("heRtelID")]
        public string RtelID { get; set; }

        /// <summary>
        /// FK from Ret.Sections
        /// </summary>
        [PylonPropertyName("heRocsID")]
        public string RocsID { get; set; }

        /// <summary>
        /// FK from Ret.Pos 
        /// </summary>
        [PylonPropertyName("heRocpID")]
        public string RocpID { get; set; }

        /// <summary>
        /// Σημειώσεις
        /// </summary>
        [PylonPropertyName("heNotes")]
        public string Notes { get; set; }

        #endregion
    }
}
