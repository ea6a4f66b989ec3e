/*
 * Contract for the banner's title, description and product name text, plus a click-delegate shape
 * whose only command is a logo click.
 */
namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    public delegate void WizardBannerClickHandler(object sender, BannerActionCommand action, params object[] args);

    public enum BannerActionCommand
    {
        LogoClicked,
    }


    public interface IWizardBanner
    {
        void SetDescription(string text);

        void SetTitle(string text);

        void SetProductName(string text);
    }
}
