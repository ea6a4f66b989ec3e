/*
 * Availability states of an application; NotInstalled is -1, below every other value.
 */
namespace TalviVel.UI.Shared.Utility
{
 public enum ApplicationStatus
 {
  Available = 0,
  Unavailable = 1,
  UndefinedVersion = 2,
  NotInstalled = -1
 }
}
