namespace TalviVel.Shared.Tests
{
    using System.Linq;
    using NUnit.Framework;
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.Shared.Constants;
    using TalviVel.Tests;

    [TestFixture]
    public class AgentProxyTests
    {
        private const string Seed = @"<AgentStandIn>
  <credentials dataSource='MsSqlServerDB'><username>sa</username><password>right</password></credentials>
  <job><config><jobId>A:1</jobId><name>A</name><type>SqlServer</type><vaultComputerId>v1</vaultComputerId></config></job>
  <job><config><jobId>B:2</jobId><name>B</name><type>LocalFile</type><vaultComputerId>v2</vaultComputerId></config></job>
</AgentStandIn>";

        [Test]
        public void ProxyCarriesArgumentsOutValuesAndAgentErrors()
        {
            using (var agent = new AgentStandInProcess(Seed))
            {
                var proxy = new buagent_management { Url = agent.Url };

                JobInfo[] jobs;
                proxy.loadJobList("v2", out jobs).ThrowIfError();
                Assert.That(jobs.Select(j => j.jobId + " " + j.type), Is.EqualTo(new[] { "B:2 LocalFile" }));

                var credentials = new Credentials { username = "sa", password = "right" };
                proxy.VerifyDataSourceCredentials(DataSourceType.MsSqlServerDB.ToString(), credentials, null).ThrowIfError();
                credentials.password = "wrong";
                var error = Assert.Throws<BamsException>(() => proxy.VerifyDataSourceCredentials(DataSourceType.MsSqlServerDB.ToString(), credentials, null).ThrowIfError());
                Assert.That(error.RootCause.ErrorCode, Is.EqualTo(AgentStatusCodes.Errors.VerifyCredentialsInvalidCredentials));
            }
        }
    }
}
