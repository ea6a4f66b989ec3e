namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
}
