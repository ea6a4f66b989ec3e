using NUnit.Framework;
using System;
using System.Data;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.DataAccess.Toggle;

namespace TalviVel.UI.Shared.DataAccess.Tests
{
	/// <summary>
	/// The helpers the commands use to read rows and to shape values for the agent.
	/// </summary>
	[TestFixture]
	[Category("Unit")]
	public class HelperTests
	{
		[Test]
		public void UserNameAndDomainSplitAndJoinAroundABackslash()
		{
			Assert.That(CredentialsHelper.ExtractDomain(@"CORP\admin"), Is.EqualTo("CORP"));
			Assert.That(CredentialsHelper.ExtractUsername(@"CORP\admin"), Is.EqualTo("admin"));
			Assert.That(CredentialsHelper.ExtractDomain("admin"), Is.Empty);
			Assert.That(CredentialsHelper.ConcatenateUserNameAndDomain("admin", "CORP"), Is.EqualTo(@"CORP\admin"));
			Assert.That(CredentialsHelper.ConcatenateUserNameAndDomain("admin", null), Is.EqualTo("admin"));
		}

		[Test]
		public void ToggleNamesComeFromTheirDescriptions()
		{
			Assert.That(ToggleType.RansomwareDetection.GetDescription(), Is.EqualTo("Feature.RansomwareDetection"));
		}

		[Test]
		public void AgentDateTimeIsKeptInUtcAndWrittenWithAZeroOffset()
		{
			var agentDateTime = new AgentDateTime("2020-05-01T10:30:00.25+02:00");

			Assert.That(agentDateTime.DateTime, Is.EqualTo(new DateTime(2020, 5, 1, 8, 30, 0, 250)));
			Assert.That(agentDateTime.ToString(), Is.EqualTo("2020-05-01T08:30:00.25+00:00"));
			Assert.That(new AgentDateTime("0000-00-00T00:00:00.00+00:00").NullableDateTime, Is.Null);
		}

		[Test]
		public void AgentDateTimeIsWrittenWithColonsWhateverTheCulture()
		{
			var previous = System.Threading.Thread.CurrentThread.CurrentCulture;
			var culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
			culture.DateTimeFormat.TimeSeparator = ".";
			System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			try
			{
				Assert.That(new AgentDateTime(new DateTime(2020, 5, 1, 8, 30, 0, DateTimeKind.Utc)).ToString(), Is.EqualTo("2020-05-01T08:30:00.00+00:00"));
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = previous;
			}
		}

		[Test]
		public void NullColumnsReadAsDefaults()
		{
			var table = new DataTable();
			table.Columns.Add("Id", typeof(Guid));
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Count", typeof(int));
			table.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value);

			using (var reader = table.CreateDataReader())
			{
				reader.Read();
				Assert.That(SqlHelper.GetGuid(reader, "Id"), Is.EqualTo(Guid.Empty));
				Assert.That(SqlHelper.GetString(reader, "Name"), Is.Empty);
				Assert.That(SqlHelper.GetInt(reader, "Count"), Is.EqualTo(0));
				Assert.That(SqlHelper.DoesColumnExists(reader, "Missing"), Is.False);
			}
		}
	}
}
