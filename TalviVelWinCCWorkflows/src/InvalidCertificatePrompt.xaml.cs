/*
 * Shows a WPF dialog that tells the user an SSL certificate failed validation and lets them accept
 * or deny it. The constructor fills every visible text from localized resources, sets a system
 * warning icon, keeps the certificate for the view link and lists the reported policy errors. The
 * caller reads DialogResult: true for accept, false for deny.
 */
using System.Drawing;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows
{
    /// <summary>
    /// Interaction logic for InvalidCertificatePrompt.xaml
    /// </summary>
    public partial class InvalidCertificatePrompt
    {
        /// <summary>
        /// Kept only so the view link can open the certificate in the standard Windows certificate
        /// viewer.
        /// </summary>
        private X509Certificate2 certificate;

        public InvalidCertificatePrompt(X509Certificate2 certificate, SslPolicyErrors sslPolicyErrors)
        {
            InitializeComponent();
            Title = Messages.InvalidCertTitle;
            SetWarningIcon();
            WarningTextBlock.Text = Messages.InvalidCertHeader;
            ViewCertficateLinkText.Text = Messages.InvalidCertView;
            TrustPromptTextBlock.Text = Messages.InvalidCertPrompt;
            OkayButton.Content = ButtonText.btn_Accept;
            CancelButton.Content = ButtonText.btn_Deny;
            this.certificate = certificate;
            CertificateErrorsTextBlock.Text = BuildSslPolicyErrorSummary(sslPolicyErrors);
        }

        private void OkayButton_Click(object sender, RoutedEventArgs e)
        {
            // When the window was opened with ShowDialog, setting DialogResult closes it and
            // returns this value to the caller.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ViewCertificate_Click(object sender, RoutedEventArgs e)
        {
            X509Certificate2UI.DisplayCertificate(certificate);
        }

        private string BuildSslPolicyErrorSummary(SslPolicyErrors sslPolicyErrors)
        {
            var sb = new StringBuilder();
            sb.AppendLine(Messages.SslPolicyErrorsHeader);

            // SslPolicyErrors is a flag set, so each flag is tested on its own; for example, chain
            // errors plus name mismatch (4 | 2 = 6) gives the header and two bullet lines, while
            // None gives the header alone.
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors) == SslPolicyErrors.RemoteCertificateChainErrors)
            {
                sb.AppendLine("• " + Messages.SslPolicyError_RemoteCertificateChainErrors);
            }

            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) == SslPolicyErrors.RemoteCertificateNameMismatch)
            {
                sb.AppendLine("• " + Messages.SslPolicyError_RemoteCertificateNameMismatch);
            }

            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNotAvailable) == SslPolicyErrors.RemoteCertificateNotAvailable)
            {
                sb.AppendLine("• " + Messages.SslPolicyError_RemoteCertificateNotAvailable);
            }

            return sb.ToString();
        }

        public void SetWarningIcon()
        {
            // Converts the native warning icon handle into a WPF image; Int32Rect.Empty takes the
            // whole icon.
            ImageSource imageSource = Imaging.CreateBitmapSourceFromHIcon(
                SystemIcons.Warning.Handle,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            WarningIcon.Source = imageSource;
            WarningIcon.Width = 32;
            WarningIcon.Height = 32;
        }
    }
}
