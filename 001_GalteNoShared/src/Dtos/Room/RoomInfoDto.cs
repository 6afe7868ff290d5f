/*
 * Describes a room reservation: its IDs and number, guest counts held as strings, arrival and
 * departure, room code, customer and booker, meal plan and bill.
 */
using System;

namespace GalteNo.Shared.Dtos.Room
{
    [Serializable]
    public class RoomInfoDto
    {
        public string? ResId { get; set; }
        public string? ResNo { get; set; }
        public string? Pax { get; set; }
        public string? Children { get; set; }
        public string? ExtraBed { get; set; }
        public string? BabyCot { get; set; }
        /// <summary>
        /// Arrival and Departure are non-nullable, so they default to DateTime.MinValue when unset.
        /// </summary>
        public DateTime Arrival { get; set; }
        public DateTime Departure { get; set; }
        public short PosCashOnly { get; set; }
        public string? RoomCode { get; set; }
        public string? CustomerName { get; set; }
        public string? CustomerId {  get; set; }
        public string? BookerName { get; set; }

        public string? MealPlanCode { get; set; }   

        public string? BillNo { get; set; }
        public string? BillName { get; set; }
    }
}
