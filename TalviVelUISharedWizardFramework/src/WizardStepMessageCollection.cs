/*
 * Wizard step messages carry text, a type and an integer severity, and the collection gives typed
 * access to them. Three flags record whether any Error, Information or Warning message is present,
 * and CollectionBase hooks update them on insert, remove, replace and clear, so the Has...Messages
 * properties answer without scanning the list. A flag is set when a message of its type arrives
 * and reset only when no other entry of that type remains.
 */
namespace TalviVel.UI.Shared.WizardFramework
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class WizardStepMessage
    {
        private int severity;
        private string text;
        private WizardStepMessageType messageType;

        /// <summary>
        /// Severity defaults to 0 when omitted; nothing here interprets the value.
        /// </summary>
        public WizardStepMessage(string text, WizardStepMessageType type)
            : this(text, type, 0)
        {
        }

        public WizardStepMessage(string text, WizardStepMessageType type, int severity)
        {
            this.text = text;
            this.messageType = type;
            this.severity = severity;
        }

        public string Text
        {
            get { return text; }
        }

        public WizardStepMessageType MessageType
        {
            get { return messageType; }
        }

        public int Severity
        {
            get { return severity; }
        }
    }

    public class WizardStepMessageCollection : CollectionBase
    {
        private bool hasErrors;
        private bool hasInformations;
        private bool hasWarnings;

        /// <summary>
        /// Only the three listed types change a flag; any other enum value is ignored.
        /// </summary>
        private void MessageTypeAdded(WizardStepMessageType messageType)
        {
            switch (messageType)
            {
                case WizardStepMessageType.Error:
                    hasErrors = true;
                    break;

                case WizardStepMessageType.Information:
                    hasInformations = true;
                    break;

                case WizardStepMessageType.Warning:
                    hasWarnings = true;
                    break;
            }
        }

        /// <summary>
        /// CollectionBase calls OnRemove and OnSet before the list changes, so the entry at index
        /// is still present; the scan skips it and clears the flag only if no other entry has the
        /// same type. Example: with [Error, Warning], removing index 0 finds no other Error and
        /// clears hasErrors, while hasWarnings stays set.
        /// </summary>
        private void MessageTypeRemoved(int index, WizardStepMessageType messageType)
        {
            bool canReset = true;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].MessageType == messageType && i != index)
                {
                    canReset = false;
                    break;
                }
            }

            if (canReset)
            {
                switch (messageType)
                {
                    case WizardStepMessageType.Error:
                        hasErrors = false;
                        break;

                    case WizardStepMessageType.Information:
                        hasInformations = false;
                        break;

                    case WizardStepMessageType.Warning:
                        hasWarnings = false;
                        break;
                }
            }
        }

        protected override void OnInsert(int index, Object value)
        {
            // A value that is not a message, such as null, is inserted without touching any flag.
            if (value is WizardStepMessage)
            {
                this.MessageTypeAdded(((WizardStepMessage)value).MessageType);
            }

            base.OnInsert(index, value);
        }

        protected override void OnRemove(int index, Object value)
        {
            if (value is WizardStepMessage)
            {
                this.MessageTypeRemoved(index, ((WizardStepMessage)value).MessageType);
            }

            base.OnRemove(index, value);
        }

        protected override void OnSet(int index, Object oldValue, Object newValue)
        {
            if (oldValue is WizardStepMessage && newValue is WizardStepMessage)
            {
                WizardStepMessageType oldValueType = ((WizardStepMessage)oldValue).MessageType;
                WizardStepMessageType newValueType = ((WizardStepMessage)newValue).MessageType;

                // Replacing a message with one of the same type needs no flag change. Otherwise
                // the old type is checked for other entries, excluding this index, before the new
                // type is flagged.
                if (oldValueType != newValueType)
                {
                    this.MessageTypeRemoved(index, oldValueType);
                    this.MessageTypeAdded(newValueType);
                }
            }

            base.OnSet(index, oldValue, newValue);
        }

        /// <summary>
        /// Clear empties the list without calling OnRemove for each item, so all flags are reset
        /// here at once.
        /// </summary>
        protected override void OnClearComplete()
        {
            hasErrors = false;
            hasInformations = false;
            hasWarnings = false;

            base.OnClearComplete();
        }

        /// <summary>
        /// The typed wrappers go through List, so every change passes through the hooks above.
        /// </summary>
        public int Add(WizardStepMessage value)
        {
            return List.Add((object)value);
        }

        public int IndexOf(WizardStepMessage value)
        {
            return List.IndexOf((object)value);
        }

        public void Insert(int index, WizardStepMessage value)
        {
            List.Insert(index, (object)value);
        }

        public void Remove(WizardStepMessage value)
        {
            List.Remove((object)value);
        }

        public bool Contains(WizardStepMessage value)
        {
            return List.Contains((object)value);
        }

        public WizardStepMessage this[int index]
        {
            get { return (WizardStepMessage)List[index]; }
            set { List[index] = (object)value; }
        }

        public bool HasErrorMessages
        {
            get { return hasErrors; }
        }

        public bool HasInformationMessages
        {
            get { return hasInformations; }
        }

        public bool HasWarningMessages
        {
            get { return hasWarnings;  }
        }

    }
}
