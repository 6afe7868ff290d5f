/*
 * Holds one line of a retail entry as plain settable properties, plus the nested enums that its
 * typed fields use. It has no methods or logic, so nothing here computes or checks the totals,
 * discounts or quantities it carries. Each property has a PylonPropertyName attribute whose string
 * is the property name with a "he" prefix, so the pairing between the two naming schemes lives
 * only in these attributes. Value-type fields are nullable, so a field that was never set stays
 * null instead of collapsing to 0 or to an enum's first member.
 */
using GalteNo.Shared.Attributes;
using System.Collections.Generic;

namespace GalteNo.Shared.ViewModels.DocEntries
{
    [System.Serializable]
    public class RetailEntryLinesViewModel
    {
        [PylonPropertyName("heID")]
        public string ID { get; set; }

        [PylonPropertyName("heRtdeID")]
        public string RtdeID { get; set; }

        /// <summary>
        /// Null means the value is unset, which is distinct from Undefined (0), so readers must
        /// handle both cases.
        /// </summary>
        [PylonPropertyName("heCmdtType")]
        public CommTypeBehaviourEnum? CmdtType { get; set; }

        [PylonPropertyName("heLineNum")]
        public int? LineNum { get; set; }

        [PylonPropertyName("heLineType")]
        public CommLineTypeEnum? LineType { get; set; }

        [PylonPropertyName("heScanCode")]
        public string ScanCode { get; set; }

        [PylonPropertyName("heScanCodeType")]
        public ItemScanCodeTypeEnum? ScanCodeType { get; set; }

        [PylonPropertyName("heScanPropData")]
        public string ScanPropData { get; set; }

        [PylonPropertyName("heItemID")]
        public string ItemID { get; set; }

        [PylonPropertyName("heItemCode")]
        public string ItemCode { get; set; }

        [PylonPropertyName("heItemDescription")]
        public string ItemDescription { get; set; }

        [PylonPropertyName("heItemType")]
        public ItemTypeEnum? ItemType { get; set; }

        [PylonPropertyName("heVtctID")]
        public string VtctID { get; set; }

        [PylonPropertyName("heVATPercent")]
        public decimal? VATPercent { get; set; }

        [PylonPropertyName("heValDistrFactor")]
        public decimal? ValDistrFactor { get; set; }

        /// <summary>
        /// AlterMsntID/AlterQty, AMsntID/AQty and BMsntID/BQty form ID-and-quantity pairs, but
        /// nothing keeps each pair in step, so a quantity can be present without its ID.
        /// </summary>
        [PylonPropertyName("heItacID")]
        public string ItacID { get; set; }

        [PylonPropertyName("heAlterMsntID")]
        public string AlterMsntID { get; set; }

        [PylonPropertyName("heAlterQty")]
        public decimal? AlterQty { get; set; }

        [PylonPropertyName("heAMsntID")]
        public string AMsntID { get; set; }

        [PylonPropertyName("heAQty")]
        public decimal? AQty { get; set; }

        [PylonPropertyName("heBMsntID")]
        public string BMsntID { get; set; }

        [PylonPropertyName("heBQty")]
        public decimal? BQty { get; set; }

        [PylonPropertyName("heOriginPrice")]
        public decimal? OriginPrice { get; set; }

        [PylonPropertyName("hePrice")]
        public decimal? Price { get; set; }

        /// <summary>
        /// Every figure from here to TTotalVal is stored exactly as assigned. For example,
        /// TTotalVal is not derived from TNetVal and TVATVal, so a caller that changes one value
        /// must update the related ones itself.
        /// </summary>
        [PylonPropertyName("heTGrossVal")]
        public decimal? TGrossVal { get; set; }

        [PylonPropertyName("heTGrossVATVal")]
        public decimal? TGrossVATVal { get; set; }

        [PylonPropertyName("heTDiscItemPerc")]
        public decimal? TDiscItemPerc { get; set; }

        [PylonPropertyName("heTDiscItemVal")]
        public decimal? TDiscItemVal { get; set; }

