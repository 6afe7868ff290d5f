/*
 * Holds one room reservation's details: reservation number, guest counts, stay dates, room,
 * customer, booker, meal plan and bill. Each property is tagged with a PylonPropertyName equal to
 * its own name, except that the tags for ResId and CustomerId end in "ID".
 */
namespace GalteNo.Shared.ViewModels.Room;

using GalteNo.Shared.Attributes;
using System;

public class RoomInfoViewModel
{
    [PylonPropertyName("ResID")]
    public string? ResId { get; set; }
    [PylonPropertyName("ResNo")]
    public string? ResNo { get; set; }
    /// <summary>
    /// Pax, Children, ExtraBed and BabyCot are strings, not numbers.
    /// </summary>
    [PylonPropertyName("Pax")]
    public string? Pax { get; set; }
    [PylonPropertyName("Children")]
    public string? Children { get; set; }
    [PylonPropertyName("ExtraBed")]
    public string? ExtraBed { get; set; }
    [PylonPropertyName("BabyCot")]
    public string? BabyCot { get; set; }
    /// <summary>
    /// Arrival and Departure are non-nullable, so an unset value is DateTime.MinValue.
    /// </summary>
    [PylonPropertyName("Arrival")]
    public DateTime Arrival { get; set; }
    [PylonPropertyName("Departure")]
    public DateTime Departure { get; set; }
    /// <summary>
    /// PosCashOnly is a short that is 0 when unset.
    /// </summary>
    [PylonPropertyName("PosCashOnly")]
    public short PosCashOnly { get; set; }
    [PylonPropertyName("RoomCode")]
    public string? RoomCode { get; set; }
    [PylonPropertyName("CustomerName")]
    public string? CustomerName { get; set; }
    [PylonPropertyName("CustomerID")]
    public string? CustomerId { get; set; }
    [PylonPropertyName("BookerName")]
    public string? BookerName { get; set; }
    [PylonPropertyName("MealPlanCode")]
    public string? MealPlanCode { get; set; }
    [PylonPropertyName("BillNo")]
    public string? BillNo { get; set; }
    [PylonPropertyName("BillName")]
    public string? BillName { get; set; }
}
