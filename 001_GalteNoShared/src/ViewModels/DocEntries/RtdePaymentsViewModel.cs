/*
 * Serializable payment row filled by PylonPropertyMapper. RetDocEntriesViewModel keeps a list of
 * these in RtdePayments.
 */
using GalteNo.Shared.Attributes;
using System;

namespace GalteNo.Shared.ViewModels.DocEntries;

[Serializable]
public class RtdePaymentsViewModel
{
	[PylonPropertyName("heID")]
	public string ID { get; set; }

	[PylonPropertyName("heRtdeID")]
	public string RtdeID { get; set; }

	[PylonPropertyName("heRpmdID")]
	public string RpmdID { get; set; }

	/// <summary>
	/// Stays null when the column is absent or holds DBNull.
	/// </summary>
	[PylonPropertyName("hePayAmount")]
	public decimal? PayAmount { get; set; }

	[PylonPropertyName("heCrcrID")]
	public string CrcrID { get; set; }

	[PylonPropertyName("heEptrID")]
	public string EptrID { get; set; }
}
