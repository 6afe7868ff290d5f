/*
 * Describes one available action: its department action ID, which PDA action it is, a visibility
 * flag and named parameters.
 */
namespace GalteNo.Shared.Dtos.Server
{
    public class ActionDto
    {
        /// <summary>
        /// RsssID is the DepartmentsActionsID
        /// </summary>
        public string? RsssID { get; set; }
        /// <summary>
        /// This is nullable, so an action with no mapped value stays null.
        /// </summary>
        public PDARestActionsEnum? PdaAction { get; set; }

        public short? IsVisible { get; set; }

        /// <summary>
        /// Key: Parameter Name, Value: Paremeter Value
        /// </summary>
        public Dictionary<string, object?>? ParamData { get; set; }

        /// <summary>
        /// The values are fixed integers from 0 to 10, and stored or serialized numbers depend on
        /// them, so keep the existing values when adding members.
        /// </summary>
        public enum PDARestActionsEnum
        {
            Merge = 0,

            Transfer = 1,

            Remarks = 2,

            NewOrder = 3,

            PrintUnofficial = 4,

            ChangePricelist = 5,

            Fire = 6,

            OrderDiscount = 7,

            LineDiscount = 8,

            Tip = 9,

            SelectDocument = 10
        }
    }
}
