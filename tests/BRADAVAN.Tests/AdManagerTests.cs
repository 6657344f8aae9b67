/*
 * Tests ADManager against a live directory holding a few seeded logins, and mostly against users
 * and groups that each test creates itself. Every test builds its own entries through NewUser and
 * NewGroup, whose names get a random suffix, so tests do not share state and can run again over
 * entries left by earlier runs. No test deletes what it creates unless deletion is what it checks.
 * Names made with the prefix "yok" are never created, so they act as entries that surely do not
 * exist when a failure path is checked.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using BRADAVAN.AD.Manager;
using Xunit;

namespace BRADAVAN.Tests
{
    public class AdManagerTests
    {
        const string Password = "Gizli.2009";
        readonly ADManager ad = new ADManager();

        /// <summary>
        /// Returns the prefix plus the first 8 of the 32 hex digits of a new GUID in "N" form, so
        /// Unique("u") gives "u" followed by 8 hex characters.
        /// </summary>
        static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        string NewUser()
        {
            string userName = Unique("u");
            // LastName is set to the unique user name, so the display name "Ali {userName}" is
            // unique too, and GetUserFromDisplayName can find exactly this user.
            ad.createUser(new ADManager.ADPerson { Name = "Ali", LastName = userName, UserName = userName, Email = userName + "@rentero.local", Address = "Ankara", PhoneNo = "3124440000", Password = Password });
            return userName;
        }

        string NewGroup()
        {
            string groupName = Unique("g");
            ad.createGroup(groupName, "Grup");
            return groupName;
        }

        [Fact]
        public void CreateUserStoresPropertiesSipAddressAndPassword()
        {
            string userName = NewUser();
            ADManager.ADPerson person = ad.getUser(userName);
            // The display name is expected to be Name and LastName joined by one space.
            Assert.Equal("Ali " + userName, person.DisplayName);
            Assert.Equal(new[] { userName + "@rentero.local", "Ankara", "3124440000" }, new[] { person.Email, person.Address, person.PhoneNo });
            // The SIP address is expected to be "sip:" followed by the e-mail address, and
            // getUserSipAddress must give the same value.
            Assert.Equal("sip:" + userName + "@rentero.local", person.SipAddress);
            Assert.Equal(ad.getUserSipAddress(userName), person.SipAddress);
            // Authentication accepts the e-mail form of the login here, while the test of
            // userAuthenticate passes the bare form and the domain\login form.
            Assert.True(ad.userAuthenticate(userName + "@rentero.local", Password));
            // Creating a second user with a taken user name must throw, even when the other fields
            // are left empty.
            Assert.ThrowsAny<Exception>(() => ad.createUser(new ADManager.ADPerson { UserName = userName, Password = Password }));
        }

        [Fact]
        public void GetUserByNameFindsSeededAndCreatedUsers()
        {
            Assert.Equal("Ayşe Yılmaz", ad.getUser("ayilmaz").DisplayName);
            Assert.Equal("mdemir@rentero.local", ad.getUser("mdemir").Email);
            Assert.Equal("Ali", ad.getUser(NewUser()).Name);
            // An unknown login gives a person whose UserName is null, not a null person.
            Assert.Null(ad.getUser(Unique("yok")).UserName);
        }

        [Fact]
        public void SecurityIdOfUserFindsTheUser()
        {
            string userName = NewUser();
            string sid = ad.getSecurityIDOfUser(userName);
            // Each new user gets a domain SID of the S-1-5-21 form, different from that of the
            // seeded administrator login.
            Assert.StartsWith("S-1-5-21-", sid);
            Assert.NotEqual(ad.getSecurityIDOfUser("yonetici"), sid);
            Assert.Equal(userName, ad.getUserFromSecurityId(sid).UserName);
            Assert.Equal(sid, ad.getUserFromSecurityId(sid).SecurityId);
            Assert.Null(ad.getSecurityIDOfUser(Unique("yok")));
            // An unknown SID also gives an empty person rather than null.
            Assert.Null(ad.getUserFromSecurityId("S-1-5-21-1-2-3-4").UserName);
        }

        [Fact]
        public void GetUserFromDisplayName()
        {
            string userName = NewUser();
            Assert.Equal(userName, ad.GetUserFromDisplayName("Ali " + userName).UserName);
            Assert.Equal("yonetici", ad.GetUserFromDisplayName("Yönetici").UserName);
            Assert.Null(ad.GetUserFromDisplayName(Unique("Yok ")).UserName);
        }

        [Fact]
        public void EditUserChangesProperties()
        {
            string userName = NewUser();
            // Address is left unset here, and the next assertion expects it to stay "Ankara", so
            // properties left null keep their stored values.
            ad.editUser(new ADManager.ADPerson { UserName = userName, Name = "Veli", LastName = "Kaya", Email = "veli@rentero.local" });
            ADManager.ADPerson person = ad.getUser(userName);
            Assert.Equal(new[] { "Veli Kaya", "Kaya", "veli@rentero.local", "Ankara" }, new[] { person.DisplayName, person.LastName, person.Email, person.Address });
            Assert.ThrowsAny<Exception>(() => ad.editUser(new ADManager.ADPerson { UserName = Unique("yok"), Name = "X" }));
        }

        [Fact]
        public void DeleteUserAndUserExists()
        {
            string userName = NewUser();
            Assert.True(ad.userExists(userName));
            ad.deleteUser(userName);
            Assert.False(ad.userExists(userName));
            Assert.False(ad.userAuthenticate(userName, Password));
            // A second delete of the same user must throw, so deleteUser does not silently ignore
            // missing users.
            Assert.ThrowsAny<Exception>(() => ad.deleteUser(userName));
        }

        [Fact]
        public void DisableAndEnableUser()
        {
            string userName = NewUser();
            ad.disableUser(userName);
            // A disabled account cannot authenticate even with the right password, and enabling it
            // restores login.
            Assert.False(ad.userAuthenticate(userName, Password));
            ad.enableUser(userName);
            Assert.True(ad.userAuthenticate(userName, Password));
            Assert.ThrowsAny<Exception>(() => ad.disableUser(Unique("yok")));
        }

        [Fact]
        public void ChangePassword()
        {
            string userName = NewUser();
            ad.changePassword(userName, "Yeni.2009");
            Assert.False(ad.userAuthenticate(userName, Password));
            Assert.True(ad.userAuthenticate(userName, "Yeni.2009"));
            Assert.ThrowsAny<Exception>(() => ad.changePassword(Unique("yok"), "Yeni.2009"));
        }

        [Fact]
        public void UserAuthenticateChecksPassword()
        {
            Assert.True(ad.userAuthenticate("yonetici", "Rentero.2009"));
            Assert.True(ad.userAuthenticate(@"RENTERO\ayilmaz", "Rentero.2009"));
            Assert.False(ad.userAuthenticate("mdemir", "yanlis"));
            Assert.False(ad.userAuthenticate(Unique("yok"), "Rentero.2009"));
        }

        [Fact]
        public void CreateGroupAndGroupExists()
        {
            string groupName = NewGroup();
            Assert.True(ad.groupExists(groupName));
            Assert.False(ad.groupExists(Unique("yok")));
            Assert.ThrowsAny<Exception>(() => ad.createGroup(groupName, "Grup"));
        }

        [Fact]
        public void EditGroupChangesDescription()
        {
            string groupName = NewGroup();
            ad.editGroup(groupName, "Yeni açıklama");
            // Reads the group straight from the directory with its own DirectoryEntry, under the
            // OU path where createGroup puts groups, so the description is checked without going
            // through ADManager.
            DirectoryEntry group = new DirectoryEntry("LDAP://localhost/CN=" + groupName + ",OU=personelOU,OU=UEPLSTOU,DC=rentero,DC=local", @"RENTERO\yonetici", "Rentero.2009");
            Assert.Equal("Yeni açıklama", group.Properties["description"].Value);
            Assert.ThrowsAny<Exception>(() => ad.editGroup(Unique("yok"), "X"));
        }

        [Fact]
        public void RenameGroupKeepsMembers()
        {
            string groupName = NewGroup(), newName = Unique("g"), userName = NewUser();
            ad.addUserToGroup(groupName, userName);
            ad.renameGroup(groupName, newName);
            Assert.False(ad.groupExists(groupName));
            Assert.True(ad.groupExists(newName));
            // Membership must survive the rename, so the group is renamed in place rather than
            // recreated.
            Assert.True(ad.isUserMemberOfGroup(userName, newName));
        }

        [Fact]
        public void DeleteGroup()
        {
            string groupName = NewGroup(), userName = NewUser();
            ad.addUserToGroup(groupName, userName);
            ad.deleteGroup(groupName);
            Assert.False(ad.groupExists(groupName));
            // Deleting a group also removes it from its members' group lists.
            Assert.Empty(ad.getUserGroups(userName));
            Assert.ThrowsAny<Exception>(() => ad.deleteGroup(groupName));
        }

        [Fact]
        public void AddAndRemoveUser()
        {
            string groupName = NewGroup(), userName = NewUser();
            ad.addUserToGroup(groupName, userName);
            Assert.True(ad.isUserMemberOfGroup(userName, groupName));
            ad.removeUserFromGroup(groupName, userName);
            Assert.False(ad.isUserMemberOfGroup(userName, groupName));
            Assert.ThrowsAny<Exception>(() => ad.addUserToGroup(Unique("yok"), userName));
            Assert.ThrowsAny<Exception>(() => ad.addUserToGroup(groupName, Unique("yok")));
        }

        [Fact]
        public void AddAndRemoveMultipleUsers()
        {
            string groupName = NewGroup();
            List<string> users = new List<string> { NewUser(), NewUser() };
            ad.addMultipleUserToGroup(groupName, users);
            Assert.True(ad.isUserMemberOfGroup(users[0], groupName) && ad.isUserMemberOfGroup(users[1], groupName));
            ad.removeMultipleUserFromGroup(groupName, users);
            Assert.False(ad.isUserMemberOfGroup(users[0], groupName) || ad.isUserMemberOfGroup(users[1], groupName));
            // Removing users who are no longer members must throw.
            Assert.ThrowsAny<Exception>(() => ad.removeMultipleUserFromGroup(groupName, users));
        }

        [Fact]
        public void GroupInGroupGivesNestedUserGroups()
        {
            string parent = NewGroup(), child = NewGroup(), userName = NewUser();
            ad.addGroupToGroup(parent, child);
            ad.addUserToGroup(child, userName);
            // getUserGroups gives distinguished names and follows nesting: first the group the
            // user is directly in, then its parent, in that order.
            Assert.Equal(new object[] { "CN=" + child + ",OU=personelOU,OU=UEPLSTOU,DC=rentero,DC=local", "CN=" + parent + ",OU=personelOU,OU=UEPLSTOU,DC=rentero,DC=local" }, ad.getUserGroups(userName).ToArray());
            Assert.True(ad.isUserMemberOfGroup(userName, parent));
        }

        [Fact]
        public void GetDomains()
        {
            Assert.Equal(new object[] { "RENTERO" }, ad.getDomains().ToArray());
        }
    }
}
