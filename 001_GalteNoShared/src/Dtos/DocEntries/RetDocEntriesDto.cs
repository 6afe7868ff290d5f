using GalteNo.Shared.Attributes;
using System;
using System.Collections.Generic;

namespace GalteNo.Shared.Dtos.DocEntries
{
    /// <summary>
    /// Data object for a retail document header: every property maps to a source field named by its
    /// PylonPropertyName attribute, so renaming a C# property is safe but changing the attribute
    /// string breaks the mapping.
    /// </summary>
    [Serializable]
    public class RetDocEntriesDto
    {
        #region Constructor

        /// <summary>
        /// Parameterless constructor lets serializers create the object before filling properties.
        /// </summary>
        public RetDocEntriesDto()
        {

        }

        #endregion

        #region Enums

        /// <summary>
        /// Numeric values are part of the wire format, so existing values must not be renumbered;
        /// gaps such as 14 to 17 and 34 are left unused here.
        /// </summary>
        public enum CommReturnTypeEnum
        {
            Undefined = 0,
            Quotation = 1,  //Προσφορά
            Order = 2, //Παραγγελία
            Deliv = 3, //Δελτίο Αποστολής
            Invoice = 4, //Τιμολόγιο
            DelivInv = 5, //Τιμολόγιο με ταυτόχρονη εισαγωγή δελτίού αποστολής
            Receipt = 6, //Απόδειξη
            SDeliv = 7, //Δελτίο Ανταλλαγής
            SInv = 8, //Τιμολόγιο Ανταλλαγής
            Return = 9, //Δελτίο Επιστροφής
            CredInv = 10, //Πιστωτικό Τιμολόγιο
            CredDelivInv = 11, //Πιστωτικό Τιμολόγιο με ταυτόχρονη εισαγωγή Δελτίου Επιστροφής
            CredReceipt = 12, //Πιστωτικό Τιμολόγιο Απόδειξις
            SCredInv = 13, //Πιστωτικό Τιμολόγιο Ανταλλαγάς
            Expenses = 18, //Πάγιο Έξοδο
            Income = 19, //Πάγιο Έσοδο
            Inv = 30, //Τιμολόγιο
            Import = 31, //Δελτίο Αποστολής Εισαγωγών
            Export = 32, //Δελτίο Αποστολής Εξαγωγών
            ExpImp = 33, //Παραστατικό Λοιπών Εξόδων Εισαγωγών
            Compo = 35, //Σύνθεση Ειδών
            DeCompo = 36, //Αποσύνθεση Ειδών
            WOrder = 37 //Παραγγελία Εργασιών
        }

        /// <summary>
        /// Same numbering as CommReturnTypeEnum with two extra values, Rebates and ExpCost; a value
        /// valid here may not exist in the other enum, so casting between them needs a check.
        /// </summary>
        public enum CommTypeBehaviourEnum
        {
            Undefined = 0,
            Quotation = 1,  //Προσφορά
            Order = 2, //Παραγγελία
            Deliv = 3, //Δελτίο Αποστολής
            Invoice = 4, //Τιμολόγιο
            DelivInv = 5, //Τιμολόγιο με ταυτόχρονη εισαγωγή δελτίού αποστολής
            Receipt = 6, //Απόδειξη
            SDeliv = 7, //Δελτίο Ανταλλαγής
            SInv = 8, //Τιμολόγιο Ανταλλαγής
            Return = 9, //Δελτίο Επιστροφής
            CredInv = 10, //Πιστωτικό Τιμολόγιο
            CredDelivInv = 11, //Πιστωτικό Τιμολόγιο με ταυτόχρονη εισαγωγή Δελτίου Επιστροφής
            CredReceipt = 12, //Πιστωτικό Τιμολόγιο Απόδειξις
            SCredInv = 13, //Πιστωτικό Τιμολόγιο Ανταλλαγάς
            Rebates = 14, //Επιστροφές
            Expenses = 18, //Πάγιο Έξοδο
            Income = 19, //Πάγιο Έσοδο
            Inv = 30, //Τιμολόγιο
            Import = 31, //Δελτίο Αποστολής Εισαγωγών
            Export = 32, //Δελτίο Αποστολής Εξαγωγών
            ExpImp = 33, //Παραστατικό Λοιπών Εξόδων Εισαγωγών
            Compo = 35, //Σύνθεση Ειδών
            DeCompo = 36, //Αποσύνθεση Ειδών
            WOrder = 37, //Παραγγελία Εργασιών
            ExpCost = 38
        }

