using IntegrationCommon.Common;
using IntegrationCommon.Classes;
using Xunit;

namespace IntegrationTests
{
    [Collection("Service")]
    public class ServiceTests
    {
        private readonly ServiceFixture service;

        public ServiceTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void SignIn_RightCode_GivesTheFirmWithAToken()
        {
            // Succeeds only because the fixture set FirmId to 101 and AuthCode to demo-101.
            var firm = ipFirmBL.Authorization();

            Assert.Equal(101, firm.FirmId);
            Assert.False(string.IsNullOrEmpty(firm.TokenId));
            Assert.Equal("Online Pay", firm.PaymentMethod);
            Assert.Equal("ExternalPaymentId", firm.PaymentReference);
        }

        [Fact]
        public void SignIn_WrongCode_GivesNull()
        {
            ipAppConfig.ConfigSave("AuthCode", "wrong");
            try
            {
                Assert.Null(ipFirmBL.Authorization());
            }
            finally
            {
                // Restores the fixture's code so that later tests in the collection can still sign
                // in.
                ipAppConfig.ConfigSave("AuthCode", ServiceFixture.AuthCode);
            }
        }
    }
}
