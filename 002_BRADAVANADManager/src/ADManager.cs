using System;
using System.Collections;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Principal;

namespace BRADAVAN.AD.Manager
{
    public class ADManager : IDisposable
    {
        public struct ADPerson
        {
            public string Name;
            public string LastName;
            public string UserName;
            public string Address;
            public string PhoneNo;
            public string Email;
            public string SipAddress;
            public string Password;
            public string SecurityId;
            public string DisplayName;
        }
        private enum GrpType : uint
        {
            UnivGrp = 8,
            DomLocalGrp = 4,
            GlobalGrp = 2,
            SecurityGrp = 0x80000000,
        }
        private DirectoryEntry directoryEntry;
        private string ADdomainName;
        private string eventSource;
        private string eventType;

        private bool OCSEnabled
        {
            get
            {
                try
                {
                    return bool.Parse(ConfigurationManager.AppSettings["OCSEnabled"]);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        //CTOR 
        public ADManager()
        {
            string connectionString;
            string ADusername = string.Empty;
            string ADpassword = string.Empty;

            //connectionString
            connectionString = getConnectionString();

            //ADusername
            ADusername = ConfigurationManager.AppSettings["ADUsername"];

            //ADpassword
            ADpassword = ConfigurationManager.AppSettings["ADPassword"];

            //directory entry
            directoryEntry = new DirectoryEntry(connectionString, ADusername, ADpassword);

            eventSource = "BRADAVAN.ADManager";
            eventType = "Application";
            if (!EventLog.SourceExists(eventSource))
            {
                EventLog.CreateEventSource(eventSource, eventType);
            }
        }

        //CreateUser
        //create an user with name, lastname, username and password
        public void createUser(ADPerson adPerson)
        {
            string userDisplayName = string.Empty;
            string userSipAddress = string.Empty;
            string CNnewUser = string.Empty;
            try
            {
                //get user display name
                userDisplayName = getUserDisplayName(adPerson.Name, adPerson.LastName);

                CNnewUser = string.Format("{0}={1}",
                    "CN", adPerson.UserName);

                userSipAddress = getUserSipAddress(adPerson.UserName);

                DirectoryEntry newUser = directoryEntry.Children.Add(CNnewUser, "user");

                newUser.Properties["UserPrincipalName"].Value = adPerson.UserName + "@" + ADdomainName;

                newUser = setUserProperties(newUser, adPerson);

                newUser.CommitChanges();

                if (OCSEnabled)
                {
                    userSipAddress = getUserSipAddress(adPerson.UserName);

                    setOCSProperties(newUser, userSipAddress);

                    newUser.CommitChanges();
                }
                newUser.Properties["userAccountControl"].Value = ActiveDs.ADS_USER_FLAG.ADS_UF_NORMAL_ACCOUNT | ActiveDs.ADS_USER_FLAG.ADS_UF_DONT_EXPIRE_PASSWD;

                newUser.Invoke("SetPassword", new object[] { adPerson.Password });
                newUser.CommitChanges();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 1);
                throw;
            }
        }

        //changePassword
        //change password of a user in domain
        public void changePassword(string userName, string newPassword)
        {
            try
            {
                //get user directory entry
                DirectoryEntry userEntry;

                userEntry = getUserDirectoryEntry(userName);

                userEntry.Invoke("SetPassword", new object[] { newPassword });

                //update password
                userEntry.CommitChanges();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 21);
                throw;
            }
        }

        //getUser
        //gets a user from AD
        public ADPerson getUser(string userName)
        {
            SearchResult result;
            ADPerson person = new ADPerson();
            //directory entry
            try
            {
                //get searchResult
                result = getSearchResultUser(userName);

                if (result == null)
                {
                    EventLog.WriteEntry(eventSource, userName + " isimli kullanıcı AD'de bulunmamaktadır.", EventLogEntryType.Error, 2);
                    return person;
                }

                person = ConstructADPersonFromDirectoryEntry(result);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 22);
                throw;
            }
            return person;
        }

