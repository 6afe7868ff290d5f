/*
 * Envelope for one hub message, addressed by TargetKind and Target, with MessageData and Args
 * carrying untyped payloads.
 */
using System;
using System.Collections.Generic;

namespace GalteNo.Shared.Dtos.Hub
{
  [Serializable]
  public class HubMessageDto
  {
    public string SubnetID { get; set; }
    public HubTargetEnum TargetKind { get; set; }
    public string Target { get; set; }
    public HubMessageKind Kind { get; set; }
    public string MessageKey { get; set; }
    public object MessageData { get; set; }
    public string Application { get; set; }
    public string Logic { get; set; }
    public string Method { get; set; }

    /// <summary>
    /// Audience and Args both start empty, so a new message never has them null unless a caller
    /// assigns null.
    /// </summary>
    public List<HubClientKindEnum> Audience { get; set; } = [];

    public Dictionary<string, object> Args { get; set; } = new ();
  }
}
