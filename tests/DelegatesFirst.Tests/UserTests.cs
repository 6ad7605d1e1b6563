using System;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;
using Xunit;

namespace DelegatesFirst.Tests
{
    [Collection("DesktopClient")]
    public class UserTests
    {
        public UserTests(DesktopClient client)
        {
        }

        /// <summary>
        /// The client looks the users up in its directory: by ONS number (digits only count), by
        /// the id in an external system, and all users of a system page by page.
        /// </summary>
        [Fact]
        public void FindsUsersInTheDesktopClientsDirectory()
        {
            UserDelegate user = UserDelegateFactory.getInstance();

            Assert.Equal(Environment.UserName, user.getOwnUserId());

            User[] byOns = user.findUserByONS("4989 7007 101");
            Assert.Equal("anna.berg", Assert.Single(byOns).getId());

            User byExternalId = user.findUserByExternalId("H-102", "hr");
            Assert.Equal("Jan Kurz", byExternalId.getDisplayName());

            UserList secondPage = user.findUserByExternalSystem("crm", 1, 1);
            Assert.Equal(2, secondPage.getMaxResult());
            Assert.Equal("anna.berg", Assert.Single(secondPage.getUsers()).getId());
        }

        [Fact]
        public void EmptySystemIdIsRefusedBeforeAnythingIsSent()
        {
            UserDelegate user = UserDelegateFactory.getInstance();

            Assert.Throws<ArgumentException>(() => user.findUserByExternalId("H-102", ""));
        }
    }
}
