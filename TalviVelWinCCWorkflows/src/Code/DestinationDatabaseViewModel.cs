using System.IO;
using TalviVel.UI.Shared.Business.Jobs.Restore.SQL;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Where SQL Server databases are restored: under their own or another name, and with their
    /// files in the instance's default or another folder on the agent.
    /// </summary>
    public class DestinationDatabaseViewModel : ViewModelBase
    {
        private bool isOriginalDatabase;
        private bool isAlternateDatabase;
        private string alternateDBName;
        private bool isDefaultLocation;
        private bool isAlternatePath;
        private string alternatePath;
        private bool showWarning;
        private BrowseDialogModel browseDialogModel;

        public DestinationDatabaseViewModel(WinCCWizardModel parentModel)
            : base(parentModel)
        {
            SQLRestoreOptions options = parentModel.RestoreOptions as SQLRestoreOptions;
            this.isOriginalDatabase = options == null || options.RestoreWithOriginalName;
            this.isAlternateDatabase = !this.isOriginalDatabase;
            this.isDefaultLocation = options == null || options.RestoreToOriginalLocation;
            this.isAlternatePath = !this.isDefaultLocation;
            this.IsNoRecoveryOption = options != null && options.NoRecovery;
        }

        public bool IsOriginalDatabase
        {
            get { return this.isOriginalDatabase; }
            set
            {
                this.isOriginalDatabase = value;
                this.OnPropertyChanged("IsOriginalDatabase");
            }
        }

        public bool IsAlternateDatabase
        {
            get { return this.isAlternateDatabase; }
            set
            {
                this.isAlternateDatabase = value;
                this.OnPropertyChanged("IsAlternateDatabase");
            }
        }

        public string AlternateDBName
        {
            get { return this.alternateDBName; }
            set
            {
                this.alternateDBName = value;
                this.OnPropertyChanged("AlternateDBName");
            }
        }

        /// <summary>
        /// The name also names the database's files, so it may hold no character a file name
        /// cannot, nor brackets.
        /// </summary>
        public bool IsAlternateDBNameContainsInvalidCharacters
        {
            get { return this.alternateDBName != null && this.alternateDBName.IndexOfAny(InvalidNameCharacters) >= 0; }
        }

        public bool IsValidAlternateDBName
        {
            get { return !string.IsNullOrWhiteSpace(this.alternateDBName) && !this.IsAlternateDBNameContainsInvalidCharacters; }
        }

        private static readonly char[] InvalidNameCharacters = (new string(Path.GetInvalidFileNameChars()) + "[]").ToCharArray();

        public bool IsOverrideExistingDatabases { get; set; }

        public bool IsNoRecoveryOption { get; set; }

        public bool IsDefaultLocation
        {
            get { return this.isDefaultLocation; }
            set
            {
                this.isDefaultLocation = value;
                this.OnPropertyChanged("IsDefaultLocation");
            }
        }

        public bool IsAlternatePath
        {
            get { return this.isAlternatePath; }
            set
            {
                this.isAlternatePath = value;
                this.OnPropertyChanged("IsAlternatePath");
            }
        }

        public string AlternatePath
        {
            get { return this.alternatePath; }
            set
            {
                this.alternatePath = value;
                this.OnPropertyChanged("AlternatePath");
            }
        }

        public bool IsValidAlternatePath
        {
            get { return !string.IsNullOrWhiteSpace(this.alternatePath) && this.alternatePath.IndexOfAny(Path.GetInvalidPathChars()) < 0; }
        }

        public bool ShowWarning
        {
            get { return this.showWarning; }
            set
            {
                this.showWarning = value;
                this.OnPropertyChanged("ShowWarning");
            }
        }

        public BrowseDialogModel BrowseDialogModel
        {
            get { return this.browseDialogModel ?? (this.browseDialogModel = new BrowseDialogModel(this.ParentModel.Agent)); }
        }
    }
}
