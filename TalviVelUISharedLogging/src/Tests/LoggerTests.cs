/*
 * Checks that each logging call made through the shared LogManager.Logger reaches the installed
 * logger with the right level, message, args and exception. SetUp installs a fresh TestLogger as
 * LogManager.Logger before every test, and TearDown swaps in a NullLogger afterwards. Each test
 * logs through LogManager.Logger and then reads the recorded entries back from the TestLogger it
 * holds. The tests cover four levels (Error, Info, Trace, Warning), each with five call shapes:
 * message only, message with args, exception only, exception with message, and exception with
 * message and args. Two further tests cover ordering across two calls and the caller name that
 * TraceMethodEntry captures.
 */
using NUnit.Framework;
using System;
using System.IO;

namespace TalviVel.UI.Shared.Logging.Tests
{
	[TestFixture]
	[Category("Unit")]
	public class LoggerTests
	{
		/// <summary>
		/// The same instance that SetUp assigns to LogManager.Logger, kept here so assertions can
		/// read its LogMessages list directly.
		/// </summary>
		TestLogger testLogger;

		[SetUp]
		public void SetUp()
		{
			// A new logger per test keeps the list empty at the start, so index 0 is always the
			// entry written by the current test.
			this.testLogger = new TestLogger();
			// Tests call LogManager.Logger rather than testLogger, so this assignment is what
			// routes those calls through the shared entry point into the recording list.
			LogManager.Logger = this.testLogger;
		}

		[TearDown]
		public void TearDown()
		{
			// Replaces the recording logger so code run after this fixture does not keep adding
			// entries to a list from a finished test.
			LogManager.Logger = new NullLogger();
		}