        /// <summary>
        /// Tells how the paired Perc and Val fields of a discount are to be read; None means
        /// neither applies.
        /// </summary>
        public enum DiscKindEnum
        {
            None = 0,
            Perc = 1,
            Value = 2
        }

        /// <summary>
        /// Fixing is value 0, so an unset non-nullable field would read as Fixing; the property
        /// below is nullable to keep "not given" apart.
        /// </summary>
        public enum ExchRateTypeEnum
        {
            Fixing = 0,
            Selling = 1,
            Buying = 2,
            Average = 3,
            Intrastat = 4
        }

        /// <summary>
        /// Closed is 0 and Open is 1, so a default numeric value means Closed, not Open.
        /// </summary>
        public enum RtdeStatusEnum
        {
            Closed = 0,
            Open = 1
        }

        #endregion

        #region Properties

        /// <summary>
        /// PK
        /// </summary>
        [PylonPropertyName("heID")]
        public string ID { get; set; }

        /// <summary>
        /// UNIQUE
        /// </summary>
        [PylonPropertyName("heRefNumber")]
        public long? RefNumber { get; set; }

        /// <summary>
        /// Bucket
        /// </summary>
        [PylonPropertyName("heCompID")]
        public string CompID { get; set; }

        /// <summary>
        /// FK from Ret.Combinations
        /// </summary>
        [PylonPropertyName("heCmbrID")]
        public string CmbrID { get; set; }

        /// <summary>
        /// FK from Ret.CashBowls
        /// </summary>
        [PylonPropertyName("heCbwhID")]
        public string CbwhID { get; set; }

        /// <summary>
        /// Ημερομηνία Σύνταξης Παραστατικού.
        /// </summary>
        [PylonPropertyName("heEntryDate")]
        public DateTime? EntryDate { get; set; }

        /// <summary>
        /// Ημερομηνία Οριστικοποίησης Παραστατικού. Λαμβάνόμενο υπόψη για θέματα αποθήκης και λογιστικού συστήματος
        /// </summary>
        [PylonPropertyName("heOfficialDate")]
        public DateTime? OfficialDate { get; set; }

        /// <summary>
        /// Αύξων αριθμός παραστατικού.
        /// </summary>
        [PylonPropertyName("heDocNum")]
        public int? DocNum { get; set; }

        /// <summary>
        /// Αριθμός παραστατικού
        /// </summary>
        [PylonPropertyName("heDocCode")]
        public string DocCode { get; set; }

        /// <summary>
        /// Κατάσταση παραστατικού
        /// </summary>
        [PylonPropertyName("heStatus")]
        public RtdeStatusEnum? Status { get; set; }

        /// <summary>
        /// FK from Inf.DailyCalendars
        /// </summary>
        [PylonPropertyName("heDcsrID")]
        public string DcsrID { get; set; }

        /// <summary>
        /// FK from Ret.CashRegisters
        /// </summary>
        [PylonPropertyName("heCashID")]
        public string CashID { get; set; }

        /// <summary>
        /// FK from Ret.CashRegisterCategories
        /// </summary>
        [PylonPropertyName("heCracID")]
        public string CracID { get; set; }

        /// <summary>
        /// FK from Inf.Currencies
        /// </summary>
        [PylonPropertyName("heTransCurrID")]
        public string TransCurrID { get; set; }

        /// <summary>
        /// Τύπος Ισοτιμίας
        /// </summary>
        [PylonPropertyName("heExchangeRateType")]
        public ExchRateTypeEnum? ExchangeRateType { get; set; }

        /// <summary>
        /// Σταθερή ισοτιμία
        /// </summary>
        [PylonPropertyName("heExRateBook")]
        public decimal? ExRateBook { get; set; }

        /// <summary>
        /// FK from Inf.VATSections
        /// </summary>
        [PylonPropertyName("heVtstID")]
        public string VtstID { get; set; }

        /// <summary>
        /// FK from Inf.VATExemptions
        /// </summary>
        [PylonPropertyName("heVtexID")]
        public string VtexID { get; set; }

        /// <summary>
        /// FK from Int.BookSeriesUsedSource
        /// </summary>
        [PylonPropertyName("heBsutID")]
        public string BsutID { get; set; }

        /// <summary>
        /// Αιτιολόγηση παραστατικού
        /// </summary>
        [PylonPropertyName("heJustification")]
        public string Justification { get; set; }

        /// <summary>
        /// Παρατηρήσεις
        /// </summary>
        [PylonPropertyName("heRemarks")]
        public string Remarks { get; set; }

