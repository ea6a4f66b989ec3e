/*
 * Holds credentials for a SQL Server consumer, plus an optional instance name. The instance
 * travels in the SOAP credentials context under the FieldNames.ORACLEINSTANCENAME key, both when
 * it is read and when it is written. Both constructors finish with Validate, so no instance exists
 * with any other consumer.
 */
using System;
using TalviVel.Shared.Constants;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Common
{
    [Serializable]
    public sealed class SQLCredentials : Credentials
    {
        private string _instance;

        public SQLCredentials( string username, string password, string domain, TalviVel.Shared.Constants.CredentialConsumer consumer )
        {
            this.Username = username;

            // A null or empty password is not assigned, so the base class's password setter never
            // sees an empty value.
            if( !string.IsNullOrEmpty( password ) )
            {
                this.Password = password;
            }

            this.Domain = domain;
            this.method = TalviVel.Shared.Constants.CredentialMethod.PASSWORD;
            this.consumer = consumer;

            Validate();
        }

        internal SQLCredentials( TalviVel.Shared.AgentAPI.SOAP.Credentials credentials ) : base( credentials )
        {
            // Reads the instance from the same context key that ToSoapObject writes, so a round
            // trip keeps it.
            this._instance = credentials.GetCredentialsContext( TalviVel.Shared.Constants.FieldNames.ORACLEINSTANCENAME.ToString() );

            Validate();
        }

        internal void Validate()
        {
            // Only the MSSQL and MSSQLWIN consumers are accepted. Anything else throws
            // ArgumentException.
            if( consumer != TalviVel.Shared.Constants.CredentialConsumer.MSSQL && consumer != TalviVel.Shared.Constants.CredentialConsumer.MSSQLWIN )
            {
                throw new ArgumentException( "Consumer", "consumer" );
            }
        }

        public string Instance
        {
            get { return _instance; }
            set 
            { 
                _instance = value;
                NotifyPropertyChanged( "Instance" );
            }
        }

        /// <summary>
        /// Returns a agent decorator type that is initialized with this object
        /// </summary>
        internal override TalviVel.Shared.AgentAPI.SOAP.Credentials ToSoapObject()
        {
            TalviVel.Shared.AgentAPI.SOAP.Credentials credentials = base.ToSoapObject();
            // An empty or null instance is left out of the context entirely, not written as an
            // empty value.
            if( !string.IsNullOrEmpty( _instance ) )
            {                
                credentials.SetCredentialsContext( TalviVel.Shared.Constants.FieldNames.ORACLEINSTANCENAME.ToString(), _instance );
            }

            return credentials;
        }
    }
}
