/*
 * Describes one agent group as read from a query. The reader constructor fills every property from
 * a row, and the parameterless one leaves them for the caller to set.
 */
using System;
using System.Data;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class AgentGroupDto
    {
        /// <summary>
        /// Gets or sets a value indicating the agent group ID.
        /// </summary>
        public Guid AgentGroupId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the partition name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the partition decription.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the owner ID.
        /// </summary>
        public Guid OwnerId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the agent group level.
        /// </summary>
        public string AgentGroupLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the agent group type ID.
        /// </summary>
        public int AgentGroupTypeId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the parent group ID.
        /// </summary>
        public Guid ParentGroupId { get; set; }

        public AgentGroupDto()
        {
        }

        public AgentGroupDto(IDataReader dataReader)
        {
            // Each id goes through Convert.ToString and then the Guid constructor, so both
            // uniqueidentifier and text columns work. A DBNull id becomes an empty string, which
            // throws FormatException, so all three id columns must be non-null.
            this.AgentGroupId = new Guid(Convert.ToString(dataReader["AgentGroupID"]));
            // Convert.ToString turns DBNull into an empty string, so Name, Description and
            // AgentGroupLevel are never null after this constructor.
            this.Name = Convert.ToString(dataReader["Name"]);
            this.Description = Convert.ToString(dataReader["Description"]);
            this.OwnerId = new Guid(Convert.ToString(dataReader["OwnerID"]));
            this.AgentGroupLevel = Convert.ToString(dataReader["AgentGroupLevel"]);
            // A DBNull type id throws InvalidCastException, because DBNull has no conversion to an
            // integer.
            this.AgentGroupTypeId = Convert.ToInt32(dataReader["AgentGroupTypeID"]);
            this.ParentGroupId = new Guid(Convert.ToString(dataReader["ParentGroupID"]));
        }
    }
}
