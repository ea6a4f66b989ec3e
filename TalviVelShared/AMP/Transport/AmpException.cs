namespace TalviVel.AMP.Transport
{
    using System;

    /// <summary>
    /// A failure of the AMP transport.
    /// </summary>
    [Serializable]
    public class AmpException : Exception
    {
    }
}
