/*
 * Keeps a wizard's page order as a linked list of page type full names, with a movable Current
 * node. The ++ and -- operators step Current along the list, and the overridden removal and clear
 * methods move Current off a node before that node is unlinked. Derived sequences fill the list in
 * their constructors and override the summary keys, the available restore modes and the two
 * warning texts. The base versions return an empty list, a single unknown mode tied to the model's
 * plugin, and empty strings. RestoreWizardSequence builds its agent warning on first read from the
 * WizardMode enum names and the agent's mount capability status, then caches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Resources;
using TalviVel.WinCC.Workflows.Code;
using System.Collections.ObjectModel;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Current is not set by construction or by adding names; callers assign it, for example to
    /// First, before using ++ or --, which dereference it once the list holds two or more names.
    /// </summary>
    public class BaseWizardSequence : LinkedList<string>
    {
        public LinkedListNode<string> Current { get; set; }

        public BaseWizardSequence() : base() { }

        /// <summary>
        /// Returns the member name from a lambda such as () =&gt; Foo, giving "Foo"; the body must
        /// be a plain member access for the cast to succeed.
        /// </summary>
        protected string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            return (propertyExpression.Body as MemberExpression).Member.Name;
        }

        /// <summary>
        /// Moves Current to the next node and returns the same sequence. It returns null, leaving
        /// Current unchanged, when the list has fewer than two names or Current is already last.
        /// Because C# assigns the result back to the operand, seq++ at the end sets the caller's
        /// variable to null. With four names and Current on the third, one ++ reaches the fourth
        /// and the next one gives null.
        /// </summary>
        public static BaseWizardSequence operator ++(BaseWizardSequence sequence)
        {
            bool result = (sequence.Count < 2 || sequence.Current.Next == null);
            if (!result)
            {
                sequence.Current = sequence.Current.Next;
            }
            return result ? null : sequence;
        }

        /// <summary>
        /// Mirror of ++ toward the first node; a null result again means no move was made.
        /// </summary>
        public static BaseWizardSequence operator --(BaseWizardSequence sequence)
        {
            bool result = (sequence.Count < 2 || sequence.Current.Previous == null);
            if (!result)
            {
                sequence.Current = sequence.Current.Previous;
            }
            return result ? null : sequence;
        }

        /// <summary>
        /// Find returns the first node holding the value, the same one base.Remove unlinks. If that
        /// node is Current, Current moves to the previous node, or to the next when it is first, or
        /// to null when it was the only node.
        /// </summary>
        public bool Remove(string value)
        {
            if (this.Current != null && this.Current.Equals(this.Find(value)))
            {
                this.Current = this.Current.Previous == null ? this.Current.Next == null ? null : this.Current.Next : this.Current.Previous;
            }
            return base.Remove(value);
        }

        /// <summary>
        /// If Current is the first node, it moves forward before the node is unlinked, or becomes
        /// null when that node was the only one.
        /// </summary>
        public new void RemoveFirst()
        {
            if (this.Current != null && this.Current.Equals(this.First))
            {
                this.Current = this.Current.Next == null ? null : this.Current.Next;
            }
            base.RemoveFirst();
        }

        /// <summary>
        /// If Current is the last node, it moves back before the node is unlinked, or becomes null
        /// when that node was the only one.
        /// </summary>
        public new void RemoveLast()
        {
            if (this.Current != null && this.Current.Equals(this.Last))
            {
                this.Current = this.Current.Previous == null ? null : this.Current.Previous;
            }
            base.RemoveLast();
        }

        public new void Clear()
        {
            if (this.Current != null)
            {
                this.Current = null;
            }
            base.Clear();
        }

        /// <summary>
        /// Inserts the names in array order, each after the one just added, so {"A","B"} after node
        /// X gives X, A, B. An empty array changes nothing. elem must be a node of this list.
        /// </summary>
        public void AddAfter(LinkedListNode<string> elem, string[] strings)
        {
            LinkedListNode<string> node = elem;
            foreach (string str in strings)
            {
                node = base.AddAfter(node, str);
            }
        }

        public virtual List<string> GetSummaryKeys()
        {
            return new List<string>();
        }

        /// <summary>
        /// The base offers only the UNKNOWN__ mode, with the model's plugin name as its one string
        /// argument.
        /// </summary>
        public virtual ObservableCollection<RestoreModeItem> GetAvailableModes(WinCCWizardModel parentModel)
        {
            ObservableCollection<RestoreModeItem> modes = new ObservableCollection<RestoreModeItem>();

            modes.Add(new RestoreModeItem(WizardMode.UNKNOWN__, SharedResource.WizardMode_Restore_UNKNOWN__, true, true, new string[] { parentModel.Plugin.ToString() }));

            return modes;
        }

        public virtual string AgentWarningText
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual string VaultWarningText
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Restore path of four pages in fixed order: RestoreMode, SelectSafeset, Options,
    /// RestoreSummary.
    /// </summary>
    public class RestoreWizardSequence : BaseWizardSequence
    {
        /// <summary>
        /// Source of the plugin, agent and job read by the warning texts and by the base's mode
        /// list.
        /// </summary>
        internal WinCCWizardModel parentModel;

        /// <summary>
        /// Cache for AgentWarningText: null until the first read, then the computed message or an
        /// empty string.
        /// </summary>
        string mountCapabilityText;

        public RestoreWizardSequence(WinCCWizardModel wizModel)
        {
            parentModel = wizModel;
            AddLast(typeof(Pages.RestoreMode).FullName);
            AddLast(typeof(Pages.SelectSafeset).FullName);
            AddLast(typeof(Pages.Options).FullName);
            AddLast(typeof(Pages.RestoreSummary).FullName);
        }

        /// <summary>
        /// The summary lines in page order; a page resetting from its key clears the lines of the
        /// pages after it.
        /// </summary>
        public override List<string> GetSummaryKeys()
        {
            return new List<string> { SharedResource.RestoreSummary_SafesetLocation, SharedResource.RestoreSummary_RestoreFromSafeset,
                SharedResource.RestoreSummary_ShareIdleTime, SharedResource.RestoreSummary_NumberOfItemsIncluded,
                SharedResource.RestoreSummary_RestoreDestination, SharedResource.RestoreSummary_TargetDatabaseName,
                SharedResource.RestoreSummary_OverwriteOption, SharedResource.RestoreSummary_RecoveryOption,
                SharedResource.RestoreSummary_FileFallBackLocation, SharedResource.RestoreSummary_LogDetailLevel,
                SharedResource.RestoreSummary_BandwidthSetting };
        }

        public override string AgentWarningText
        {
            get
            {
                if (mountCapabilityText == null)
                {
                    // Searches the WizardMode names for one whose part before the first "__"
                    // equals the plugin name and which ends in MOUNT. With no such name the text
                    // is empty, and the agent is never queried.
                    mountCapabilityText = Enum.GetValues(typeof(WizardMode)).Cast<WizardMode>().ToList().Select(item => item.ToString()).FirstOrDefault(str => str.Split(new string[] { "__" }, StringSplitOptions.None)[0] == parentModel.Plugin.ToString() && str.EndsWith("MOUNT")) ?? "";
                    if (mountCapabilityText.Length > 0)
                    {
                        try
                        {
                            // The status maps to a message, and a status outside the five mapped
                            // ones gives an empty text. Any exception becomes the
                            // detection-failure message, which is cached like a result, so the
                            // agent is not asked again.
                            mountCapabilityText = GetMountCapabilityStringFromStatus(parentModel.Agent.GetMountCapabilityStatus(MountType.CBFS));
                        }
                        catch
                        {
                            mountCapabilityText = Messages.FailedDetectAgentMountCapability;
                        }
                    }
                }
                return mountCapabilityText;
            }
        }

        public override string VaultWarningText
        {
            get
            {
                try
                {
                    // Returns empty only when the job's flag is true; any other value gives the
                    // not-supported text. Unlike the agent text this is recomputed on every read,
                    // and any exception gives the vault detection-failure message.
                    return parentModel.Job.IsVaultSupportRandomRestore == true ? string.Empty : SharedResource.TheVaultVersionDoesNotSupportMounting;
                }
                catch
                {
                    return Messages.FailedDetectVaultMountCapability;
                }
            }
        }

        /// <summary>
        /// Maps five statuses to their CBFS messages; any other status returns an empty string.
        /// </summary>
        public static string GetMountCapabilityStringFromStatus(MountCapabilityStatus status)
        {
            string result = "";
            switch (status)
            {
                case MountCapabilityStatus.NotAvailable:
                    result = SharedResource.CBFSNotAvailable;
                    break;
                case MountCapabilityStatus.NotInstalled:
                    result = SharedResource.CBFSNotInstalled;
                    break;
                case MountCapabilityStatus.NotSupported:
                    result = SharedResource.CBFSNotSupported;
                    break;
                case MountCapabilityStatus.Undefined:
                    result = SharedResource.CBFSUndefined;
                    break;
                case MountCapabilityStatus.RebootRequired:
                    result = SharedResource.CBFSRebootRequired;
                    break;
            }
            return result;
        }
    }
}
