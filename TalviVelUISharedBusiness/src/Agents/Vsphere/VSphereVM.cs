/*
 * Holds a virtual machine's id and name, whether CBT can be set and whether it is on. Its setter
 * keeps CBT off whenever it cannot be set.
 */
namespace TalviVel.UI.Shared.Business.Agents.Vsphere
{
    public class VSphereVM : BusinessObject
    {
        private string id;
        private string name;
        private bool cbtEnabled;
        private bool canSetCBT;

        /// <summary>
        /// The constructor stores cbtEnabled as given, so an object can start with CBTEnabled true
        /// while CanSetCBT is false. Only the setter applies that rule.
        /// </summary>
        internal VSphereVM(string id, string name, bool canSetCBT, bool cbtEnabled)
        {
            this.id = id;
            this.name = name;
            this.canSetCBT = canSetCBT;
            this.cbtEnabled = cbtEnabled;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public string Id
        {
            get
            {
                return this.id;
            }
        }

        public bool CanSetCBT
        {
            get
            {
                return this.canSetCBT;
            }
        }

        public bool CBTEnabled
        {
            get 
            { 
                return this.cbtEnabled; 
            }

            // When CanSetCBT is false, any assigned value becomes false; for example, setting true
            // reads back false. The change notice is raised on every set, even when the value did
            // not change.
            set 
            {
                if (this.canSetCBT)
                {
                    this.cbtEnabled = value;
                }
                else
                {
                    this.cbtEnabled = false;
                }

                this.NotifyPropertyChanged("CBTEnabled");
            }
        }
    }
}
