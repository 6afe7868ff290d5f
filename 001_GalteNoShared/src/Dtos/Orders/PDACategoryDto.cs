/*
 * One category with display settings, a Level and its items.
 */
using System;
using System.Collections.Generic;

namespace GalteNo.Shared.Dtos.Orders
{
  [Serializable]
  public class PDACategoryDto
  {
    public string Id { get; set; }
    public string ParentId { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    public short DisplayOrder { get; set; }
    public int Color { get; set; }
    public string PDAName { get; set; }
    public short PDADisplayOrder { get; set; }
    public int Level { get; set; }
    public bool ForDelete { get; set; }
    /// <summary>
    /// Stored apart from Items; nothing here computes it from the list.
    /// </summary>
    public int ItemSum { get; set; }

    /// <summary>
    /// Not initialised, so it stays null until assigned, unlike the lists on PDAOrderLineEntryDto.
    /// </summary>
    public List<PDAItemDto> Items { get; set; }
  }
}
