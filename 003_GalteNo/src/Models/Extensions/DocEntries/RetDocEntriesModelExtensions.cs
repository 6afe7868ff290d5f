/*
 * Maps document headers between view model and DTO with two different field sets. The single-item
 * pair copies the header fields, converting each enum through its numeric value. The list pair
 * copies a separate subset that includes agent, balance, lock and cash-payment fields, none of
 * which the single pair carries. Status, DocCode and dates, for instance, are lost when a header
 * travels inside a list. Null inputs give a new empty DTO, view model or list.
 */
using GalteNo.Shared.Dtos.DocEntries;
using GalteNo.Shared.ViewModels.DocEntries;

namespace GalteNo.Models.Extensions.DocEntries
{
    public static class RetDocEntriesModelExtensions
    {
        /// <summary>
        /// Full header mapping. Every enum goes through Convert.ToInt16 and is cast by number; a
        /// null enum stays null.
        /// </summary>
        public static RetDocEntriesDto ToRetDocEntriesDto(this RetDocEntriesViewModel model)
        {
            // A null model gives a default DTO, so callers never receive null from this method.
            if (model == null)
            {
                return new RetDocEntriesDto();
            }

            // Because enums are converted by number, matching members of the view-model and DTO
            // enum types must share numeric values. A number with no named member still casts
            // without error. Fields not listed here, such as AgntID, CashPay or the balance
            // fields, keep their DTO defaults.
            return new RetDocEntriesDto
            {
                ID = model.ID,
                RefNumber = model.RefNumber,
                CompID = model.CompID,
                CmbrID = model.CmbrID,
                CbwhID = model.CbwhID,
                EntryDate = model.EntryDate,
                OfficialDate = model.OfficialDate,
                DocNum = model.DocNum,
                DocCode = model.DocCode,
                Status = model.Status == null ? null : (RetDocEntriesDto.RtdeStatusEnum?)Convert.ToInt16(model.Status),
                DcsrID = model.DcsrID,
                CashID = model.CashID,
                CracID = model.CracID,
                TransCurrID = model.TransCurrID,
                ExchangeRateType = model.ExchangeRateType == null ? null : (RetDocEntriesDto.ExchRateTypeEnum?)Convert.ToInt16(model.ExchangeRateType),
                ExRateBook = model.ExRateBook,
                VtstID = model.VtstID,
                VtexID = model.VtexID,
                BsutID = model.BsutID,
                Justification = model.Justification,
                Remarks = model.Remarks,
                IsOfficial = model.IsOfficial,
                IsPrinted = model.IsPrinted,
                CmdtID = model.CmdtID,
                CmdtType = model.CmdtType == null ? null : (RetDocEntriesDto.CommTypeBehaviourEnum?)Convert.ToInt16(model.CmdtType),
                BillCsBrID = model.BillCsBrID,
                BillCstmID = model.BillCstmID,
                BillSpBrID = model.BillSpBrID,
                BillSplrID = model.BillSplrID,
                PrlsID = model.PrlsID,
                TDiscTrdrPerc = model.TDiscTrdrPerc,
                TTrdrDiscVal = model.TTrdrDiscVal,
                TrdrDiscKind = model.TrdrDiscKind == null ? null : (RetDocEntriesDto.DiscKindEnum?)Convert.ToInt16(model.TrdrDiscKind),
                TLoyaltyDiscPerc = model.TLoyaltyDiscPerc,
                LoyaltyDiscKind = model.LoyaltyDiscKind == null ? null : (RetDocEntriesDto.DiscKindEnum?)Convert.ToInt16(model.LoyaltyDiscKind),
                TDiscPerc = model.TDiscPerc,
                TDiscVal = model.TDiscVal,
            };
        }

        /// <summary>
        /// Reverse of ToRetDocEntriesDto with the same field set and the same enum rules, so a
        /// null enum stays null.
        /// </summary>
        public static RetDocEntriesViewModel ToRetDocEntriesViewModel(this RetDocEntriesDto dto)
        {
            // A null DTO gives a default view model.
            if (dto == null)
            {
                return new RetDocEntriesViewModel();
            }

            // The enum handling is the same as in the forward mapping: each enum is converted to
            // Int16 and cast into the view-model enum type of the same name. Any field outside
            // this list stays at its view-model default.
            return new RetDocEntriesViewModel
            {
                ID = dto.ID,
                RefNumber = dto.RefNumber,
                CompID = dto.CompID,
                CmbrID = dto.CmbrID,
                CbwhID = dto.CbwhID,
                EntryDate = dto.EntryDate,
                OfficialDate = dto.OfficialDate,
                DocNum = dto.DocNum,
                DocCode = dto.DocCode,
                Status = dto.Status == null ? null : (RetDocEntriesViewModel.RtdeStatusEnum?)Convert.ToInt16(dto.Status),
                DcsrID = dto.DcsrID,
                CashID = dto.CashID,
                CracID = dto.CracID,
                TransCurrID = dto.TransCurrID,
                ExchangeRateType = dto.ExchangeRateType == null ? null : (RetDocEntriesViewModel.ExchRateTypeEnum?)Convert.ToInt16(dto.ExchangeRateType),
                ExRateBook = dto.ExRateBook,
                VtstID = dto.VtstID,
                VtexID = dto.VtexID,
                BsutID = dto.BsutID,
                Justification = dto.Justification,
                Remarks = dto.Remarks,
                IsOfficial = dto.IsOfficial,
                IsPrinted = dto.IsPrinted,
                CmdtID = dto.CmdtID,
                CmdtType = dto.CmdtType == null ? null : (RetDocEntriesViewModel.CommTypeBehaviourEnum?)Convert.ToInt16(dto.CmdtType),
                BillCsBrID = dto.BillCsBrID,
                BillCstmID = dto.BillCstmID,
                BillSpBrID = dto.BillSpBrID,
                BillSplrID = dto.BillSplrID,
                PrlsID = dto.PrlsID,
                TDiscTrdrPerc = dto.TDiscTrdrPerc,
                TTrdrDiscVal = dto.TTrdrDiscVal,
                TrdrDiscKind = dto.TrdrDiscKind == null ? null : (RetDocEntriesViewModel.DiscKindEnum?)Convert.ToInt16(dto.TrdrDiscKind),
                TLoyaltyDiscPerc = dto.TLoyaltyDiscPerc,
                LoyaltyDiscKind = dto.LoyaltyDiscKind == null ? null : (RetDocEntriesViewModel.DiscKindEnum?)Convert.ToInt16(dto.LoyaltyDiscKind),
                TDiscPerc = dto.TDiscPerc,
                TDiscVal = dto.TDiscVal,
            };
        }

