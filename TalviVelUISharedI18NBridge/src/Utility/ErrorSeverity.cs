namespace TalviVel.UI.Shared.I18NBridge.Utility
{
	/// <summary>
	/// Levels of logging severity.  These values align with the values defined in the native I18N code.
	/// </summary>
	public enum ErrorSeverity
	{
		Debug = 0,
		Information = 1,
		Warning = 2,
		Error = 3,
		Fail = 4,
		Severe = 5
	}
}
