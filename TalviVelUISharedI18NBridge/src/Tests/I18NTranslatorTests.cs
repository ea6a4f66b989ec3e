using System;
using System.IO;
using System.Runtime.CompilerServices;
using NUnit.Framework;

namespace TalviVel.UI.Shared.I18NBridge.Tests
{
    [TestFixture]
    public class I18NTranslatorTests
    {
        private static readonly string StoresLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "I18N");

        /// <summary>
        /// As the host does at start: the component is found through the NativeDLLPath setting, and
        /// only then can a method that uses the I18N types be compiled. Mono compiles a method before
        /// it runs its class's static constructor, which sets up that lookup, so the constructor is
        /// run first.
        /// </summary>
        [OneTimeSetUp]
        public void InitializeFromNativeDllPath()
        {
            RuntimeHelpers.RunClassConstructor(typeof(ManagedWrapper).TypeHandle);
            Assert.That(ManagedWrapper.Initialize(), Is.EqualTo(0));
        }

        [Test]
        public void MessageWithParametersIsTranslated()
        {
            using (var message = new I18N_Message(7071, "PROP", I18NSeverity.I, new object[] { "admin" }))
            using (var translator = new I18NTranslator("en-US", StoresLocation))
            {
                message.AddDateTimeParameter(new DateTime(2020, 1, 2, 15, 4, 5).ToString("yyyy-MM-ddTHH:mm:ss.ffzzz"));

                Assert.That(translator.TranslateToPrefixMsg(message.To_String()), Is.EqualTo("PROP-I-7071 Propagation started by admin at 1/2/2020 3:04:05 PM."));
            }
        }

        [Test]
        public void UnknownMessageIdIsAnI18NException()
        {
            using (var message = new I18N_Message(1, I18NSeverity.E))
            using (var translator = new I18NTranslator("en-US", StoresLocation))
            {
                Assert.Throws<I18NException>(() => translator.TranslateToPureMsg(message.To_String()));
            }
        }
    }
}
