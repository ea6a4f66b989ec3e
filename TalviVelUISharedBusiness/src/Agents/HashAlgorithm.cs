/*
 * Names hash algorithms; Sha256 is the only member and has the value zero.
 */
namespace TalviVel.UI.Shared.Business.Agents
{
    public enum HashAlgorithm
    {
        Sha256,
    }
}