        /// <summary>
        /// Είναι Οριστικοποιημένο
        /// </summary>
        [PylonPropertyName("heIsOfficial")]
        public short? IsOfficial { get; set; }

        /// <summary>
        /// Είναι Εκτυπωμένο
        /// </summary>
        [PylonPropertyName("heIsPrinted")]
        public short? IsPrinted { get; set; }

        /// <summary>
        /// FK from Inf.Commercials
        /// </summary>
        [PylonPropertyName("heCmdtID")]
        public string CmdtID { get; set; }

        /// <summary>
        /// Τύπος Παραστατικού Προέλευσης για επιστροφή 
        /// </summary>
        [PylonPropertyName("heCmdtType")]
        public CommTypeBehaviourEnum? CmdtType { get; set; }

        /// <summary>
        /// FK from Inf.Entities
        /// </summary>
        [PylonPropertyName("heAgntID")]
        public string AgntID { get; set; }

        /// <summary>
        /// FK from Inf.Traders
        /// </summary>
        [PylonPropertyName("heBillCstmID")]
        public string BillCstmID { get; set; }

        /// <summary>
        /// FK from Inf.TraderBranches
        /// </summary>
        [PylonPropertyName("heBillCsBrID")]
        public string BillCsBrID { get; set; }

        /// <summary>
        /// FK from Inf.Traders
        /// </summary>
        [PylonPropertyName("heBillSplrID")]
        public string BillSplrID { get; set; }

        /// <summary>
        /// FK from Inf.TraderBranches
        /// </summary>
        [PylonPropertyName("heBillSpBrID")]
        public string BillSpBrID { get; set; }

        /// <summary>
        /// FK from Ret.PriceLists
        /// </summary>
        [PylonPropertyName("hePrlsID")]
        public string PrlsID { get; set; }

        /// <summary>
        /// Ποσοστό έκπτωσης 
        /// </summary>
        [PylonPropertyName("heTDiscTrdrPerc")]
        public decimal? TDiscTrdrPerc { get; set; }

        /// <summary>
        /// Ποσό έκπτωσης παραστατικού
        /// </summary>
        [PylonPropertyName("heTTrdrDiscVal")]
        public decimal? TTrdrDiscVal { get; set; }

        /// <summary>
        /// Είδος έκπτωσης
        /// </summary>
        [PylonPropertyName("heTrdrDiscKind")]
        public DiscKindEnum? TrdrDiscKind { get; set; }

        /// <summary>
        /// Ποσοστό κουπονιού
        /// </summary>
        [PylonPropertyName("heTLoyaltyDiscPerc")]
        public decimal? TLoyaltyDiscPerc { get; set; }

        /// <summary>
        /// Αξία Κουπονιού
        /// </summary>
        [PylonPropertyName("heTLoyaltyDiscVal")]
        public decimal? TLoyaltyDiscVal { get; set; }

        /// <summary>
        /// Είδος Κουπονιού
        /// </summary>
        [PylonPropertyName("heLoyaltyDiscKind")]
        public DiscKindEnum? LoyaltyDiscKind { get; set; }

        /// <summary>
        /// Ποσοστό κινητής έκπτωσης
        /// </summary>
        [PylonPropertyName("heTDiscPerc")]
        public decimal? TDiscPerc { get; set; }

        /// <summary>
        /// Ποσό Κινητής Έκπτωσης
        /// </summary>
        [PylonPropertyName("heTDiscVal")]
        public decimal? TDiscVal { get; set; }

        /// <summary>
        /// Είδος κινητής έκπτωσης
        /// </summary>
        [PylonPropertyName("heDiscKind")]
        public DiscKindEnum? DiscKind { get; set; }

        /// <summary>
        /// Συνολική αξία έκπτωσης παραστατικού
        /// </summary>
        [PylonPropertyName("heTTotalDiscVal")]
        public decimal? TTotalDiscVal { get; set; }

        /// <summary>
        /// Καθαρή αξία
        /// </summary>
        [PylonPropertyName("heTNetVal")]
        public decimal? TNetVal { get; set; }

        /// <summary>
        /// Ποσό Φ.Π.Α. 
        /// </summary>
        [PylonPropertyName("heTVATVal")]
        public decimal? TVATVal { get; set; }

        /// <summary>
        /// Συνολική αξία παραστατικού
        /// </summary>
        [PylonPropertyName("heTTotalVal")]
        public decimal? TTotalVal { get; set; }

        /// <summary>
        /// FK from Inf.Shippers
        /// </summary>
        [PylonPropertyName("heShpmID")]
        public string ShpmID { get; set; }

