/*
 * A placeholder node shown while children load. All its values are fixed: the localized loading
 * text as id and internal name, that text with an ellipsis as display name, no paths or tip text,
 * no selection, and the Wait icon and node type. It ignores any tree assigned to it and finds no
 * children by id.
 */
using TalviVel.UI.Shared.Resources;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public class WaitNode : BusinessObject, INode
    {
        /// <summary>
        /// Nothing in this class assigns the field, so Parent returns null.
        /// </summary>
        private IContainerNode parent;

        public WaitNode()
        {
        }

        public string Id
        {
            get 
            {
                return SharedResource.Loading;
            }
        }

        public string InternalName
        {
            get
            {
                return Id;
            }
        }

        public string DisplayName
        {
            get 
            {
                // The display name is the loading text followed by three dots.
                return Id + "...";
            }
        }

        public string InternalPath
        {
            get 
            {
                return null;
            }
        }

        public string DisplayPath
        {
            get 
            {
                return null;
            }
        }

        public string TipText
        {
            get 
            {
                return null;
            }
        }

        public IContainerNode Parent
        {
            get 
            {
                return parent;
            }
        }

        public bool PartiallySelected
        {
            get
            {
                return false;
            }
        }

        public bool ImplicitlySelected
        {
            get
            {
                return false;
            }
        }

        public IconType IconType
        {
            get
            {
                return IconType.Wait;
            }
        }

        public INode this[string id]
        {
            get
            {
                // Null for every id, as the placeholder holds no children.
                return null;
            }
        }

        public IBrowseTree Tree
        {
            get
            {
                return null;
            }
            // The assigned tree is discarded, so Tree reads back as null even after the browse
            // tree sets it.
            set
            {
            }
        }

        public NodeType NodeType
        {
            get
            {
                return NodeType.Wait;
            }
        }

        public bool NeedsTranslation
        {
            get
            {
                return false;   
            }
        }
    }
}
