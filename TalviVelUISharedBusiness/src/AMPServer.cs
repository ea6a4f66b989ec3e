using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// A relay server of the console, by name and kind.
    /// </summary>
    public class AMPServer
    {
        internal AMPServer(AMPServerDto ampServerDto)
        {
            this.Name = ampServerDto.Name;
            this.Type = EnumParser.Parse(ampServerDto.Type, AMPServerType.Undefined);
        }

        public string Name { get; private set; }

        public AMPServerType Type { get; private set; }
    }
}
