/*
 * A selection item used in mount mode. It always becomes one non-recursive selector whose start
 * location and single file spec are both MOUNT_INTERNAL_PATH.
 */
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	[System.Serializable]
	public class MountSelectionItem : RestoreSelectionItem
	{
		#region Consts
      public const string MOUNT_INTERNAL_PATH = "*:\\.\\*.*";
		#endregion 

		/// <summary>
		/// This item has no display text: both display properties throw NotSupportedException, so
		/// code listing selections must not read them here.
		/// </summary>
		public override string DisplayContainer
		{
			get
			{
				throw new System.NotSupportedException();
			}
		}

		public override string DisplayItem
		{
			get
			{
				throw new System.NotSupportedException();
			}
		}

		internal override TalviVel.Shared.AgentAPI.SOAP.ObjectSelector ToSoapObject()
		{
			TalviVel.Shared.AgentAPI.SOAP.ObjectSelector selector = new TalviVel.Shared.AgentAPI.SOAP.ObjectSelector();
			selector.startLocation = MOUNT_INTERNAL_PATH;
			selector.recursive = false;
			selector.specs = new ObjectSpec[] { new ObjectSpec(ObjectType.File, MOUNT_INTERNAL_PATH) };

			return selector;
		}
	}
}