        /// <summary>
        /// FK from Inf.Transportatiors
        /// </summary>
        [PylonPropertyName("heTpurID")]
        public string TpurID { get; set; }

        /// <summary>
        /// FK from Inf.Terminals
        /// </summary>
        [PylonPropertyName("heTrmnID")]
        public string TrmnID { get; set; }

        /// <summary>
        /// Ταυτότητα οχήματος
        /// </summary>
        [PylonPropertyName("heTransMeanIdentity")]
        public string TransMeanIdentity { get; set; }

        /// <summary>
        /// Επιχείρηση
        /// </summary>
        [PylonPropertyName("heEntityDescr")]
        public string EntityDescr { get; set; }

        /// <summary>
        /// Α.Φ.Μ.
        /// </summary>
        [PylonPropertyName("heTIN")]
        public string TIN { get; set; }

        /// <summary>
        /// FK from Int.TaxOffices
        /// </summary>
        [PylonPropertyName("heTffcID")]
        public string TffcID { get; set; }

        /// <summary>
        /// Περιοχή
        /// </summary>
        [PylonPropertyName("heRegion")]
        public string Region { get; set; }

        /// <summary>
        /// Νομός
        /// </summary>
        [PylonPropertyName("hePrefecture")]
        public string Prefecture { get; set; }

        /// <summary>
        /// Δημός
        /// </summary>
        [PylonPropertyName("heCity")]
        public string City { get; set; }

        /// <summary>
        /// Οδός
        /// </summary>
        [PylonPropertyName("heStreet")]
        public string Street { get; set; }

        /// <summary>
        /// Αριθμός Οδού
        /// </summary>
        [PylonPropertyName("heStreetNumber")]
        public string StreetNumber { get; set; }

        /// <summary>
        /// Ταχ. Κωδικός
        /// </summary>
        [PylonPropertyName("hePostalCode")]
        public string PostalCode { get; set; }

        /// <summary>
        /// Τηλέφωνο 1
        /// </summary>
        [PylonPropertyName("hePhone1")]
        public string Phone1 { get; set; }

