namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    /// <summary>
    /// Represents the culture object.
    /// </summary>
    public class CultureDto
    {
        /// <summary>
        /// Gets or sets the culture type.
        /// </summary>
        public string Culture { get; set; }

        /// <summary>
        /// Gets or sets the language name.
        /// </summary>
        public string Language { get; set; }
    }
}
