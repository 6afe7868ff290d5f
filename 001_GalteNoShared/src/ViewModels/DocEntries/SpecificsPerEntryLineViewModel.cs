using GalteNo.Shared.Attributes;
using System;

namespace GalteNo.Shared.ViewModels.DocEntries;

/// <summary>
/// Per-line status and notes record; RtelID holds the entry line's ID.
/// </summary>
[Serializable]
public class SpecificsPerEntryLineViewModel
{
	/// <summary>
	/// Entity's unique A/A
	/// </summary>
	[PylonPropertyName("heID")]
	public string ID { get; set; }

	/// <summary>
	/// Document entry's A/A
	/// </summary>
	[PylonPropertyName("heRtelID")]
	public string RtelID { get; set; }

	/// <summary>
	/// Source order item's status' A/A
	/// </summary>
	[PylonPropertyName("heRocsID")]
	public string RocsID { get; set; }

	/// <summary>
	/// Preparation item's status' A/A
	/// </summary>
	[PylonPropertyName("heRocpID")]
	public string RocpID { get; set; }

	/// <summary>
	/// User comments
	/// </summary>
	[PylonPropertyName("heNotes")]
	public string Notes { get; set; }
}
