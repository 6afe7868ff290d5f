/*
 * Converts failed-document records between view models and DTOs, both as lists and as single
 * items. Going to the view model, the DTO's CmdType, and for returns its CmdTypeSource, is turned
 * into a print kind by GetDocPrintEnum. GetChannel then uses that kind to pick a channel from the
 * SectionsSetupDto the caller passes in. Going back to a DTO, only ID, DocCode, Total,
 * ErrorMessages and IsPrinted are copied, so selection, print kind and channel are lost and
 * CmdType and CmdTypeSource are not set. A null input gives an empty list or a new default object
 * instead of null.
 */
using GalteNo.Shared.Dtos.DocEntries;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.ViewModels.DocEntries;

namespace GalteNo.Models.Extensions.DocEntries
{
    public static class PDAFailedEIPDocViewModelExtensions
    {
        /// <summary>
        /// Builds one DTO per item, in the same order, copying only the five shared fields.
        /// IsSelected, DocPrintEnum and Channel have no place in the DTO and are dropped.
        /// </summary>
        public static List<PDAFailedEIPDocDto> ToPDAFailedEIPDocDto(this List<PDAFailedEIPDocViewModel> pdaFailedEIPDocViewModelList)
        {
            if (pdaFailedEIPDocViewModelList == null)
            {
                return [];
            }

            List<PDAFailedEIPDocDto> subscriberList = [];
            foreach (PDAFailedEIPDocViewModel pdaFailedEIPDocViewModel in pdaFailedEIPDocViewModelList)
            {
                subscriberList.Add(new PDAFailedEIPDocDto
                {
                    ID = pdaFailedEIPDocViewModel.ID,
                    DocCode = pdaFailedEIPDocViewModel.DocCode,
                    Total = pdaFailedEIPDocViewModel.Total,
                    ErrorMessages = pdaFailedEIPDocViewModel.ErrorMessages,
                    IsPrinted = pdaFailedEIPDocViewModel.IsPrinted
                });
            }
            return subscriberList;
        }

        /// <summary>
        /// Every resulting item starts unselected. The setup object is read only inside GetChannel,
        /// and only when a print kind was resolved, so items whose command type maps to no print
        /// kind never touch it.
        /// </summary>
        public static List<PDAFailedEIPDocViewModel> ToPDAFailedEIPDocViewModel(this List<PDAFailedEIPDocDto> pdaFailedEIPDocDtoList, SectionsSetupDto sectionSetupDto)
        {
            if (pdaFailedEIPDocDtoList == null)
            {
                return [];
            }

            List<PDAFailedEIPDocViewModel> subscriberList = [];
            foreach (PDAFailedEIPDocDto pdaFailedEIPDocDto in pdaFailedEIPDocDtoList)
            {
                // The print kind is computed once and used twice: it is stored as DocPrintEnum and
                // it also chooses the Channel, so the two fields always agree.
                PrintEnumModel? printEnum = GetDocPrintEnum(pdaFailedEIPDocDto.CmdType, pdaFailedEIPDocDto.CmdTypeSource);

                subscriberList.Add(new PDAFailedEIPDocViewModel
                {
                    IsSelected = false,
                    ID = pdaFailedEIPDocDto.ID,
                    DocCode = pdaFailedEIPDocDto.DocCode,
                    Total = pdaFailedEIPDocDto.Total,
                    ErrorMessages = pdaFailedEIPDocDto.ErrorMessages,
                    IsPrinted = pdaFailedEIPDocDto.IsPrinted,
                    DocPrintEnum = printEnum,
                    Channel = GetChannel(printEnum, sectionSetupDto)
                });
            }
            return subscriberList;
        }

        /// <summary>
        /// Same per-item mapping as the list version, but a null DTO yields a default view model,
        /// so callers always get an object back.
        /// </summary>
        public static PDAFailedEIPDocViewModel ToPDAFailedEIPDocSingleViewModel(this PDAFailedEIPDocDto pdaFailedEIPDocDto, SectionsSetupDto sectionSetupDto)
        {
            if (pdaFailedEIPDocDto == null)
            {
                return new PDAFailedEIPDocViewModel();
            }

            PrintEnumModel? printEnum = GetDocPrintEnum(pdaFailedEIPDocDto.CmdType, pdaFailedEIPDocDto.CmdTypeSource);

            return new PDAFailedEIPDocViewModel
            {
                IsSelected = false,
                ID = pdaFailedEIPDocDto.ID,
                DocCode = pdaFailedEIPDocDto.DocCode,
                Total = pdaFailedEIPDocDto.Total,
                ErrorMessages = pdaFailedEIPDocDto.ErrorMessages,
                IsPrinted = pdaFailedEIPDocDto.IsPrinted,
                DocPrintEnum = printEnum,
                Channel = GetChannel(printEnum, sectionSetupDto)
            };
        }

