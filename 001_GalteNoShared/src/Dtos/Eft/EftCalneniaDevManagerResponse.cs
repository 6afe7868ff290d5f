/*
 * Wraps a device manager reply: Data carries the transaction result, and Status repeats
 * ResponseCode, ResultCode and ResultMessage as strings next to two object-typed fields that
 * accept any shape.
 */
using System;

namespace GalteNo.Shared.Dtos.Eft
{
  [Serializable]
  public class EftCalneniaDevManagerResponse
  {
    public string DeviceManagerID { get; set; }
    public EftTransResultDto Data { get; set; }
    public DevManagerResponseStatus Status { get; set; }
    public string TransactionID { get; set; }
    public object ProviderSignature { get; set; }

    public class DevManagerResponseStatus
    {
      public object RespCodeMessage { get; set; }
      public object AuthResult { get; set; }
      public string ResponseCode { get; set; }
      public string ResultCode { get; set; }
      public string ResultMessage { get; set; }
    }
  }
}
