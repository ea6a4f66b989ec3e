/*
 * Converts an agent's SOAP operator action into a serializable business object. Its message type,
 * options, severity and choices arrive as strings and are stored as enum values. Later changes of
 * the selected choice are limited to the choices the agent offered.
 */
using System;
using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Processes
{
    [Serializable]
    public class OperatorAction : BusinessObject
    {
        private uint requestId;
        private OperatorActionMessageType messageType;
        private List<OperatorActionOptionType> optionTypes;
        private OperatorActionSeverity severity;
        private List<OperatorActionChoice> availableOperatorActionChoices;
        private OperatorActionChoice operatorActionChoice;
        private List<string> parameters;

        public OperatorAction(TalviVel.Shared.AgentAPI.SOAP.OperatorAction operatorAction)
        {
            if (operatorAction == null)
                throw new ArgumentNullException("operatorAction");
            requestId = operatorAction.requestId;
            // Each string field is parsed with UNDEFINED passed as the fallback value. Null
            // option, choice or parameter arrays yield empty lists rather than null.
            messageType = EnumParser.Parse<OperatorActionMessageType>(operatorAction.messageType, OperatorActionMessageType.UNDEFINED);
            optionTypes = new List<OperatorActionOptionType>();
            if (operatorAction.options != null)
            {
                foreach (string option in operatorAction.options)
                {
                    optionTypes.Add(EnumParser.Parse<OperatorActionOptionType>(option, OperatorActionOptionType.UNDEFINED));
                }
            }
            severity = EnumParser.Parse<OperatorActionSeverity>(operatorAction.severity, OperatorActionSeverity.UNDEFINED);
            availableOperatorActionChoices = new List<OperatorActionChoice>();
            if(operatorAction.choices != null)
            {
                foreach (string choice in operatorAction.choices)
                {
                    availableOperatorActionChoices.Add(EnumParser.Parse<OperatorActionChoice>(choice, OperatorActionChoice.UNDEFINED));
                }
            }
            // The default choice is assigned straight to the field, bypassing the setter's check,
            // so the initial choice need not be among the available ones.
            operatorActionChoice = EnumParser.Parse<OperatorActionChoice>(operatorAction.defaultChoice, OperatorActionChoice.UNDEFINED);
            parameters = new List<string>();
            if (operatorAction.parameters != null)
            {
                // Parameters are copied into a new list, so later changes to the SOAP array do not
                // reach this object.
                foreach (string parameter in operatorAction.parameters)
                {
                    parameters.Add(parameter);
                }
            }
        }



        public uint RequestId { get { return requestId; } }
        public OperatorActionMessageType OperationMessageType { get { return messageType; } }
        /// <summary>
        /// These getters hand out the internal lists themselves. A caller that edits
        /// AvailableOperatorActionChoices therefore also changes which values the
        /// OperatorActionChoice setter accepts.
        /// </summary>
        public List<OperatorActionOptionType> OptionTypes { get { return optionTypes; } }
        public OperatorActionSeverity Severity { get { return severity; } }
        public List<OperatorActionChoice> AvailableOperatorActionChoices { get { return availableOperatorActionChoices; }}
        public OperatorActionChoice OperatorActionChoice
        {
            get
            {
                return operatorActionChoice;
            }
            set
            {
                // Any value absent from the offered choices raises UnknownOperatorAction and
                // leaves the current choice unchanged. UNDEFINED is rejected too, unless it was
                // parsed into the list.
                if (availableOperatorActionChoices.Contains(value))
                {
                    operatorActionChoice = value;
                }
                else
                {
                    throw new ProcessBusinessException(ProcessBusinessException.ReasonType.UnknownOperatorAction);
                }
            }
        }

        public List<string> Parameters { get { return parameters; } }

    }
}
