/*
 * Decides whether a job configuration selects the whole machine. It compares the source include
 * entries with two marker strings, which are built from BackupEntireMachineSelectionPrefix members
 * and upper-cased once when the type loads.
 */
using System;
using System.Linq;
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.Utility.Extensions
{
    public static class JobConfigExtensions
    {
        public static string BackupEntireServerLocalStartLocation = ("$" + BackupEntireMachineSelectionPrefix.Volume + "$:\\").ToUpper();
        public static string BackupEntireServerVolumeImageName = ("$" + BackupEntireMachineSelectionPrefix.Image + "$:\\*").ToUpper();

        public static bool IsEntireServerIncluded(this JobConfig jobConfig)
        {
            if (jobConfig.sources == null || jobConfig.sources.Length == 0)
            {
                return false;
            }

            // Matches if any include entry's start location equals the volume marker, or its first
            // spec name equals the image marker; the comparison is ordinal on upper-cased text, so
            // case is ignored, and null fields never match.
            return jobConfig.sources.Any(j => j.include != null && j.include.Any(i => string.CompareOrdinal(i.startLocation?.ToUpper(), BackupEntireServerLocalStartLocation) == 0
                                                                                      || string.CompareOrdinal(i.specs?.FirstOrDefault()?.name?.ToUpper(), BackupEntireServerVolumeImageName) == 0));
        }
    }
}