        /// <summary>
        /// Used by RetDocEntriesCollectionModelExtensions. This method copies a different set of
        /// fields from ToRetDocEntriesDto: it includes AgntID, BatchDocLocked, the balance fields
        /// and CashChange and CashPay, but it leaves out Status, DocCode, dates and discounts.
        /// </summary>
        public static List<RetDocEntriesDto> ToRetDocEntriesCollectionDto(this List<RetDocEntriesViewModel> rlist)
        {
            if (rlist == null)
            {
                return [];
            }

            List<RetDocEntriesDto> retDocEntrieslist = [];
            foreach (RetDocEntriesViewModel retDocEntriesViewModel in rlist)
            {
                // Each new DTO holds only these sixteen fields. Any other property keeps the DTO's
                // default.
                retDocEntrieslist.Add(new RetDocEntriesDto
                {
                    ID = retDocEntriesViewModel.ID,
                    DcsrID = retDocEntriesViewModel.DcsrID,
                    AgntID = retDocEntriesViewModel.AgntID,
                    BatchDocLocked = retDocEntriesViewModel.BatchDocLocked,
                    BCurrTrbrBal = retDocEntriesViewModel.BCurrTrbrBal,
                    BCurrTrdrBal = retDocEntriesViewModel.BCurrTrdrBal,
                    BillCsBrID = retDocEntriesViewModel.BillCsBrID,
                    BillCstmID = retDocEntriesViewModel.BillCstmID,
                    BillSpBrID = retDocEntriesViewModel.BillSpBrID,
                    BillSplrID = retDocEntriesViewModel.BillSplrID,
                    BPrvTrbrBal = retDocEntriesViewModel.BPrvTrbrBal,
                    BPrvTrdrBal = retDocEntriesViewModel.BPrvTrdrBal,
                    BsutID = retDocEntriesViewModel.BsutID,
                    CashChange = retDocEntriesViewModel.CashChange,
                    CashID = retDocEntriesViewModel.CashID,
                    CashPay = retDocEntriesViewModel.CashPay,
                });
            }
            // The result has the same count and order as the input.
            return retDocEntrieslist;
        }

        /// <summary>
        /// Mirror of the list mapping to DTO with the same sixteen fields. A null list gives an
        /// empty list.
        /// </summary>
        public static List<RetDocEntriesViewModel> ToRetDocEntriesCollectionViewModel(this List<RetDocEntriesDto> rlist)
        {
            if (rlist == null)
            {
                return [];
            }

            List<RetDocEntriesViewModel> retDocEntrieslist = [];
            foreach (RetDocEntriesDto retDocEntriesDto in rlist)
            {
                // Fields outside this set, including Status and DocCode, stay at the view model's
                // defaults.
                retDocEntrieslist.Add(new RetDocEntriesViewModel
                {
                    ID = retDocEntriesDto.ID,
                    DcsrID = retDocEntriesDto.DcsrID,
                    AgntID = retDocEntriesDto.AgntID,
                    BatchDocLocked = retDocEntriesDto.BatchDocLocked,
                    BCurrTrbrBal = retDocEntriesDto.BCurrTrbrBal,
                    BCurrTrdrBal = retDocEntriesDto.BCurrTrdrBal,
                    BillCsBrID = retDocEntriesDto.BillCsBrID,
                    BillCstmID = retDocEntriesDto.BillCstmID,
                    BillSpBrID = retDocEntriesDto.BillSpBrID,
                    BillSplrID = retDocEntriesDto.BillSplrID,
                    BPrvTrbrBal = retDocEntriesDto.BPrvTrbrBal,
                    BPrvTrdrBal = retDocEntriesDto.BPrvTrdrBal,
                    BsutID = retDocEntriesDto.BsutID,
                    CashChange = retDocEntriesDto.CashChange,
                    CashID = retDocEntriesDto.CashID,
                    CashPay = retDocEntriesDto.CashPay,
                });
            }
            return retDocEntrieslist;
        }
    }
}
