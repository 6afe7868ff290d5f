/*
 * Maps payment method DTOs to view models sorted by DisplayOrder, converting the DTO's Type into
 * the view-model PaymentMethodType enum. The alias on the using line points PaymentMethodType at
 * the view-model enum, not any type of the same name in the DTO namespace.
 */
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.ViewModels.Payments;
using PaymentMethodType = GalteNo.Shared.ViewModels.Payments.PaymentMethodType;

namespace GalteNo.Models.Extensions.Payments
{
    public static class PaymentMethodsExtensions
    {
        /// <summary>
        /// Extension to convert PaymentMethodDto to PaymentMethodViewModel
        /// </summary>
        /// <param name="paymentMethodDtoList"></param>
        /// <returns></returns>
        public static List<PaymentMethodViewModel> ToPaymentMethodViewModelList(this List<PaymentMethodDto> paymentMethodDtoList)
        {
            // A null or empty source returns a new empty list and skips the sort.
            if(paymentMethodDtoList == null || paymentMethodDtoList.Count == 0)
            {
                return new List<PaymentMethodViewModel>();
            }
            List<PaymentMethodViewModel> paymentMethodViewList = new List<PaymentMethodViewModel>();
            foreach (var paymentMethod in paymentMethodDtoList)
            {
                // Type is converted to a 16-bit integer and then cast to the enum. The conversion
                // throws if the value can't be converted, but any Int16 value casts, including
                // ones with no named enum member.
                paymentMethodViewList.Add(new PaymentMethodViewModel
                {
                    Id = paymentMethod.ID,
                    Name = paymentMethod.Name,
                    EftID = paymentMethod.EftID,
                    DisplayOrder = paymentMethod.DisplayOrder,
                    IsRoomCharge = paymentMethod.IsRoomCharge,
                    IsSelfConsumption = paymentMethod.IsSelfConsumption,
                    Type = (PaymentMethodType)Convert.ToInt16(paymentMethod.Type)
                });
            }
            // OrderBy is stable, so methods with equal DisplayOrder keep their input order.
            // Entries with DisplayOrder 3, 1, 1 come out as 1, 1, 3.
            return paymentMethodViewList.OrderBy(x => x.DisplayOrder).ToList();
        }
    }
}
