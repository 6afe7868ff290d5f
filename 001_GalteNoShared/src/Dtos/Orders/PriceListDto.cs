/*
 * A price list reduced to Id, Code and Name.
 */
using System;

namespace GalteNo.Shared.Dtos.Orders
{
  [Serializable]
  public class PriceListDto
  {
    public string Id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
  }
}
