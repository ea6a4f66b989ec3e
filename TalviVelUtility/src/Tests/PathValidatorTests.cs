/*
 * NUnit unit tests that build a PathValidator for one operating-system super type per test and
 * assert the boolean ValidatePath returns for sample paths. Windows cases cover drive-letter and
 * relative paths, dot and dot-dot, a multi-letter drive, forward slashes, a '>' character and
 * empty input. Unix cases cover an absolute path, empty input and a doubled leading slash, and
 * NetWare gets one Windows-style path. Each test creates its own validator, so no state is shared
 * between tests.
 */
using NUnit.Framework;

namespace TalviVel.Utility.Tests
{
    /// <summary>
    /// The "Unit" category lets a test runner select or exclude these tests as a group.
    /// </summary>
    [TestFixture,Category("Unit")]
    public class PathValidatorTests
    {
        [Test]
        public void TestValidDriveLetterWindowsPath()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.WINDOWS);
            Assert.That(validator.ValidatePath(@"C:\valid\path"), Is.True);
        }

        [Test]
        public void TestValidNoDriveLetterWindowsPath()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.WINDOWS);
            Assert.That(validator.ValidatePath(@"valid\path"), Is.True);
        }
        
        [Test]
        public void TestInvalidDriveLettersWindowsPath()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.WINDOWS);
            // More than one letter before the colon is expected to make the drive prefix invalid.
            Assert.That(validator.ValidatePath(@"ccc:\"), Is.False);
        }

        [Test]
        public void TestInvalidForwardSlashWindowsPath()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.WINDOWS);
            // A forward slash is expected to fail on Windows even after a valid single-letter
            // drive.
            Assert.That(validator.ValidatePath(@"C:/"), Is.False);
        }

        [Test]
        public void TestInvalidCharacterWindowsPath()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.WINDOWS);
            Assert.That(validator.ValidatePath(@"c>"), Is.False);
        }

        [Test]
        public void TestInvalidEmptyWindowsPath()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.WINDOWS);
            // Empty input is expected to be invalid here and also for UNIX below.
            Assert.That(validator.ValidatePath(@""), Is.False);
        }

        [Test]
        public void TestValidDotDotWindowsPath()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.WINDOWS);
            // The relative components ".." and "." are each accepted as a whole path.
            Assert.That(validator.ValidatePath(@".."), Is.True);
        }

        [Test]
        public void TestValidDotWindowsPath()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.WINDOWS);
            Assert.That(validator.ValidatePath(@"."), Is.True);
        }

        [Test]
        public void TestValidUnixPath()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.UNIX);
            Assert.That(validator.ValidatePath(@"/abc/def"), Is.True);
        }

        [Test]
        public void TestInvalidEmptyUnixPath()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.UNIX);
            Assert.That(validator.ValidatePath(@""), Is.False);
        }

        [Test]
        public void TestInvalidTwoForwardSlashesUnixPath()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.UNIX);
            // A doubled leading slash is expected to fail, while the single leading slash in the
            // earlier UNIX test passes.
            Assert.That(validator.ValidatePath(@"//abc"), Is.False);
        }

        [Test]
        public void TestValidNetwarePathAlwaysReturnTrue()
        {
            PathValidator validator = new PathValidator(TalviVel.Utility.Constants.OperationSystemSuperType.NETWARE);
            // The test name says NETWARE always returns true, but only this one drive-letter path
            // is checked.
            Assert.That(validator.ValidatePath(@"d:\"), Is.True);
        }
    }
}
