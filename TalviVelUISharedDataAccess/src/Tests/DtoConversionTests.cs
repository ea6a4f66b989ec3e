using NUnit.Framework;
using System;
using System.Collections.Generic;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Tests
{
	/// <summary>
	/// The DTOs turn stored rows into the agent's SOAP objects.
	/// </summary>
	[TestFixture]
	[Category("Unit")]
	public class DtoConversionTests
	{
		[Test]
		public void CredentialWithUnknownNamesIsSentAsInvalid()
		{
			var credentials = new CredentialDto { CredentialConsumer = "nonsense", CredentialMethod = null, UserName = "user" }.ToCredentialSoapObject();

			Assert.That(credentials.Consumer, Is.EqualTo(CredentialConsumer.INVALID));
			Assert.That(credentials.consumer, Is.EqualTo("INVALID"));
			Assert.That(credentials.method, Is.EqualTo("INVALID"));
			Assert.That(credentials.username, Is.EqualTo("user"));
		}

		[Test]
		public void NotificationRecipientsAreSplitWithoutEmptyEntries()
		{
			var dto = new AgentNotificationSettingsDto
			{
				recipients = "a@example.com,,b@example.com",
				mailServerPort = 25,
				credDto = new CredentialDto { CredentialConsumer = CredentialConsumer.NotApplicable.ToString() }
			};

			var settings = dto.ToSoapObject();

			Assert.That(settings.recipients, Is.EqualTo(new[] { "a@example.com", "b@example.com" }));
			Assert.That(settings.MailServerPort, Is.EqualTo(25u));
			Assert.That(settings.credentials.Consumer, Is.EqualTo(CredentialConsumer.NotApplicable));
		}

		[Test]
		public void VaultRegistrationGivesBackTheListsItWasStoredFrom()
		{
			var vaultComputerId = Guid.NewGuid();
			var dto = new VaultRegistrationDto { VaultComputerId = vaultComputerId, VaultAddresses = "10.0.0.1,vault.example.com", Ports = "2546,443", RetryDelay = 5 };

			var settings = dto.ToSoapObject();

			Assert.That(settings.vaultComputerId, Is.EqualTo(vaultComputerId.ToString()));
			Assert.That(settings.networkAddresses, Is.EqualTo(new[] { "10.0.0.1", "vault.example.com" }));
			Assert.That(settings.ports, Is.EqualTo(new[] { 2546, 443 }));
			Assert.That(settings.retryDelay, Is.EqualTo(5));
		}

		[Test]
		public void JobConfigWithoutLogSettingsGetsTheDefaultsAndTheVmAwarenessFlag()
		{
			var dto = new JobConfigDto
			{
				JobId = "job",
				JobType = "NotAJobType",
				Applicationawareness = true,
				EnableVMApplicationAwareness = false,
				JobSources = new List<JobSourceDto>(),
				JobProcessingOption = new JobProcessingOptionDto(),
				JobEncryption = new JobEncryptionDto { EncryptionMethod = "unknown" }
			};

			var jobConfig = dto.ToSoapObject();

			Assert.That(jobConfig.Type, Is.EqualTo(JobTypeName.JOB_TYPE_UNKNOWN));
			Assert.That(jobConfig.log.createLog, Is.True);
			Assert.That(jobConfig.log.format, Is.EqualTo(JobLogFormat.NONE.ToString()));
			Assert.That(jobConfig.log.level, Is.EqualTo(JobLogLevel.OFF.ToString()));
			Assert.That(jobConfig.log.purgeExpiredOnly, Is.True);
			Assert.That(jobConfig.ApplicationAwareness, Is.False);
			Assert.That(jobConfig.encryption.Method, Is.EqualTo(EncryptionType.NONE));
		}

		[Test]
		public void AgentUpgradeReadsItsHashesAndOffersADownloadOnlyWhenActive()
		{
			var dto = new AgentUpgradeDto(Guid.NewGuid(), "agent.msi", "{\"Sha256\":\"abc\"}", "https://files.example.com", "r1");

			Assert.That(dto.AgentKitHashes[HashAlgorithm.Sha256], Is.EqualTo("abc"));
			Assert.That(dto.DownloadUrl, Is.Empty);

			dto.IsActive = true;
			Assert.That(dto.DownloadUrl, Is.EqualTo("https://files.example.com/agent-r1.msi"));
		}
	}
}