        /// <summary>
        /// DiscKindItem pairs by name with TDiscItemPerc/TDiscItemVal, as DiscKindDpol and
        /// DiscKindLine do with their own pairs. No code here ties the kind to which member of the
        /// pair is filled.
        /// </summary>
        [PylonPropertyName("heDiscKindItem")]
        public DiscKindEnum? DiscKindItem { get; set; }

        [PylonPropertyName("heTDiscDPolPerc")]
        public decimal? TDiscDPolPerc { get; set; }

        [PylonPropertyName("heTDiscDPolVal")]
        public decimal? TDiscDPolVal { get; set; }

        [PylonPropertyName("heDiscKindDpol")]
        public DiscKindEnum? DiscKindDpol { get; set; }

        [PylonPropertyName("heTDiscLinePerc")]
        public decimal? TDiscLinePerc { get; set; }

        [PylonPropertyName("heTDiscLineVal")]
        public decimal? TDiscLineVal { get; set; }

        [PylonPropertyName("heDiscKindLine")]
        public DiscKindEnum? DiscKindLine { get; set; }

        [PylonPropertyName("heTDiscLoyaltyVal")]
        public decimal? TDiscLoyaltyVal { get; set; }

        [PylonPropertyName("heTDiscTrdrVal")]
        public decimal? TDiscTrdrVal { get; set; }

        [PylonPropertyName("heTDiscEntryVal")]
        public decimal? TDiscEntryVal { get; set; }

        [PylonPropertyName("heTTotalDiscVal")]
        public decimal? TTotalDiscVal { get; set; }

        [PylonPropertyName("heTTotalDiscVATVal")]
        public decimal? TTotalDiscVATVal { get; set; }

        [PylonPropertyName("heTNetVal")]
        public decimal? TNetVal { get; set; }

        [PylonPropertyName("heTVATVal")]
        public decimal? TVATVal { get; set; }

        [PylonPropertyName("heTTotalVal")]
        public decimal? TTotalVal { get; set; }

        [PylonPropertyName("heAgntID")]
        public string AgntID { get; set; }

        [PylonPropertyName("heBsutID")]
        public string BsutID { get; set; }

        [PylonPropertyName("heJustification")]
        public string Justification { get; set; }

        [PylonPropertyName("heComment")]
        public string Comment { get; set; }

        [PylonPropertyName("heIatl01ID")]
        public string Iatl01ID { get; set; }

        [PylonPropertyName("heIatl02ID")]
        public string Iatl02ID { get; set; }

        [PylonPropertyName("heIatl03ID")]
        public string Iatl03ID { get; set; }

        /// <summary>
        /// LinkedLineID and ReturnableLineID hold other lines' IDs as plain strings, with no check
        /// that those lines exist.
        /// </summary>
        [PylonPropertyName("heLinkedLineID")]
        public string LinkedLineID { get; set; }

        [PylonPropertyName("heResOrderSpecs")]
        public string ResOrderSpecs { get; set; }

        [PylonPropertyName("heResOrderSpecs2")]
        public string ResOrderSpecs2 { get; set; }

        [PylonPropertyName("heRpcsID")]
        public string RpcsID { get; set; }

        [PylonPropertyName("heKitMaterialCalc")]
        public KitCalculationEnum? KitMaterialCalc { get; set; }

        [PylonPropertyName("heRtelID")]
        public string RtelID { get; set; }

        [PylonPropertyName("heCmpsID")]
        public string CmpsID { get; set; }

        [PylonPropertyName("heRsmcID")]
        public string RsmcID { get; set; }

        [PylonPropertyName("hePaidQuantity")]
        public decimal? PaidQuantity { get; set; }

        /// <summary>
        /// PaidStatus, GiftVoucher, PrepCommand, IsSentToPrepCenter and Seat are plain nullable
        /// shorts, with no named values or range limits defined here.
        /// </summary>
        [PylonPropertyName("hePaidStatus")]
        public short? PaidStatus { get; set; }

        [PylonPropertyName("heReturnableLineID")]
        public string ReturnableLineID { get; set; }

        [PylonPropertyName("heGiftVoucher")]
        public short? GiftVoucher { get; set; }

        [PylonPropertyName("heGfvcID")]
        public string GfvcID { get; set; }

