/*
 * Declares a single sale request that takes a RequestPayment and returns a string.
 */
using GalteNo.Shared.Models.Viva;

namespace GalteNo.Shared.Services.Contracts;

public interface IVivaPayment
{
    string SaleRequest(RequestPayment request);
}