        /// <summary>
        /// Inverse of the single view-model mapping, with the same five fields. A null input gives
        /// a default DTO.
        /// </summary>
        public static PDAFailedEIPDocDto ToPDAFailedEIPDocSingleDto(this PDAFailedEIPDocViewModel pdaFailedEIPDocViewModel)
        {
            if (pdaFailedEIPDocViewModel == null)
            {
                return new PDAFailedEIPDocDto();
            }

            return new PDAFailedEIPDocDto
            {
                ID = pdaFailedEIPDocViewModel.ID,
                DocCode = pdaFailedEIPDocViewModel.DocCode,
                Total = pdaFailedEIPDocViewModel.Total,
                ErrorMessages = pdaFailedEIPDocViewModel.ErrorMessages,
                IsPrinted = pdaFailedEIPDocViewModel.IsPrinted
            };
        }

        /// <summary>
        /// Maps a command type to a print kind. For example, Order or WOrder gives Order, and
        /// Invoice, Receipt or DelivInv gives Receipt. Return with source Invoice gives
        /// ReturnOrder, and Return with source Receipt gives ReturnReceipt. Any other or null
        /// cmdType gives null. GetChannel also has cases for ReturnSelfCons and Unofficial, which
        /// this method does not return.
        /// </summary>
        private static PrintEnumModel? GetDocPrintEnum(PDAFailedEIPDocDto.CommTypeBehaviourEnum? cmdType, PDAFailedEIPDocDto.CommReturnTypeEnum? returnCmdTyoe)
        {
            PrintEnumModel? printEnum = cmdType switch
            {
                PDAFailedEIPDocDto.CommTypeBehaviourEnum.Order or PDAFailedEIPDocDto.CommTypeBehaviourEnum.WOrder => PrintEnumModel.Order,
                PDAFailedEIPDocDto.CommTypeBehaviourEnum.Invoice or PDAFailedEIPDocDto.CommTypeBehaviourEnum.Receipt 
                or PDAFailedEIPDocDto.CommTypeBehaviourEnum.DelivInv => PrintEnumModel.Receipt,
                PDAFailedEIPDocDto.CommTypeBehaviourEnum.Expenses => PrintEnumModel.SelfCons,
                PDAFailedEIPDocDto.CommTypeBehaviourEnum.Return => returnCmdTyoe switch
                {
                    PDAFailedEIPDocDto.CommReturnTypeEnum.Order or PDAFailedEIPDocDto.CommReturnTypeEnum.WOrder
                    or PDAFailedEIPDocDto.CommReturnTypeEnum.Invoice => PrintEnumModel.ReturnOrder,
                    PDAFailedEIPDocDto.CommReturnTypeEnum.Receipt or PDAFailedEIPDocDto.CommReturnTypeEnum.DelivInv => PrintEnumModel.ReturnReceipt,
                    _ => null,
                },
                _ => null,
            };

            return printEnum;
        }

        /// <summary>
        /// Selects the setup channel that matches the print kind, for example Order gives
        /// sectionSetupDto.OrderChannel. A null or unmatched kind takes the default arm and returns
        /// null without reading sectionSetupDto.
        /// </summary>
        private static short? GetChannel(PrintEnumModel? printEnum, SectionsSetupDto sectionSetupDto)
        {
            short? channel = printEnum switch
            {
                PrintEnumModel.Receipt => sectionSetupDto.ReceiptChannel,
                PrintEnumModel.ReturnReceipt => sectionSetupDto.ReturnReceiptChannel,
                PrintEnumModel.Order => sectionSetupDto.OrderChannel,
                PrintEnumModel.ReturnOrder => sectionSetupDto.ReturnOrderChannel,
                PrintEnumModel.SelfCons => sectionSetupDto.SelfConsChannel,
                PrintEnumModel.ReturnSelfCons => sectionSetupDto.ReturnSelfConsChannel,
                PrintEnumModel.Unofficial => sectionSetupDto.UnofChannel,
                _ => null,
            };

            return channel;
        }
    }
}
