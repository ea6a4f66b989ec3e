namespace TalviVel.Shared.Constants
{
    public enum JobLogLevel
    {
        None,
        Directories,
        Files,
        OFF,
        Summary,
        VerboseFile
    }
}
