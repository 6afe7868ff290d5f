/*
 * Serializable VAT analysis row: a VAT percentage with subject, VAT, charges and charges-VAT
 * values, all nullable decimals filled by PylonPropertyMapper. RetDocEntriesViewModel holds a list
 * of these in RtdeVATAnalysis.
 */
using GalteNo.Shared.Attributes;
using System;

namespace GalteNo.Shared.ViewModels.DocEntries;

[Serializable]
public class RtdeVATAnalysisViewModel
{
	[PylonPropertyName("heID")]
	public string ID { get; set; }

	[PylonPropertyName("heRtdeID")]
	public string RtdeID { get; set; }

	[PylonPropertyName("heVATPercent")]
	public decimal? VATPercent { get; set; }

	[PylonPropertyName("heTSubjectValue")]
	public decimal? TSubjectValue { get; set; }

	[PylonPropertyName("heTVATValue")]
	public decimal? TVATValue { get; set; }

	[PylonPropertyName("heTChargesValue")]
	public decimal? TChargesValue { get; set; }

	[PylonPropertyName("heTChargesVATValue")]
	public decimal? TChargesVATValue { get; set; }
}