        /// <summary>
        /// Τηλέφωνο 2
        /// </summary>
        [PylonPropertyName("hePhone2")]
        public string Phone2 { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [PylonPropertyName("heEmail")]
        public string Email { get; set; }

        /// <summary>
        /// Συνολική Ποσότητα
        /// </summary>
        [PylonPropertyName("heTotalQty")]
        public decimal? TotalQty { get; set; }

        /// <summary>
        /// FK from Int.Countries
        /// </summary>
        [PylonPropertyName("heCntrID")]
        public string CntrID { get; set; }

        /// <summary>
        /// Amount handed over in cash; CashChange below is what is given back, so for a total of
        /// 17.50 paid with 20.00 the change is 2.50.
        /// </summary>
        [PylonPropertyName("heCashPay")]
        public decimal? CashPay { get; set; }

        [PylonPropertyName("heCashChange")]
        public decimal? CashChange { get; set; }

        /// <summary>
        /// FK from Rest.Orders
        /// </summary>
        [PylonPropertyName("heRordID")]
        public string RordID { get; set; }

        /// <summary>
        /// Kept as a short flag like IsOfficial and IsPrinted, with null meaning the value was not
        /// supplied.
        /// </summary>
        [PylonPropertyName("heIsSentToPrepCenter")]
        public short? IsSentToPrepCenter { get; set; }

        /// <summary>
        /// FK from Ret.Sections - (1)
        /// </summary>
        [PylonPropertyName("heRsssID")]
        public string RsssID { get; set; }

        /// <summary>
        /// Πόντοι σαν Ισοτιμία Ευρώ
        /// </summary>
        [PylonPropertyName("heLoyaltyPoints")]
        public decimal? LoyaltyPoints { get; set; }

        /// <summary>
        /// Τύπος Παραστατικού Πραγματικής' Προέλευσης
        /// </summary>
        [PylonPropertyName("heCmdtTypeSource")]
        public CommReturnTypeEnum? CmdtTypeSource { get; set; }

        /// <summary>
        /// Παθητικό Υπόλοιπο των Ανοιχτών Πιστώσεων στο Τιμολόγιο αποτίμηση προηγούμενης χρήσης
        /// </summary>
        [PylonPropertyName("heBPrvTrdrBal")]
        public decimal? BPrvTrdrBal { get; set; }

        /// <summary>
        /// tTrbrBal Παθητικό Υπόλοιπο των Ανοιχτών Χρεώσεων στο Τιμολόγιο αποτίμηση προηγούμενης χρήσης
        /// </summary>
        [PylonPropertyName("heBPrvTrbrBal")]
        public decimal? BPrvTrbrBal { get; set; }

        /// <summary>
        /// Παθητικό Υπόλοιπο των Ανοιχτών Πιστώσεων στο Τιμολόγιο
        /// </summary>
        [PylonPropertyName("heBCurrTrdrBal")]
        public decimal? BCurrTrdrBal { get; set; }

        /// <summary>
        /// Παθητικό Υπόλοιπο των Ανοιχτών Χρεώσεων στο Τιμολόγιο
        /// </summary>
        [PylonPropertyName("heBCurrTrbrBal")]
        public decimal? BCurrTrbrBal { get; set; }

        /// <summary>
        /// FK from Ret.Members
        /// </summary>
        [PylonPropertyName("heCnmbID")]
        public string CnmbID { get; set; }

        /// <summary>
        /// Αριθμός Καρτέλας Πελάτη
        /// </summary>
        [PylonPropertyName("heCnmbMemberNum")]
        public string CnmbMemberNum { get; set; }

        /// <summary>
        /// FK from Ret.Profiles
        /// </summary>
        [PylonPropertyName("hePrfsID")]
        public string PrfsID { get; set; }

        /// <summary>
        /// Σταθμός
        /// </summary>
        [PylonPropertyName("heRetailStation")]
        public string RetailStation { get; set; }

        /// <summary>
        /// Επεξεργασία παραστατικού σε φόντο  ( κλειδώματα σειράς)
        /// </summary>
        [PylonPropertyName("heBatchDocLocked")]
        public short? BatchDocLocked { get; set; }

        /// <summary>
        /// Σπάσιμο παραστατικών ανά Ν παραστατικά, η εφαρμογή τους
        /// </summary>
        [PylonPropertyName("heSplit")]
        public short? Split { get; set; }

        /// <summary>
        /// Πληροφορίες σκανερ [Drivers][Streamer]
        /// </summary>
        [PylonPropertyName("heScanPropData")]
        public string ScanPropData { get; set; }

        /// <summary>
        /// Στοιχεία card πελάτη
        /// </summary>
        [PylonPropertyName("heLoyaltyInfo")]
        public byte[] LoyaltyInfo { get; set; }

        /// <summary>
        /// Συνολική Αξία Εισόδου
        /// </summary>
        [PylonPropertyName("heGiftVoucherTVal")]
        public decimal? GiftVoucherTVal { get; set; }

        /// <summary>
        /// Ενημέρωση για τον αριθμό της Loyaakty card που ανέγνωσε ο Μηχανισμος
        /// </summary>
        [PylonPropertyName("heThirdPartyLoyaltyNo")]
        public string ThirdPartyLoyaltyNo { get; set; }

        /// <summary>
        /// Παρατηρήσεις 2
        /// </summary>
        [PylonPropertyName("heRemarks2")]
        public string Remarks2 { get; set; }

        /// <summary>
        /// Παρατηρήσεις 3
        /// </summary>
        [PylonPropertyName("heRemarks3")]
        public string Remarks3 { get; set; }

        /// <summary>
        /// No description is given for this field; it maps straight to heUID.
        /// </summary>
        [PylonPropertyName("heUID")]
        public string UID { get; set; }

        /// <summary>
        /// Nullable long, so a missing value stays null instead of becoming 0.
        /// </summary>
        [PylonPropertyName("heMark")]
        public long? Mark { get; set; }

        /// <summary>
        /// Child collections start empty rather than null, so callers can add or iterate without a
        /// null check unless a deserializer sets them to null.
        /// </summary>
        [PylonPropertyName("heRetailEntryLines")]
        public List<RetailEntryLinesDto> RetailEntryLines { get; set; } = new List<RetailEntryLinesDto>();

        /// <summary>
        /// Payments recorded against this document; each entry's RtdeID points back to the header
        /// ID.
        /// </summary>
        [PylonPropertyName("heRtdePayments")]
        public List<RtdePaymentsDto> RtdePayments { get; set; } = new List<RtdePaymentsDto>();

        /// <summary>
        /// VAT breakdown per rate; each entry's RtdeID points back to the header ID.
        /// </summary>
        [PylonPropertyName("heRtdeVATAnalysis")]
        public List<RtdeVATAnalysisDto> RtdeVATAnalysis { get; set; } = new List<RtdeVATAnalysisDto>();

        #endregion
    }
}
