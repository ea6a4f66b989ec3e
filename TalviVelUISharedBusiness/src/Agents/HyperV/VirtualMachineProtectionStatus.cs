/*
 * Marks a virtual machine as Unprotected (0) or Protected (1), and is serializable.
 */
using System;

namespace TalviVel.UI.Shared.Business.Agents.HyperV
{
    [Serializable]
    public enum VirtualMachineProtectionStatus
    {
        Unprotected = 0,
        Protected = 1
    }
}
