/*
 * Holds one document record as a flat set of nullable properties, with three nested enums for its
 * type and action fields. Each property carries a PylonPropertyName string that is separate from
 * its C# name. Renaming a property leaves that string unchanged, so anything keyed on the
 * attribute keeps working. Editing the string changes what the attribute reports.
 */
using System;
using GalteNo.Shared.Attributes;

namespace GalteNo.Shared.Dtos.DocEntries;

public class PDAFailedEIPDocDto
{
	/// <summary>
	/// Values are explicit and leave gaps (14 to 17, 20 to 29, 34), so reordering members keeps
	/// every number. A cast from an unlisted number still yields a value that matches no member.
	/// </summary>
	public enum CommReturnTypeEnum
	{
		Undefined					= 0,
		Quotation             = 1,
		Order                 = 2,
		Deliv                 = 3,
		Invoice               = 4,
		DelivInv              = 5,
		Receipt               = 6,
		SDeliv                = 7,
		SInv                  = 8,
		Return                = 9,
		CredInv               = 10,
		CredDelivInv          = 11,
		CredReceipt           = 12,
		SCredInv              = 13,
		Expenses              = 18,
		Income                = 19,
		Inv                   = 30,
		Import                = 31,
		Export                = 32,
		ExpImp                = 33,
		Compo                 = 35,
		DeCompo				         = 36,
		WOrder                = 37
	}

	/// <summary>
	/// Uses the same numbers as CommReturnTypeEnum plus Rebates (14) and ExpCost (38), so a cast
	/// between the two enums keeps the number but those two have no counterpart.
	/// </summary>
	public enum CommTypeBehaviourEnum
	{
		Undefined = 0,
		Quotation = 1,
		Order = 2,
		Deliv = 3,
		Invoice = 4,
		DelivInv = 5,
		Receipt = 6,
		SDeliv = 7,
		SInv = 8,
		Return = 9,
		CredInv = 10,
		CredDelivInv = 11,
		CredReceipt = 12,
		SCredInv = 13,
		Rebates = 14,
		Expenses = 18,
		Income = 19,
		Inv = 30,
		Import = 31,
		Export = 32,
		ExpImp = 33,
		Compo = 35,
		DeCompo = 36,
		WOrder = 37,
		ExpCost = 38,
	}

	public enum EIPActionKindEnum
	{
		NotSend = 0,
		Open = 1,
		Closed = 2
	}
	
	[PylonPropertyName("HEID")]
	public string ID { get; set; }
	
	[PylonPropertyName("HECASHID")]
	public string Cashier { get; set; }
	
	[PylonPropertyName("HEBILLCSTMID")]
	public string Customer { get; set; }
	
	[PylonPropertyName("HEDOCCODE")]
	public string DocCode { get; set; }
	
	[PylonPropertyName("DOCTYPE")]
	public string DocType { get; set; }
	
	/// <summary>
	/// These enum properties are nullable, so a missing value can be null rather than Undefined.
	/// </summary>
	[PylonPropertyName("HECMDTTYPE")]
	public CommTypeBehaviourEnum? CmdType { get; set; }
	
	[PylonPropertyName("HECMDTTYPESOURCE")]
	public CommReturnTypeEnum? CmdTypeSource { get; set; }
	
	[PylonPropertyName("HEENTRYDATE")]
	public DateTime? EntryDate { get; set; }
	
	[PylonPropertyName("HETTOTALVAL")]
	public decimal? Total { get; set; }
	
	[PylonPropertyName("HEERRORMESSAGES")]
	public string ErrorMessages { get; set; }
	
	[PylonPropertyName("HEEIPACTIONKIND")]
	public EIPActionKindEnum? EIPActionKind { get; set; }
	
	[PylonPropertyName("ISPRINTED")]
	public short? IsPrinted { get; set; }
}
