/*
 * One specific attached to an order line, linked by string IDs, with free-text Notes.
 */
using System;

namespace GalteNo.Shared.Dtos.Orders
{
  [Serializable]
  public class PDASpecificsPerEntryLineDto
  {
    public string ID { get; set; }
    public string RtelID { get; set; }
    public string RocsID { get; set; }
    public string RocpID { get; set; }
    public string Notes { get; set; }
  }
}