        [PylonPropertyName("hePrepCommand")]
        public short? PrepCommand { get; set; }

        [PylonPropertyName("heLotnID")]
        public string LotnID { get; set; }

        [PylonPropertyName("heSrnmID")]
        public string SrnmID { get; set; }

        [PylonPropertyName("heOfferID")]
        public string OfferID { get; set; }

        [PylonPropertyName("heOffnID")]
        public string OffnID { get; set; }

        [PylonPropertyName("heDiscNotAllow")]
        public string DiscNotAllow { get; set; }

        [PylonPropertyName("hePayoffPoints")]
        public decimal? PayoffPoints { get; set; }

        [PylonPropertyName("heLineFlags")]
        public string LineFlags { get; set; }

        [PylonPropertyName("heClassTypeID")]
        public string ClassTypeID { get; set; }

        [PylonPropertyName("heClassCatID")]
        public string ClassCatID { get; set; }

        [PylonPropertyName("heIsSentToPrepCenter")]
        public short? IsSentToPrepCenter { get; set; }

        [PylonPropertyName("heVtexID")]
        public string VtexID { get; set; }

        [PylonPropertyName("heProposedGiftQty")]
        public decimal? ProposedGiftQty { get; set; }

        [PylonPropertyName("heGfrcID")]
        public string GfrcID { get; set; }

        [PylonPropertyName("heSeat")]
        public short? Seat { get; set; }

        /// <summary>
        /// Starts as an empty list, so Add works on a new instance. The setter can still assign
        /// null, so readers should not assume the list is non-null.
        /// </summary>
        [PylonPropertyName("heSpecificsPerEntryLine")]
        public List<SpecificsPerEntryLineViewModel> SpecificsPerEntryLine { get; set; } = new List<SpecificsPerEntryLineViewModel>();


        /// <summary>
        /// The values are implicit and count from 0 in declaration order, so Item is 0 and
        /// CrtCollItem is 5. Inserting a member shifts every member after it.
        /// </summary>
        public enum ItemScanCodeTypeEnum
        {
            Item,
            FactCode,
            AuxCode,
            AlterCode,
            CollItem,
            CrtCollItem
        }

        /// <summary>
        /// The values are implicit, so Item is 0 through Pcks at 6. Gift here is 4, unrelated to
        /// CommLineTypeEnum.Gift, which is 1.
        /// </summary>
        public enum ItemTypeEnum
        {
            Item,
            Service,
            Charge,
            Asset,
            Gift,
            Cmptt,
            Pcks
        }

        /// <summary>
        /// None is 0, Perc is 1 and Value is 2. Because the properties using this enum are
        /// nullable, both null and None can appear and mean different states.
        /// </summary>
        public enum DiscKindEnum
        {
            None,
            Perc,
            Value,
        }

        /// <summary>
        /// The values are explicit, so reordering these members does not renumber them.
        /// </summary>
        public enum KitCalculationEnum
        {
            KitCalc = 0,
            KitNonCalc = 1,
            MatCalc = 2,
            MatNonCalc = 3,
        }

        /// <summary>
        /// The values are implicit: Normal is 0, Gift is 1 and Returnable is 2.
        /// </summary>
        public enum CommLineTypeEnum
        {
            Normal,
            Gift,
            Returnable,
        }

        /// <summary>
        /// The values are explicit and leave gaps: 15 to 17, 20 to 29, and 34 have no name. Casting
        /// such an integer still succeeds, so (CommTypeBehaviourEnum)16 is a valid value whose
        /// ToString is "16".
        /// </summary>
        public enum CommTypeBehaviourEnum { Undefined = 0, Quotation = 1, Order = 2, Deliv = 3, Invoice = 4, DelivInv = 5, Receipt = 6, SDeliv = 7, SInv = 8, Return = 9, CredInv = 10, CredDelivInv = 11, CredReceipt = 12, SCredInv = 13, Rebates = 14, Expenses = 18, Income = 19, Inv = 30, Import = 31, Export = 32, ExpImp = 33, Compo = 35, DeCompo = 36, WOrder = 37, ExpCost = 38 }

    }
}
