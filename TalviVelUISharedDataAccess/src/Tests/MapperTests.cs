using NUnit.Framework;
using System;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Tests
{
	/// <summary>
	/// The maps MapperFactory registers.
	/// </summary>
	[TestFixture]
	[Category("Unit")]
	public class MapperTests
	{
		[Test]
		public void AutoUpgradeEventBecomesAnAgentUpgradeEventKeepingItsOffset()
		{
			var agentId = Guid.NewGuid();
			var autoUpgradeEvent = new bans.AutoUpgradeEvent
			{
				agentId = agentId.ToString(),
				DateTime = new bans.Timestamp { dateTime = "2020-05-01T10:30:00+02:00" },
				autoEventUpgradeStatus = "UPGRADE_ATTEMPT_STARTED"
			};

			var upgradeEvent = MapperFactory.Instance.Get<bans.AutoUpgradeEvent, AgentUpgradeEvent>().Map(autoUpgradeEvent);

			Assert.That(upgradeEvent.AgentId, Is.EqualTo(agentId));
			Assert.That(upgradeEvent.DateTime, Is.EqualTo(new DateTimeOffset(2020, 5, 1, 10, 30, 0, TimeSpan.FromHours(2))));
			Assert.That(upgradeEvent.DateTime.Offset, Is.EqualTo(TimeSpan.FromHours(2)));
			Assert.That(upgradeEvent.EventType, Is.EqualTo("UPGRADE_ATTEMPT_STARTED"));
		}

		[Test]
		public void UnregisteredPairHasNoMapper()
		{
			Assert.That(MapperFactory.Instance.Get<string, AgentUpgradeEvent>(), Is.Null);
		}
	}
}
