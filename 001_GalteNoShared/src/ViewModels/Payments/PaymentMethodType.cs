/*
 * Lists the payment methods: cash, card and bank account.
 */
namespace GalteNo.Shared.ViewModels.Payments;

/// <summary>
/// The members get implicit values 0, 1 and 2 in declaration order, so reordering them changes
/// their numeric values.
/// </summary>
public enum PaymentMethodType
{
    Cash,
    Card,
    BankAccount
}
