/*
 * Sets up redirection so that web requests for URIs using the "amp" prefix go through a
 * ProxyRequestCreator built from two certificates kept in the database. InitializeProxyRedirection
 * loads the console certificate and then the proxy certificate, each through
 * LoadCertificateFromDatabase. That method reads the stored value with the LoadKeyData stored
 * procedure, unprotects it with EncryptionHelper, and parses it as PEM. Either certificate failing
 * to load throws before the prefix is registered.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using TalviVel.AMP.Transport;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.Utility;
using WebCC.Common.Cryptography;

namespace TalviVel.UI.Shared.DataAccess
{
    public class AmpPrefixRegistrator
    {
        private const string AmpUrlPrefix = "amp";
        private const string ConsoleCertificateName = "BackupConsole";
        private const string ProxyCertificateName = "AMP";

        private readonly IDatabaseFactory databaseFactory;

        public AmpPrefixRegistrator(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory;
        }

        public void InitializeProxyRedirection()
        {
            X509Certificate2 consoleCertificate = LoadCertificateFromDatabase(ConsoleCertificateName);
            X509Certificate2 proxyCertificate = LoadCertificateFromDatabase(ProxyCertificateName);

            // WebRequest.RegisterPrefix is process-wide, so from here on WebRequest.Create for any
            // URI starting with "amp" is handled by this creator.
            WebRequest.RegisterPrefix(AmpUrlPrefix, new ProxyRequestCreator(consoleCertificate, proxyCertificate));
        }

        private X509Certificate2 LoadCertificateFromDatabase(string certificateName)
        {
            X509Certificate2 certificate;

            string certificateContent = EncryptionHelper.UnprotectDataForAmpCertificate(LoadKeyData(certificateName));

            // Only text with a valid PEM header is parsed; anything else, such as a differently
            // encoded certificate, ends in the ArgumentException below.
            if (PemEncodedDataValidator.HasValidHeader(certificateContent))
            {
                certificate = new PemFileReader().LoadFromPemData(certificateContent, certificateName);
            }
            else
            {
                throw new ArgumentException("The " + certificateName + " certificate in the DB is not in PEM format", "certificateName");
            }

            return certificate;
        }

        private string LoadKeyData(string type)
        {
            var connection = databaseFactory.GetDbConnection();

            try
            {
                connection.Open();

                IDbCommand dbCommand = connection.CreateCommand();
                dbCommand.CommandText = "LoadKeyData";
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@Type", type));

                // ExecuteScalar gives the first column of the first row, and "as string" turns a
                // missing row or a non-string value into null.
                return dbCommand.ExecuteScalar() as string;
            }
            finally
            {
                // The connection is closed in finally, so it is released even when Open or
                // ExecuteScalar throws.
                connection.Close();
            }
        }
    }
}
