using NUnit.Framework;

namespace TalviVel.UI.Shared.WizardFramework.Tests
{
    [TestFixture]
    public class WizardStepMessageCollectionTests
    {
        [Test]
        public void FlagsFollowTheMessagesAddedAndRemoved()
        {
            var messages = new WizardStepMessageCollection();
            var error = new WizardStepMessage("failed", WizardStepMessageType.Error);
            messages.Add(error);
            messages.Add(new WizardStepMessage("careful", WizardStepMessageType.Warning));

            Assert.IsTrue(messages.HasErrorMessages);
            Assert.IsTrue(messages.HasWarningMessages);
            Assert.IsFalse(messages.HasInformationMessages);

            messages.Remove(error);

            Assert.IsFalse(messages.HasErrorMessages);
            Assert.IsTrue(messages.HasWarningMessages);
            Assert.AreEqual(1, messages.Count);
            Assert.AreEqual("careful", messages[0].Text);

            messages.Clear();

            Assert.IsFalse(messages.HasWarningMessages);
        }
    }
}
