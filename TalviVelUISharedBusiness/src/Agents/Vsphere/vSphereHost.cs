/*
 * Wraps a vSphere host live object from the agent, keeping only its name and id. It also offers a
 * comparer that VsphereAgent uses to sort hosts by name.
 */
namespace TalviVel.UI.Shared.Business.Agents.Vsphere
{
    using System;
    using System.Collections;
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.Shared.Constants;

    [Serializable]
    public class VsphereHost : BusinessObject
    {
        private string name;
        private string id;

        /// <summary>
        /// Rejects null and any live object whose type string is not the name of the Host member.
        /// Name and id are copied as given, including null.
        /// </summary>
        internal VsphereHost(DataSourceLiveObject vsphereHost)
        {
            if (vsphereHost == null)
            {
                throw new ArgumentNullException("vsphereHost");
            }

            if (vsphereHost.type != LiveObjectTypes_VSPHERE.Host.ToString())
            {
                throw new ArgumentException("Expected Host type", "vsphereHost");
            }

            this.name = vsphereHost.name;
            this.id = vsphereHost.id;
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

        public static IComparer NameCompare
        {
            get
            {
                return new NameComparerImpl();
            }
        }

        /// <summary>
        /// Casts both arguments with as and compares Name with string.CompareTo. Equal names
        /// compare as 0, and List.Sort does not keep their original order.
        /// </summary>
        private class NameComparerImpl : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                VsphereHost vsphereHostX = x as VsphereHost;
                VsphereHost vsphereHostY = y as VsphereHost;

                return vsphereHostX.Name.CompareTo(vsphereHostY.Name);
            }
        }
    }
}
