/*
 * Flags enum of Exchange MAPI restore capabilities; members combine bitwise, and zero means no
 * restore is available.
 */
using System;

namespace TalviVel.UI.Shared.Business.Agents
{
    [Flags]
    public enum ExchangeMapiCapabilityStatus
    {
        RestoreNotAvailable = 0x00000,
        NotSupported = 0x00001,
        RestoreToServerAvailable = 0x00004,
        RestoreToFileAnsiAvailable = 0x00008,
    }
}
