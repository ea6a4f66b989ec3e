namespace TalviVel.UI.Shared.Business.Tests
{
    using NUnit.Framework;
    using TalviVel.UI.Shared.Business.Jobs;
    using TalviVel.UI.Shared.Business.Jobs.Restore;
    using TalviVel.UI.Shared.Business.Jobs.Restore.Exchange;
    using TalviVel.UI.Shared.Business.Jobs.Schedule;
    using TalviVel.UI.Shared.Utility;

    [TestFixture]
    public class BusinessRulesTests
    {
        [Test]
        public void JobTypeParsesTheAgentsTextAndKeepsUnknownText()
        {
            Assert.That(new JobType("VSphere"), Is.EqualTo(JobType.VSphere));
            Assert.That(new JobType("VSphere") == JobType.LocalFile, Is.False);
            var unknown = new JobType("NoSuchPlugin");
            Assert.That(unknown.IsUnknown, Is.True);
            Assert.That(unknown.OriginalValue, Is.EqualTo("NoSuchPlugin"));
        }

        [Test]
        public void RestoreOptionsNeedASafesetAndASourceUnlessMounting()
        {
            var options = new Exchange2010RestoreOptions();
            var noSafeset = Assert.Throws<RestoreOptionsBusinessException>(() => options.Validate());
            Assert.That(noSafeset.Reason, Is.EqualTo(RestoreOptionsBusinessException.ReasonType.SafesetNotSelected));

            options.SafesetId = 3;
            var noSource = Assert.Throws<RestoreOptionsBusinessException>(() => options.Validate());
            Assert.That(noSource.Reason, Is.EqualTo(RestoreOptionsBusinessException.ReasonType.SourceNotSet));
        }

        [Test]
        public void BusinessExceptionCarriesItsReasonAndTheLocalizedMessage()
        {
            var exception = new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.SafesetNotSelected);
            Assert.That(exception.Data[GlobalConstants.ErrorCodeKey], Is.EqualTo(RestoreOptionsBusinessException.ReasonType.SafesetNotSelected));
            Assert.That(exception.Message, Is.Not.Empty.And.Not.EqualTo("SafesetNotSelected"));
        }

        [Test]
        public void CustomScheduleWithAValueTooLargeForItsFieldIsInvalid()
        {
            Assert.That(CustomScheduleCycleValidator.ValidateData("0-30/*/*/*/*"), Is.True);
            Assert.That(CustomScheduleCycleValidator.ValidateData("0-70000/*/*/*/*"), Is.False);
        }
    }
}
