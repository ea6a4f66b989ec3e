namespace TalviVel.AMP.Transport
{
    using System;
    using System.Net;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Creates the requests for "amp" addresses: each goes over HTTPS to the same host, port and path,
    /// presents the console certificate as its client certificate and trusts the proxy certificate.
    /// </summary>
    public class ProxyRequestCreator : IWebRequestCreate
    {
        private readonly X509Certificate2 consoleCertificate;
        private readonly X509Certificate2 proxyCertificate;

        public ProxyRequestCreator(X509Certificate2 consoleCertificate, X509Certificate2 proxyCertificate)
        {
            this.consoleCertificate = consoleCertificate;
            this.proxyCertificate = proxyCertificate;
        }

        public WebRequest Create(Uri uri)
        {
            var httpsUri = new UriBuilder(uri) { Scheme = Uri.UriSchemeHttps };
            var request = (HttpWebRequest)WebRequest.Create(httpsUri.Uri);
            request.ClientCertificates.Add(this.consoleCertificate);
            request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                errors == System.Net.Security.SslPolicyErrors.None || this.proxyCertificate.Equals(certificate);
            return request;
        }
    }
}
