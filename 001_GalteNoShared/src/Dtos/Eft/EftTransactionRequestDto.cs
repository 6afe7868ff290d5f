/*
 * Request for a terminal transaction; every field is a plain int or string, so any unset int reads
 * as 0.
 */
using System;

namespace GalteNo.Shared.Dtos.Eft
{
  [Serializable]
  public class EftTransactionRequestDto
  {
    public int EFTPosChannel { get; set; }
    public string DataSet { get; set; }
    public int ApplicationDomain { get; set; }
    public int EftTransType { get; set; }
  }
}
