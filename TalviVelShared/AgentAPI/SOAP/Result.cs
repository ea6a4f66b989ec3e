namespace TalviVel.Shared.AgentAPI.SOAP
{
    using System;

    /// <summary>
    /// Status returned by every operation of the agent: 0 or above is a success, a negative value is an agent error code.
    /// </summary>
    [Serializable]
    public partial class Result
    {
        public int status;

        public Result()
        {
        }

        public Result(int status)
        {
            this.status = status;
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsSuccess
        {
            get { return this.status >= 0; }
        }
    }

    public static class ResultExtensions
    {
        /// <summary>
        /// Throws a <see cref="BamsException"/> when the agent reported an error.
        /// </summary>
        public static void ThrowIfError(this Result result)
        {
            if (!result.IsSuccess)
            {
                throw new BamsException(result);
            }
        }
    }
}