		[Test]
		public void ErrorMessageIsLogged()
		{
			string expectedMessage = "Error Message!";

			// With no extra arguments, the params parameter receives a zero-length array rather
			// than null, which is why Args is checked with Is.Empty below.
			LogManager.Logger.Error(expectedMessage);

			// Checking the count first makes a missing entry fail as an assertion instead of
			// throwing when index 0 is read.
			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Error));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Empty);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.Null);
		}

		[Test]
		public void ErrorMessageWithParamsIsLogged()
		{
			string expectedMessage = "Error Message {0}";
			object[] expectedArgs = new object[] { "argument1" };

			// An object[] passed in the params position is handed over as the array itself, so
			// Args holds exactly these elements.
			LogManager.Logger.Error(expectedMessage, expectedArgs);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Error));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args[0], Is.EqualTo("argument1"));
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.Null);
		}

		[Test]
		public void ErrorMessageWithExceptionIsLogged()
		{
			IOException expectedException = new IOException("test exception");

			// Exception is not convertible to string, so the single-argument Exception overload is
			// chosen; that overload stores string.Empty as the message and null as the args.
			LogManager.Logger.Error(expectedException);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Error));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(string.Empty));
			// Null here, not empty, because the exception-only overload passes null rather than
			// going through params.
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Null);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		[Test]
		public void ErrorMessageWithExceptionAndMessageIsLogged()
		{
			string expectedMessage = "Error Message!";
			IOException expectedException = new IOException("test exception");

			// The exception-plus-message overload is used with nothing in the params position, so
			// args arrives as an empty array.
			LogManager.Logger.Error(expectedException, expectedMessage);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Error));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Empty);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		[Test]
		public void ErrorMessageWithExceptionAndMessageParamsIsLogged()
		{
			string expectedMessage = "Error message! {0}";
			object[] expectedArgs = new object[] { "argument1" };
			IOException expectedException = new IOException("test exception");

			LogManager.Logger.Error(expectedException, expectedMessage, expectedArgs);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Error));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			// NUnit's Is.EqualTo compares arrays element by element, so this holds for any array
			// with the same contents.
			Assert.That(this.testLogger.LogMessages[0].Args, Is.EqualTo(expectedArgs));
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		/// <summary>
		/// The Info, Trace and Warning tests below follow the same five call shapes and
		/// expectations as the Error tests, differing only in the method called and the Level
		/// checked.
		/// </summary>
		[Test]
		public void InfoMessageIsLogged()
		{
			string expectedMessage = "Information Message!";

			LogManager.Logger.Info(expectedMessage);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Info));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Empty);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.Null);
		}

		[Test]
		public void InfoMessageWithParamsIsLogged()
		{
			string expectedMessage = "Information Message {0}";
			object[] expectedArgs = new object[] { "argument1" };

			LogManager.Logger.Info(expectedMessage, expectedArgs);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Info));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args[0], Is.EqualTo("argument1"));
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.Null);
		}

		[Test]
		public void InfoMessageWithExceptionIsLogged()
		{
			IOException expectedException = new IOException("test exception");

			// As with Error, the exception-only Info overload records an empty message and null
			// args.
			LogManager.Logger.Info(expectedException);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Info));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(string.Empty));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Null);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		[Test]
		public void InfoMessageWithExceptionAndMessageIsLogged()
		{
			string expectedMessage = "Information Message!";
			IOException expectedException = new IOException("test exception");

			LogManager.Logger.Info(expectedException, expectedMessage);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Info));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Empty);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		[Test]
		public void InfoMessageWithExceptionAndMessageParamsIsLogged()
		{
			string expectedMessage = "Info message! {0}";
			object[] expectedArgs = new object[] { "argument1" };
			IOException expectedException = new IOException("test exception");

			LogManager.Logger.Info(expectedException, expectedMessage, expectedArgs);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Info));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.EqualTo(expectedArgs));
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		[Test]
		public void TraceMessageIsLogged()
		{
			string expectedMessage = "Trace Message!";

			LogManager.Logger.Trace(expectedMessage);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Trace));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Empty);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.Null);
		}

		[Test]
		public void TraceMessageWithParamsIsLogged()
		{
			string expectedMessage = "Trace Message {0}";
			object[] expectedArgs = new object[] { "argument1" };

			LogManager.Logger.Trace(expectedMessage, expectedArgs);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Trace));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args[0], Is.EqualTo("argument1"));
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.Null);
		}

		[Test]
		public void TraceMessageWithExceptionIsLogged()
		{
			IOException expectedException = new IOException("test exception");

			// Trace has the same three overloads, so the exception-only shape again leaves Args
			// null.
			LogManager.Logger.Trace(expectedException);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Trace));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(string.Empty));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Null);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		[Test]
		public void TraceMessageWithExceptionAndMessageIsLogged()
		{
			string expectedMessage = "Trace Message!";
			IOException expectedException = new IOException("test exception");

			LogManager.Logger.Trace(expectedException, expectedMessage);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Trace));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Empty);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		[Test]
		public void TraceMessageWithExceptionAndMessageParamsIsLogged()
		{
			string expectedMessage = "Trace message! {0}";
			object[] expectedArgs = new object[] { "argument1" };
			IOException expectedException = new IOException("test exception");

			LogManager.Logger.Trace(expectedException, expectedMessage, expectedArgs);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Trace));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.EqualTo(expectedArgs));
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		[Test]
		public void WarningMessageIsLogged()
		{
			string expectedMessage = "Warning Message!";

			LogManager.Logger.Warning(expectedMessage);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Warning));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Empty);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.Null);
		}

		[Test]
		public void WarningMessageWithParamsIsLogged()
		{
			string expectedMessage = "Warming Message {0}";
			object[] expectedArgs = new object[] { "argument1" };

			LogManager.Logger.Warning(expectedMessage, expectedArgs);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Warning));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args[0], Is.EqualTo("argument1"));
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.Null);
		}

		[Test]
		public void WarningMessageWithExceptionIsLogged()
		{
			IOException expectedException = new IOException("test exception");

			// Warning's exception-only overload likewise stores string.Empty and null args.
			LogManager.Logger.Warning(expectedException);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Warning));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(string.Empty));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Null);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		[Test]
		public void WarningMessageWithExceptionAndMessageIsLogged()
		{
			string expectedMessage = "Warning Message!";
			IOException expectedException = new IOException("test exception");

            LogManager.Logger.Warning(expectedException, expectedMessage);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Warning));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Empty);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		[Test]
		public void WarningMessageWithExceptionAndMessageParamsIsLogged()
		{
			string expectedMessage = "Warning message! {0}";
			object[] expectedArgs = new object[] { "argument1" };
			IOException expectedException = new IOException("test exception");

			LogManager.Logger.Warning(expectedException, expectedMessage, expectedArgs);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Warning));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo(expectedMessage));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.EqualTo(expectedArgs));
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.EqualTo(expectedException));
		}

		[Test]
		public void MultipleMessagesGetLogged()
		{
			// The two calls use different levels and shapes so that the test shows both the order
			// of entries and that fields are kept separately for each entry.
			LogManager.Logger.Info("Message 1");

			IOException ioException = new IOException("test exception");
			LogManager.Logger.Error(ioException, "Message 2");

			// Exactly 2, because SetUp starts each test with an empty list and entries are
			// appended in call order.
			Assert.That(this.testLogger.LogMessages.Count, Is.EqualTo(2));

			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Info));
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo("Message 1"));
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Empty);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.Null);

			Assert.That(this.testLogger.LogMessages.Count, Is.GreaterThan(0));
			Assert.That(this.testLogger.LogMessages[1].Level, Is.EqualTo(LogLevel.Error));
			Assert.That(this.testLogger.LogMessages[1].Message, Is.EqualTo("Message 2"));
			// Error(exception, message) goes through the params overload with no args, so this is
			// an empty array rather than null.
			Assert.That(this.testLogger.LogMessages[1].Args, Is.Empty);
			Assert.That(this.testLogger.LogMessages[1].Exception, Is.EqualTo(ioException));
		}

		[Test]
		public void TraceMethodEntryGetsLoggedWithClassAndMethodName()
		{
			// Called directly from the test method, so the test method is the immediate caller
			// that TraceMethodEntry reads from the stack.
			LogManager.Logger.TraceMethodEntry();

			Assert.That(this.testLogger.LogMessages.Count, Is.EqualTo(1));
			Assert.That(this.testLogger.LogMessages[0].Level, Is.EqualTo(LogLevel.Trace));
			// Built as "Entering Method " plus the declaring type's short name, a dot and the
			// method name; renaming this class or method changes the expected text.
			Assert.That(this.testLogger.LogMessages[0].Message, Is.EqualTo("Entering Method LoggerTests.TraceMethodEntryGetsLoggedWithClassAndMethodName"));
			// TraceMethodEntry formats the text itself and records null args.
			Assert.That(this.testLogger.LogMessages[0].Args, Is.Null);
			Assert.That(this.testLogger.LogMessages[0].Exception, Is.Null);
		}
	}
}
