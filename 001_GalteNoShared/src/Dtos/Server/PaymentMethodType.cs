/*
 * Lists payment method kinds, with Cash as the zero default value.
 */
using System;

namespace GalteNo.Shared.Dtos.Server
{
    [Serializable]
    public enum PaymentMethodType
    {
        Cash = 0,
        Card = 1,
        BankAccount = 2
    }
}
