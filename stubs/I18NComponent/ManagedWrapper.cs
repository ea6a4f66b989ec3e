// Stand-in for the product's native message component: load and unload of the component.
using System.IO;

namespace TalviVel.I18N
{
    public static class ManagedWrapper
    {
        /// <summary>
        /// Checks that the message store ships beside the component; returns 0 when it does.
        /// </summary>
        public static int Initialize()
        {
            string store = Path.Combine(Path.GetDirectoryName(typeof(ManagedWrapper).Assembly.Location), I18NTranslator.StoreFileName);
            if (!File.Exists(store))
            {
                throw new I18NException("Message store not found: " + store);
            }
            return 0;
        }

        /// <summary>
        /// The stand-in holds nothing to release; returns 0.
        /// </summary>
        public static int Terminate()
        {
            return 0;
        }
    }
}
