/*
 * Saves backup verification events, but only while the VRABackupVerification toggle is on. Batch
 * events go to JobVerificationEvent with one row per JobEventId: the row is inserted on
 * BATCH_STARTED and updated later on BATCH_COMPLETE or BATCH_CANCELLED. Other events are upserted
 * into BackupVerificationEvent with one row per JobEventId and backup object. A COMPLETED event
 * also stores its screenshot if the screenshot decodes as an image. Both paths use the data
 * context that Execute opens, and each path submits its own changes.
 */
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.DataAccess.Toggle;
using TalviVel.UI.Shared.Logging;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    public class SaveJobVerificationEventCommand : ISaveJobVerificationEventCommand
    {
        private IWebCcDatabase databaseFactory;
        public SaveJobVerificationEventCommand(IWebCcDatabase databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }
        public void Execute(JobVerificationEventDto jobVerificationEventDto)
        {
            using (IDataContextAccess dataContextAccess = this.databaseFactory.GetDataContext())
            {
                // Item1 of the toggle tuple says whether the feature is on. When it is off, the
                // event is dropped and nothing is written.
                if (!ToggleHelper.GetToggle(dataContextAccess, ToggleType.VRABackupVerification).Item1)
                {
                    return;
                }

                if (jobVerificationEventDto.IsBatchEvent)
                {
                    SaveJobVerificationEvent(dataContextAccess, jobVerificationEventDto);
                }
                else
                {
                    SaveJobBackupVerificationEvent(dataContextAccess, jobVerificationEventDto);
                }
            }
        }

       
        private void SaveJobVerificationEvent(IDataContextAccess dataContextAccess, JobVerificationEventDto jobVerificationEventDto)
        {
            // More than one row with the same JobEventId would make SingleOrDefault throw, so at
            // most one row per batch can exist.
            var jobVerificationEventRow = dataContextAccess.GetTable<JobVerificationEvent>()
                .SingleOrDefault(j => j.JobEventId == jobVerificationEventDto.JobEventId);

            // Event types other than these three match no case, so nothing is saved for them.
            switch (jobVerificationEventDto.EventType)
            {
                case BackupVerificationStatus.BATCH_STARTED:
                    // A repeated BATCH_STARTED for a JobEventId that already has a row changes
                    // nothing, so the first start time is kept.
                    if (jobVerificationEventRow == null)
                    {
                        LogManager.Logger.Trace("Inserting new record in JobVerificationEvent table: verificationEvent {0} with EventId {1}", jobVerificationEventDto.EventType, jobVerificationEventDto.JobEventId);
                        jobVerificationEventRow = new JobVerificationEvent();
                        InsertNewVerificationEventRow(jobVerificationEventRow, jobVerificationEventDto);
                        dataContextAccess.GetTableForModification<JobVerificationEvent>().InsertOnSubmit(jobVerificationEventRow);
                        dataContextAccess.DataContext.SubmitChanges();
                    }
                    break;
                case BackupVerificationStatus.BATCH_COMPLETE:
                case BackupVerificationStatus.BATCH_CANCELLED:
                    {
                        // An end event that has no start row is only traced; no row is created for
                        // it.
                        if (jobVerificationEventRow == null)
                        {
                            LogManager.Logger.Trace("Attempting to update JobVerificationEvent with verificationEvent {0} and EventId {1} but no existing record exists", jobVerificationEventDto.EventType, jobVerificationEventDto.JobEventId);
                        }
                        else
                        {
                            LogManager.Logger.Trace("Updating existing record in JobVerificationEvent table: verificationEvent {0} with EventId {1}", jobVerificationEventDto.EventType, jobVerificationEventDto.JobEventId);
                            UpdateExistingEventRow(jobVerificationEventRow, jobVerificationEventDto);
                            dataContextAccess.DataContext.SubmitChanges();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Only the type and last update time change; EventStartTime keeps the value set at insert.
        /// </summary>
        private void UpdateExistingEventRow(JobVerificationEvent jobVerificationEventRow, JobVerificationEventDto jobVerificationEventDto)
        { 
            jobVerificationEventRow.EventType = jobVerificationEventDto.EventType.ToString();
            jobVerificationEventRow.EventLastUpdateTime = jobVerificationEventDto.EventTime;
        }

        /// <summary>
        /// Start time and last update time both begin at the same event time.
        /// </summary>
        private void InsertNewVerificationEventRow(JobVerificationEvent jobVerificationEventRow, JobVerificationEventDto jobVerificationEventDto)
        { 
            jobVerificationEventRow.JobEventId = jobVerificationEventDto.JobEventId;
            jobVerificationEventRow.EventType = jobVerificationEventDto.EventType.ToString();
            jobVerificationEventRow.EventLastUpdateTime = jobVerificationEventDto.EventTime;
            jobVerificationEventRow.EventStartTime = jobVerificationEventDto.EventTime;
        }
        
        private void SaveJobBackupVerificationEvent(IDataContextAccess dataContextAccess, JobVerificationEventDto jobVerificationEventDto)
        {
            var insertRecord = false;
            LogManager.Logger.Trace("Inserting or Updating into BackupVerificationEvent with {0}", JsonConvert.SerializeObject(jobVerificationEventDto));

            // The key is JobEventId together with BackupOjectId, so each backup object in a job
            // has its own row, and later events for that object overwrite it.
            var backupVerificationEventRow = dataContextAccess.GetTable<BackupVerificationEvent>()
                .Where(b=> b.JobEventId == jobVerificationEventDto.JobEventId 
                && b.BackupObjectId == jobVerificationEventDto.BackupOjectId)
                .SingleOrDefault();

            if (backupVerificationEventRow == null)
            {
                backupVerificationEventRow = new BackupVerificationEvent
                {
                    JobEventId = jobVerificationEventDto.JobEventId
                };
                insertRecord = true;
            }

            // These fields are written on both insert and update, so the row holds the latest
            // event's values.
            backupVerificationEventRow.BackupObjectId = jobVerificationEventDto.BackupOjectId;
            backupVerificationEventRow.BackupObjectName = jobVerificationEventDto.BackupOjectName;
            backupVerificationEventRow.EventType = jobVerificationEventDto.EventType.ToString();
            backupVerificationEventRow.EventTime = jobVerificationEventDto.EventTime;
            backupVerificationEventRow.ReasonCode = jobVerificationEventDto.BackupVerificationReasonCode.ToString();
            
            // The screenshot is touched only for COMPLETED; other event types leave any stored
            // screenshot as it was. An invalid screenshot is stored as null, and an error is
            // logged.
            if (jobVerificationEventDto.EventType == BackupVerificationStatus.COMPLETED)
            {                    
                backupVerificationEventRow.Screenshot = IsValidBase64Image(jobVerificationEventDto.ScreenShot) ? jobVerificationEventDto.ScreenShot : SetNullAndLogError(jobVerificationEventDto);
            }

            // A new row is queued for insert, while an existing row is already tracked by the data
            // context. The single SubmitChanges below therefore saves either case.
            if (insertRecord)
            {
                dataContextAccess.GetTableForModification<BackupVerificationEvent>().InsertOnSubmit(backupVerificationEventRow);
            }

            dataContextAccess.DataContext.SubmitChanges();
        }

        /// <summary>
        /// Logs which backup object sent an unusable screenshot. It returns null so the caller can
        /// assign the result inline.
        /// </summary>
        public static string SetNullAndLogError(JobVerificationEventDto jobVerificationEventDto)
        {
            LogManager.Logger.Error("Invalid Base64 Screenshot detected for Name: {0} with Backup Object Id: {1} and Event Id: {2}", jobVerificationEventDto.BackupOjectName, jobVerificationEventDto.BackupOjectId, jobVerificationEventDto.JobEventId);
            return null;
        }

        /// <summary>
        /// Decodes the string and asks System.Drawing to load the bytes as an image. Bad Base64
        /// raises FormatException, and bytes that are not an image raise ArgumentException; both
        /// give false. A null input raises ArgumentNullException, which is an ArgumentException, so
        /// it also gives false.
        /// </summary>
        public static bool IsValidBase64Image(string input)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(input)))
                {                
                    // The decoded image is not kept and is disposed at once. The call only tests whether the
                    // bytes parse.
                    using (Image.FromStream(memoryStream)) { }
                }                
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
