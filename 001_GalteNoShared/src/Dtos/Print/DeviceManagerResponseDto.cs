/*
 * Holds a device manager's reply: a success flag, the manager ID, an untyped payload and a list of
 * errors.
 */
using System;
using System.Collections.Generic;

namespace GalteNo.Shared.Dtos.Print
{
    [Serializable]
    public class DeviceManagerResponseDto
    {
        public List<string> Errors { get; set; } = new();

        public string? DeviceManagerID { get; set; }
        public object? Data { get; set; }
        public bool Success { get; set; }
    }
}
