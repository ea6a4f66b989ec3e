using NUnit.Framework;

namespace TalviVel.Utility.Tests
{
    [TestFixture, Category("Unit")]
    public class CompressionUtilTests
    {
        [Test]
        public void DeflatedTextComesBackUnchanged()
        {
            Assert.That(CompressionUtil.InflateString(CompressionUtil.DeflateString("abc")), Is.EqualTo("abc"));
        }
    }
}