        //getUserFromSecurityId
        //gets a user from its securityId
        public ADPerson getUserFromSecurityId(string securityId)
        {
            SearchResult result;
            ADPerson person = new ADPerson();
            //directory entry
            try
            {
                //get searchResult
                result = getSearchResultUserFromSecurityId(securityId);

                if (result == null)
                {
                    EventLog.WriteEntry(eventSource, securityId + " security Id'li kullanıcı AD'de bulunmamaktadır.", EventLogEntryType.Error, 2);
                    return person;
                }
                person = ConstructADPersonFromDirectoryEntry(result);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 25);
                throw;
            }
            return person;
        }

        //getSecurityIDOfUser
        //get user SecurityId
        public string getSecurityIDOfUser(string loginName)
        {
            string result = null;
            byte[] objectSid = new byte[0];
            try
            {
                SearchResult searchResult = getSearchResultUser(loginName);
                result = GetSecurityIdProperty(searchResult);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 24);
                throw;
            }
            return result;
        }
        //GetUserFromDisplayName
        //Get user from Displayname
        public ADPerson GetUserFromDisplayName(string displayName)
        {
            SearchResult result;
            ADPerson person = new ADPerson();
            try
            {
                result = getSearchResultUserFromDisplayName(displayName);
                person = ConstructADPersonFromDirectoryEntry(result);
            }
            catch (Exception)
            {
            }
            return person;
        }

        //deleteUser
        //delete an existing user from AD
        public void deleteUser(string userName)
        {
            try
            {
                DirectoryEntry userEntry = getUserDirectoryEntry(userName);
                directoryEntry.Children.Remove(userEntry);
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 3);
                throw;
            }
        }

        //isUserMemberOfGroup
        //check if an user belongs to a group
        public bool isUserMemberOfGroup(string userName, string groupName)
        {
            string CNGroupName = string.Empty;
            string tmpGroupName = string.Empty;
            try
            {
                //get a collection of the groups that contain the user
                ArrayList userGroups = getUserGroups(userName);


                for (int i = 0; i < userGroups.Count; i++)
                {
                    var currentGroup = userGroups[i].ToString();
                    var splitCard = currentGroup.Split(',');

                    if (splitCard.Count() > 0)
                    {
                        var cardname = splitCard[0];
                        var groupNameSplit = string.Format("{0}=",
                                        "CN");
                        var result = cardname.Replace(groupNameSplit, string.Empty);

                        if (result == groupName)
                            return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 23);
                throw;
            }
        }

        //addUserToGroup
        //adds an existing user to an existing group
        public void addUserToGroup(string groupName, string userName)
        {
            //holds the CN group name
            string CNGroupName = string.Empty;
            //holds the group directory entry
            DirectoryEntry group = null;

            DirectoryEntry userEntry = null;

            try
            {
                //get user directory entry
                userEntry = getUserDirectoryEntry(userName);

                //set CNGroupName
                CNGroupName = string.Format("{0}={1}",
                    "CN", groupName);

                group = directoryEntry.Children.Find(CNGroupName, "group");

                //add if the group exists
                if (group != null)
                {
                    group.Invoke("Add", new object[] { userEntry.Path.ToString() });
                }

                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 4);
                throw;
            }
        }

        /// <summary>
        /// addGroupToGroup
        /// adds an existing group to an existing group
        /// </summary>
        /// <param name="parentGroupName"></param>
        /// <param name="childGroupName"></param>
        public void addGroupToGroup(string parentGroupName, string childGroupName)
        {
            //holds the CN group name
            string CNGroupName = string.Empty;

            //holds the group directory entry
            DirectoryEntry group = null;
            DirectoryEntry childGroup = null;

            try
            {
                //get group directory entry
                childGroup = getGroupDirectoryEntry(childGroupName);

                //set CNGroupName
                CNGroupName = string.Format("{0}={1}",
                    "CN", parentGroupName);

                group = directoryEntry.Children.Find(CNGroupName, "group");


                //add if the group exists
                if (group != null)
                {
                    group.Invoke("Add", new object[] { childGroup.Path.ToString() });
                }

                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 5);
                throw;
            }
        }

        /// <summary>
        /// addMultipleUserToGroup
        /// adds existing multiple users to an existing group
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="userNames"></param>
        public void addMultipleUserToGroup(string groupName, List<string> userNames)
        {
            //holds the CN group name
            string CNGroupName = string.Empty;
            //holds the group directory entry
            DirectoryEntry group = null;

            if (!string.IsNullOrEmpty(groupName) &&
                userNames != null && userNames.Count > 0)
            {
                try
                {
                    //set CNGroupName
                    CNGroupName = string.Format("{0}={1}",
                        "CN", groupName);

                    group = directoryEntry.Children.Find(CNGroupName, "group");

                    foreach (var userName in userNames)
                    {
                        DirectoryEntry user = null;

                        user = getUserDirectoryEntry(userName);

                        //add if the group exists
                        if (group != null)
                        {
                            group.Invoke("Add", new object[] { user.Path.ToString() });
                        }
                    }

                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 6);
                    throw;
                }
            }
        }

        //userExists
        //check if a user in AD
        public bool userExists(string userName)
        {
            bool userExists;
            try
            {
                userExists = getSearchResultUser(userName) != null;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 7);
                userExists = false;
            }
            return userExists;
        }

        //removeUserFromGroup
        //remove user from group
        public void removeUserFromGroup(string groupName, string userName)
        {
            DirectoryEntry userEntry;
            DirectoryEntry group;
            string CNGroupName = string.Empty;
            try
            {
                //get user entry
                userEntry = getUserDirectoryEntry(userName);

                //set CNGroupName
                CNGroupName = string.Format("{0}={1}",
                    "CN", groupName);

                //get group entry
                group = directoryEntry.Children.Find(CNGroupName, "group");

                if (group != null)
                {
                    group.Invoke("Remove", new object[] { userEntry.Path.ToString() });
                }

                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 8);
                throw;
            }
        }
        //removemultipleuserfromgroup
        //remove multiple users from a group at a time
        public void removeMultipleUserFromGroup(string groupName, List<string> userNames)
        {
            DirectoryEntry userEntry;
            DirectoryEntry group;
            string CNGroupName = string.Empty;

            if (!string.IsNullOrEmpty(groupName) &&
                userNames != null && userNames.Count > 0)
            {
                try
                {
                    //set CNGroupName
                    CNGroupName = string.Format("{0}={1}",
                        "CN", groupName);

                    //get group entry
                    group = directoryEntry.Children.Find(CNGroupName, "group");

                    foreach (var userName in userNames)
                    {
                        userEntry = getUserDirectoryEntry(userName);

                        if (group != null)
                        {
                            group.Invoke("Remove", new object[] { userEntry.Path.ToString() });
                        }
                    }

                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 9);
                    throw;
                }
            }
        }

        //userAuthenticate
        //authenticate the user with username and password
        public bool userAuthenticate(string userName, string password)
        {
            bool authenticated = false;
            try
            {
                using (PrincipalContext context = new PrincipalContext(ContextType.Domain))
                {
                    authenticated = context.ValidateCredentials(userName, password);
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 10);
                throw;
            }
            return authenticated;
        }

        //enableUser
        //enable's existing user
        public void enableUser(string userName)
        {
            DirectoryEntry userEntry;
            int val = (int)0;

            try
            {
                //get user entry
                userEntry = getUserDirectoryEntry(userName);

                val = (int)userEntry.Properties["userAccountControl"].Value;
                userEntry.Properties["userAccountControl"].Value = val & ~0x2;

                userEntry.CommitChanges();
                userEntry.Close();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 11);
                throw;
            }
        }

        //disableUser
        //public disable's existing user
        public void disableUser(string userName)
        {
            DirectoryEntry userEntry = null;
            int val = (int)0;

            try
            {
                //get user entry
                userEntry = getUserDirectoryEntry(userName);

                val = (int)userEntry.Properties["userAccountControl"].Value;
                userEntry.Properties["userAccountControl"].Value = val | 0x2;

                userEntry.CommitChanges();
                userEntry.Close();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 12);
                throw;
            }
        }

        //getUserSipAddress
        //get user sipAddress
        public string getUserSipAddress(string userName)
        {
            string sipAddress;

            try
            {
                sipAddress = string.Format("{0}:{1}@{2}", "sip", userName, ADdomainName);
                return sipAddress;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 20);
                throw;
            }
        }

        //createGroup
        //public creates a group with a name and description security enabled
        public void createGroup(string groupName, string groupDescription)
        {
            int groupType = 0;
            GrpType grpEnum;
            DirectoryEntry newGroup;
            string CNName = string.Empty;
            try
            {
                CNName = string.Format("{0}={1}",
                    "CN", groupName);

                newGroup = directoryEntry.Children.Add(CNName, "group");

                grpEnum = GrpType.GlobalGrp | GrpType.SecurityGrp;

                groupType = (int)grpEnum;

                newGroup.Properties["sAMAccountName"].Add(groupName);
                newGroup.Properties["description"].Add(groupDescription);
                newGroup.Properties["groupType"].Add(groupType);
                newGroup.CommitChanges();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 13);
                throw;
            }
        }
        //groupexists
        //check if group exists in AD
        public bool groupExists(string groupName)
        {
            bool exists = false;

            try
            {
                DirectoryEntry group;
                string CNGroupName = string.Empty;

                CNGroupName = string.Format("{0}={1}",
                    "CN", groupName);

                group = directoryEntry.Children.Find(CNGroupName, "group");

                if (group == null)
                {
                    exists = false;
                }
                else
                {
                    exists = true;
                }
            }
            catch (Exception ex)
            {
                string logMsg = string.Empty;
                logMsg += string.Format("{0} \"{1}\" {2}", ex.Message, groupName, "isimli grup AD'de bulunmamaktadır.");
                EventLog.WriteEntry(eventSource, logMsg, EventLogEntryType.Error, 14);

                exists = false;                
            }
            return exists;
        }

        //getusergroups
        //get all groups that contains the user
        public ArrayList getUserGroups(string userName)
        {
            DirectoryEntry userEntry;
            ArrayList groupList = new ArrayList();
            ArrayList valueCollection = new ArrayList();

            try
            {
                userEntry = getUserDirectoryEntry(userName);
                groupList = getUsersGroupRecursive(userEntry, "memberOf", valueCollection);
                return groupList;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 15);
                throw;
            }
        }

        //editgroup
        //public edit the group
        public void editGroup(string groupName, string newGroupDescription)
        {
            DirectoryEntry group = null;

            try
            {
                group = getGroupDirectoryEntry(groupName);
                group.Properties["description"].Value = newGroupDescription;

                group.CommitChanges();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 16);
                throw;
            }
        }
        //editUser
        //public edit user properties
        public void editUser(ADPerson adPerson)
        {
            if (!string.IsNullOrEmpty(adPerson.UserName))
            {
                DirectoryEntry userEntry = getUserDirectoryEntry(adPerson.UserName);
                userEntry = setUserProperties(userEntry, adPerson);
                userEntry.CommitChanges();
            }
        }

        //renameGroup
        //rename group
        public void renameGroup(string oldGroupName, string newGroupName)
        {
            DirectoryEntry group= null;
            try
            {
                group = getGroupDirectoryEntry(oldGroupName);

                string newCNName = string.Format("{0}={1}", "CN", newGroupName);
                group.Rename(newCNName);
                group.Properties["sAMAccountName"].Value = newGroupName;

                group.CommitChanges();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 16);
                throw;
            }
        }
        //deletegroup
        //public deletes an existing group
        public void deleteGroup(string groupName)
        {
            try
            {
                DirectoryEntry group = getGroupDirectoryEntry(groupName);
                directoryEntry.Children.Remove(group);
                group.CommitChanges();

                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 17);
                throw;
            }
        }

        //getdomains
        //get all domain names
        public ArrayList getDomains()
        {
            ArrayList domainNames = new ArrayList();
            DirectoryEntry searchRoot = new DirectoryEntry();
            try
            {
                searchRoot.Path = "WinNT:";

                foreach (DirectoryEntry child in searchRoot.Children)
                {
                    switch (child.SchemaClassName)
                    {
                        case "Domain":
                            domainNames.Add(child.Name);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 18);
            }
            finally
            {
                searchRoot = null;
            }
            return domainNames;
        }

        #region private helper methods

        /// <summary>
        /// get user directory entry based on the username parameter
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        private DirectoryEntry getUserDirectoryEntry(string userName)
        {
            string searchFilter = string.Empty;
            SearchResult userSearchResult;
            DirectoryEntry result;
            DirectorySearcher ds = new DirectorySearcher(directoryEntry);

            searchFilter = string.Format("(&({0}={1})({2}={3}))",
                       "ObjectClass",
                       "person",
                       "sAMAccountName",
                       escapeLdapFilterValue(userName));

            ds.SearchScope = SearchScope.Subtree;
            ds.ReferralChasing = ReferralChasingOption.All;
            ds.Filter = searchFilter;

            userSearchResult = ds.FindOne();

            if (userSearchResult == null)
            {
                result = null;
            }
            else
            {
                result = userSearchResult.GetDirectoryEntry();
            }

            return result;
        }

        /// <summary>
        /// get group directory entry based on the groupname parameter
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        private DirectoryEntry getGroupDirectoryEntry(string groupName)
        {
            string searchFilter = string.Empty;
            SearchResult groupSearchResult;
            DirectoryEntry result;
            DirectorySearcher ds = new DirectorySearcher(directoryEntry);

            searchFilter = string.Format("(&({0}={1})({2}={3}))",
                       "ObjectClass",
                       "group",
                       "CN",
                       escapeLdapFilterValue(groupName));

            ds.SearchScope = SearchScope.Subtree;
            ds.ReferralChasing = ReferralChasingOption.All;
            ds.Filter = searchFilter;

            groupSearchResult = ds.FindOne();

            if (groupSearchResult == null)
            {
                result = null;
            }
            else
            {
                result = groupSearchResult.GetDirectoryEntry();
            }

            return result;
        }

        /// <summary>
        /// getconnectionstring from configuration file
        /// </summary>
        /// <returns></returns>
        private string getConnectionString()
        {
            string connectionString = string.Empty;
            string domain = string.Empty;
            string domainName = string.Empty;

            connectionString = ConfigurationManager.AppSettings["DCName"];

            ADdomainName = ConfigurationManager.AppSettings["DomainName"];

            foreach (var domainPart in ADdomainName.Split('.'))
            {
                domain += string.Format("{0}={1}", "DC", domainPart);

                if (domainPart != ADdomainName.Split('.').Last())
                {
                    domain += string.Format(",");
                }
            }

            domainName = string.Format("LDAP://{0}/OU=personelOU,OU=UEPLSTOU,{1}", connectionString, domain);
            return domainName;
        }
        /// <summary>
        /// GetSecurityIdProperty
        /// </summary>
        /// <param name="searchResult"></param>
        /// <returns></returns>
        private string GetSecurityIdProperty(SearchResult searchResult)
        {
            byte[] objectSid = new byte[0];
            string sidString = null;
            if (searchResult != null)
            {
                if (searchResult.Properties.Contains("objectSid"))
                {
                    objectSid = (byte[])searchResult.Properties["objectSid"][0];
                }

                SecurityIdentifier sid = new SecurityIdentifier(objectSid, 0);
                sidString = sid.Value;
            }
            return sidString;
        }
        /// <summary>
        /// get property value of result object
        /// </summary>
        /// <param name="searchResult"></param>
        /// <param name="PropertyName"></param>
        /// <returns></returns>
        private string GetStringProperty(SearchResult searchResult, string PropertyName)
        {
            if (searchResult.Properties.Contains(PropertyName))
            {
                return searchResult.Properties[PropertyName][0].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// get users group memberships in the memberOf collections
        /// </summary>
        /// <param name="directoryEntry"></param>
        /// <param name="attributeName"></param>
        /// <param name="valuesCollection"></param>
        /// <returns></returns>
        private ArrayList getUsersGroupRecursive(DirectoryEntry directoryEntry,
            string attributeName, ArrayList valuesCollection)
        {
            PropertyValueCollection value = directoryEntry.Properties[attributeName];
            IEnumerator enumerator = value.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current != null)
                {
                    if (!valuesCollection.Contains(enumerator.Current.ToString()))
                    {
                        int startIndex = 0;
                        int endindex = 0;
                        string attributeValue = string.Empty;
                        string StartingWith = string.Empty;
                        StartingWith = string.Format("{0}=",
                           "CN");

                        attributeValue = enumerator.Current.ToString();

                        startIndex = attributeValue.IndexOf(StartingWith) + StartingWith.Length;
                        endindex = attributeValue.IndexOf(',', startIndex);

                        attributeValue = attributeValue.Substring(startIndex, endindex - startIndex);

                        DirectoryEntry group;

                        group = getGroupDirectoryEntry(attributeValue);

                        if (group != null)
                        {
                            valuesCollection.Add(enumerator.Current.ToString());
                            getUsersGroupRecursive(group, attributeName, valuesCollection);
                        }
                    }
                }
            }
            return valuesCollection;
        }

        /// <summary>
        /// get user with specified username
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        private SearchResult getSearchResultUser(string userName)
        {
            string searchFilter = string.Empty;
            string searchOnUsernameFilter = "(&({0}={1})({2}={3}))";
            SearchResult searchResult;
            DirectorySearcher ds;

            searchFilter = string.Format(searchOnUsernameFilter,
                       "ObjectClass",
                       "person",
                       "sAMAccountName",
                       escapeLdapFilterValue(userName));

            ds = new DirectorySearcher(directoryEntry);

            ds.SearchScope = SearchScope.Subtree;
            ds.ReferralChasing = ReferralChasingOption.All;
            ds.Filter = searchFilter;

            searchResult = ds.FindOne();
            return searchResult;
        }

        /// <summary>
        /// get user with specified DisplayName
        /// </summary>
        /// <param name="displayName"></param>
        /// <returns></returns>
        private SearchResult getSearchResultUserFromDisplayName(string displayName)
        {
            string searchFilter = string.Empty;
            string searchOnDisplayNameFilter = "(&({0}={1})({2}={3}))";
            SearchResult searchResult;
            DirectorySearcher ds;

            searchFilter = string.Format(searchOnDisplayNameFilter,
                       "ObjectClass",
                       "person",
                       "displayName",
                       escapeLdapFilterValue(displayName));

            ds = new DirectorySearcher(directoryEntry);

            ds.SearchScope = SearchScope.Subtree;
            ds.ReferralChasing = ReferralChasingOption.All;
            ds.Filter = searchFilter;

            searchResult = ds.FindOne();
            return searchResult;
        }

        /// <summary>
        /// get user with specified securityId
        /// </summary>
        /// <param name="securityId"></param>
        /// <returns></returns>
        private SearchResult getSearchResultUserFromSecurityId(string securityId)
        {
            string searchFilter = string.Empty;
            string searchOnSecurityIdFilter = "(&({0}={1})({2}={3}))";
            SearchResult searchResult;
            DirectorySearcher ds;

            searchFilter = string.Format(searchOnSecurityIdFilter,
                       "ObjectClass",
                       "person",
                       "objectSid",
                       escapeLdapFilterValue(securityId));

            ds = new DirectorySearcher(directoryEntry);

            ds.SearchScope = SearchScope.Subtree;
            ds.ReferralChasing = ReferralChasingOption.All;
            ds.Filter = searchFilter;

            searchResult = ds.FindOne();
            return searchResult;
        }

        /// <summary>
        /// escape special characters of a value used in a search filter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string escapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder escaped = new StringBuilder();
            foreach (char character in value)
            {
                switch (character)
                {
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        escaped.Append(character);
                        break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// get user display name
        /// </summary>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <returns></returns>
        private string getUserDisplayName(string firstName, string lastName)
        {
            string displayName = string.Empty;
            displayName = string.Format("{0} {1}",
               firstName, lastName);

            return displayName;
        }

        /// <summary>
        /// set user properties for an existing user
        /// </summary>
        /// <param name="user"></param>
        /// <param name="adPerson"></param>
        /// <returns></returns>
        private DirectoryEntry setUserProperties(DirectoryEntry user, ADPerson adPerson)
        {
            //get user displayname
            string displayName = getUserDisplayName(adPerson.Name,
                adPerson.LastName);

            //sAMAccountName
            user.Properties["sAMAccountName"].Value = adPerson.UserName;

            //givenName
            user.Properties["givenName"].Value = adPerson.Name;

            //sn
            user.Properties["sn"].Value = adPerson.LastName;

            //displayName
            user.Properties["displayName"].Value = displayName;

            //mail
            if (!string.IsNullOrEmpty(adPerson.Email))
            {
                user.Properties["mail"].Value = adPerson.Email;
            }

            //address
            if (!string.IsNullOrEmpty(adPerson.Address))
            {
                user.Properties["streetAddress"].Value = adPerson.Address;
            }

            //phone no
            if (!string.IsNullOrEmpty(adPerson.PhoneNo))
            {
                user.Properties["telephoneNumber"].Value = adPerson.PhoneNo;
            }

            return user;
        }

        private ADPerson ConstructADPersonFromDirectoryEntry(SearchResult result)
        {
            ADPerson person = new ADPerson();
            person.Name = GetStringProperty(result, "givenName");
            person.LastName = GetStringProperty(result, "sn");
            person.DisplayName = GetStringProperty(result, "displayName");
            person.UserName = GetStringProperty(result, "sAMAccountName");
            person.Address = GetStringProperty(result, "streetAddress");
            person.Email = GetStringProperty(result, "mail");
            person.PhoneNo = GetStringProperty(result, "telephoneNumber");
            if (OCSEnabled)
            {
                person.SipAddress = GetStringProperty(result, "msrtcsip-primaryuseraddress");
            }

            person.SecurityId = GetSecurityIdProperty(result);

            return person;
        }
        /// <summary>
        /// set user ocs properties for an existing user
        /// </summary>
        /// <param name="user"></param>
        /// <param name="userSipAddress"></param>
        private void setOCSProperties(DirectoryEntry user, string userSipAddress)
        {
            user.Properties["msrtcsip-primaryhomeserver"].Value = "CN=LC Services,CN=Microsoft,CN=UEPOCS,CN=Pools,CN=RTC Service,CN=Services,CN=Configuration,DC=rentero,DC=bradavan";

            user.Properties["msrtcsip-optionflags"].Value = 0x100;

            user.Properties["msrtcsip-primaryuseraddress"].Value = userSipAddress;

            user.Properties["msrtcsip-userenabled"].Value = true;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                directoryEntry.Close();
                directoryEntry = null;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, 19);
                throw;
            }
        }

        #endregion
    }
}
