/*
 * Enumerations for hub message kind, target, client platform and connection status, each marked
 * serializable.
 */
using System;

namespace GalteNo.Shared.Dtos.Hub
{
    [Serializable]
    public enum HubMessageKind
    {
        MessageBroker = 0,
        Operation = 1
    }

    [Serializable]
    public enum HubTargetEnum
    {
        /// <summary>
        /// These values are implicit, so Undefined is 0 and an unset field defaults to it.
        /// </summary>
        Undefined,
        User,
        Device,
        Group
    }

    [Serializable]
    public enum HubClientKindEnum
    {
        Win = 0,
        Web = 1,
        Mobile = 2
    }

    [Serializable]
    public enum HubConnectionStatus
    {
        Offline = 0,
        Online = 1
    }
}
