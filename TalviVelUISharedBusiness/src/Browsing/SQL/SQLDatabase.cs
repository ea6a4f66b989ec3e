/*
 * Leaf tree node for one SQL Server database that can be selected. It reports the SQL database
 * icon and node type and raises a change notification when its selection flips.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Browsing.SQL
{
	[Serializable]
	class SQLDatabase : AbstractNode, ISelectableNode
	{
		protected bool selected;
		protected bool opened;
		protected bool loaded;
		protected List<INode> children;

        public SQLDatabase(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
		{
			this.selected = false;
			this.opened = false;
			this.loaded = false;
			this.children = new List<INode>();
		}

		public bool Selected
		{
			get { return this.selected; }
			set
			{
				// Setting either true or false throws while the node is implicitly selected.
				// Assigning the current value raises no notification.
				if (this.ImplicitlySelected)
					throw new System.InvalidOperationException("An implicitly selected node cannot be selected.");

                if (this.selected != value)
                {
                    this.selected = value;
                    NotifyPropertyChanged("Selected");
                }
			}
		}

		public override IconType IconType
		{
			get { return TalviVel.UI.Shared.Business.Browsing.IconType.SqlDatabase; }
		}

		public override NodeType NodeType
		{
			get { return TalviVel.UI.Shared.Business.Browsing.NodeType.SqlDatabase; }
		}

	}
}
