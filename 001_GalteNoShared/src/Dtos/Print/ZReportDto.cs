/*
 * Status of one Z report. Uploaded and Issued are flags kept apart from their nullable dates, and
 * nothing ties each pair together.
 */
using System;

namespace GalteNo.Shared.Dtos.Print
{
  [Serializable]
  public class ZReportDto
  {
    public int ZNumber { get; set; }
    public DateTime? UploadedDate { get; set; }
    public bool Uploaded { get; set; }
    public bool Issued { get; set; }
    public DateTime? IssueDate { get; set; }
  }
}
