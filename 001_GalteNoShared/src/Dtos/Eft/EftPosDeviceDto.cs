/*
 * Describes one payment terminal. Channel is a nullable short, but EftTransactionRequestDto takes
 * its channel as a non-nullable int, so copying it across needs a choice for null.
 */
using System;

namespace GalteNo.Shared.Dtos.Eft;

[Serializable]
public class EftPosDeviceDto
{
  public short? Channel { get; set; }
  public string Description { get; set; }
  public string Device { get; set; }
  public string DeviceID { get; set; }
  public string TerminalID { get; set; }
  public short IsA1098A1155 { get; set; }
  public string NspCode { get; set; }
  public int AcquirerID { get; set; }
  public string SourceCode { get; set; }
}
