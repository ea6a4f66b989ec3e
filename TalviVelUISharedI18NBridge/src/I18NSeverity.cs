namespace TalviVel.UI.Shared.I18NBridge
{
	public enum I18NSeverity
	{
		D = 0,	// Debug
		I = 1,  // Information
		W = 2,  // Warning
		E = 3,  // Error
		F = 4,  // Fail
		S = 5 	// Severe
	}
}
