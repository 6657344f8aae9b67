/*
 * Manages users and groups in a directory over LDAP, rooted at one configured container. The
 * constructor builds a shared root DirectoryEntry from app settings, and most public methods then
 * search, create, edit, link or delete users and groups beneath that root. Users are found by a
 * subtree search (by user name, display name or SID); group membership, existence and creation
 * calls look the group up only among the root's direct children, while edit, rename, delete and
 * nested-membership lookups use a subtree search. Most public methods log a failure to the event
 * log with their own event id and rethrow; userExists, groupExists, GetUserFromDisplayName and
 * getDomains return a fallback value instead. The root entry and the domain name read during
 * construction are shared state, so methods are valid only between construction and Dispose.
 */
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
        /// <summary>
        /// Value carrier used as input to createUser and editUser and as output of the get methods;
        /// attributes missing in the directory come back as empty strings, and a default instance
        /// with all fields null means not found in getUser and getUserFromSecurityId.
        /// </summary>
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
        /// <summary>
        /// Bits of the directory groupType attribute: 2, 4 and 8 select global, domain-local and
        /// universal scope, and the high bit marks a security group; createGroup combines global
        /// with security.
        /// </summary>
        private enum GrpType : uint
        {
            UnivGrp = 8,
            DomLocalGrp = 4,
            GlobalGrp = 2,
            SecurityGrp = 0x80000000,
        }
        /// <summary>
        /// Root of every LDAP search and of child adds and removes; built in the constructor from
        /// the configured path and credentials and closed by Dispose, after which it is null.
        /// </summary>
        private DirectoryEntry directoryEntry;
        /// <summary>
        /// Dotted domain name from configuration, set as a side effect of getConnectionString; it
        /// supplies the suffix of new login names and of SIP addresses.
        /// </summary>
        private string ADdomainName;
        /// <summary>
        /// Event log source and log name used for every error entry; the constructor registers the
        /// source when it is missing.
        /// </summary>
        private string eventSource;
        private string eventType;

        /// <summary>
        /// Read from app settings on every access; a missing or unparsable value makes bool.Parse
        /// throw, which yields false, so OCS attributes are then neither written nor read.
        /// </summary>
        private bool OCSEnabled
        {
            get
            {
                try
                {
                    return bool.Parse(ConfigurationManager.AppSettings[Constants.CONFIGURATION__OCS_ENABLED]);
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
            ADusername = ConfigurationManager.AppSettings[Constants.CONFIGURATION__AD_USER_NAME];

            //ADpassword
            ADpassword = ConfigurationManager.AppSettings[Constants.CONFIGURATION__AD_PASSWORD];

            //directory entry
            directoryEntry = new DirectoryEntry(connectionString, ADusername, ADpassword);

            eventSource = Constants.EVENT_LOG__APPLICATION_NAME;
            eventType = Constants.EVENT_LOG__EVENT_TYPE;
            // The source check and creation run outside any try, so a failure here propagates out
            // of the constructor and no instance is returned.
            if (!EventLog.SourceExists(eventSource))
            {
                EventLog.CreateEventSource(eventSource, eventType);
            }
        }

        //CreateUser
        //create an user with name, lastname, username and password
        public void createUser(ADPerson adPerson)
        {
            string userSipAddress = string.Empty;
            string CNnewUser = string.Empty;
            try
            {
                // Relative name of the new object, e.g. user name u1 gives '<common name
                // prefix>=u1'; the object is created directly under the root container.
                CNnewUser = string.Format("{0}={1}",
                    Constants.ACTIVE_DIRECTORY__COMMON_NAME, adPerson.UserName);

                userSipAddress = getUserSipAddress(adPerson.UserName);

                // Children.Add only stages the object; nothing exists in the directory until the
                // first CommitChanges.
                DirectoryEntry newUser = directoryEntry.Children.Add(CNnewUser, Constants.USER_PROPERTIES__USER_CN_NAME);

                newUser.Properties[Constants.USER_PROPERTIES__USER_LOGIN_NAME].Value = adPerson.UserName + "@" + ADdomainName;

                newUser = setUserProperties(newUser, adPerson);

                // The first commit creates the object with its name attributes; OCS attributes,
                // account flags and the password are applied afterwards to the now existing
                // object.
                newUser.CommitChanges();

                // Only when the OCS setting is true are the SIP attributes written, committed as a
                // separate step.
                if (OCSEnabled)
                {
                    userSipAddress = getUserSipAddress(adPerson.UserName);

                    setOCSProperties(newUser, userSipAddress);

                    newUser.CommitChanges();
                }
                // Normal account (0x200) plus password never expires (0x10000) gives 0x10200 =
                // 66048; the disable bit 0x2 is not included.
                newUser.Properties[Constants.USER_PROPERTIES__USER_ACCOUNT_PROPERTIES].Value = ActiveDs.ADS_USER_FLAG.ADS_UF_NORMAL_ACCOUNT | ActiveDs.ADS_USER_FLAG.ADS_UF_DONT_EXPIRE_PASSWD;

                // The password command is invoked on the object created by the earlier commit; the
                // final commit also stores the account flags set just above.
                newUser.Invoke(Constants.DIRECTORY_ENTRY_COMMANDS__PASSWORD, new object[] { adPerson.Password });
                newUser.CommitChanges();
                return;
            }
            catch (Exception ex)
            {
                // A failure after the first commit leaves the user object in the directory with
                // only the steps done so far; the exception is logged and rethrown.
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_CREATE_USER);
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

                // Subtree search by user name; when no user matches this is null and the following
                // Invoke throws, which is logged and rethrown.
                userEntry = getUserDirectoryEntry(userName);

                // Same password command as in createUser, applied to an existing account and
                // stored by the commit below.
                userEntry.Invoke(Constants.DIRECTORY_ENTRY_COMMANDS__PASSWORD, new object[] { newPassword });

                //update password
                userEntry.CommitChanges();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_CHANGE_USER_PASSWORD);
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

                // No match is not an exception here: it is logged and a default ADPerson with all
                // fields null is returned, so callers must check, e.g., UserName for null.
                if (result == null)
                {
                    EventLog.WriteEntry(eventSource, userName + Constants.EVENT_LOG__USER_WITH_USERNAME_DOES_NOT_EXIST, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_GET_USER);
                    return person;
                }

                // Copies the attributes into a new ADPerson; missing attributes become empty
                // strings.
                person = ConstructADPersonFromDirectoryEntry(result);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__USER_DOES_NOT_EXIST_ERROR);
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

                // Same not-found handling as getUser, keyed by the SID string instead of the user
                // name.
                if (result == null)
                {
                    EventLog.WriteEntry(eventSource, securityId + Constants.EVENT_LOG__USER_WITH_SID_DOES_NOT_EXIST, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_GET_USER);
                    return person;
                }
                person = ConstructADPersonFromDirectoryEntry(result);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__USER_WITH_SID_DOES_NOT_EXIST_ERROR);
                throw;
            }
            return person;
        }

        //getSecurityIDOfUser
        //get user SecurityId
        public string getSecurityIDOfUser(string loginName)
        {
            string result = null;
            try
            {
                // When no user matches, searchResult is null and GetSecurityIdProperty returns
                // null, so a null result means an unknown user.
                SearchResult searchResult = getSearchResultUser(loginName);
                result = GetSecurityIdProperty(searchResult);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_GET_USER_SECURITY_ID);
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
            // Any failure, including no match, is swallowed without logging and a default ADPerson
            // with all fields null is returned.
            try
            {
                // Matches the display attribute, which setUserProperties fills as 'Name LastName';
                // FindOne returns only the first match when several users share it.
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
                // Looked up by subtree search and then removed through the root's child
                // collection; no CommitChanges follows the removal.
                DirectoryEntry userEntry = getUserDirectoryEntry(userName);
                directoryEntry.Children.Remove(userEntry);
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_DELETE_USER);
                throw;
            }
        }

        //isUserMemberOfGroup
        //check if an user belongs to a group
        public bool isUserMemberOfGroup(string userName, string groupName)
        {
            try
            {
                //get a collection of the groups that contain the user
                ArrayList userGroups = getUserGroups(userName);


                // getUserGroups returns distinguished names of groups that hold the user directly
                // or through nested groups, so nested membership also counts here.
                for (int i = 0; i < userGroups.Count; i++)
                {
                    var currentGroup = userGroups[i].ToString();
                    // Takes the first comma-separated part of the DN and strips the common name
                    // prefix, e.g. 'CN=Sales,OU=x,DC=y' gives 'Sales'; the comparison with
                    // groupName is exact and case-sensitive.
                    var groupPathParts = currentGroup.Split(',');

                    if (groupPathParts.Count() > 0)
                    {
                        var commonNamePart = groupPathParts[0];
                        var commonNamePrefix = string.Format("{0}=",
                                        Constants.ACTIVE_DIRECTORY__COMMON_NAME);
                        var result = commonNamePart.Replace(commonNamePrefix, string.Empty);

                        if (result == groupName)
                            return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_CHECK_USER_EXISTANCE_IN_GROUP);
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
                    Constants.ACTIVE_DIRECTORY__COMMON_NAME, groupName);

                // The target group is looked up only among the root's direct children by its
                // relative name, while the user comes from a subtree search anywhere under the
                // root.
                group = directoryEntry.Children.Find(CNGroupName, Constants.GROUP_PROPERTIES__GROUP_CN_NAME);

                //add if the group exists
                if (group != null)
                {
                    // The group's add command takes the member's ADsPath and acts on the group
                    // directly, so no CommitChanges follows.
                    group.Invoke(Constants.DIRECTORY_ENTRY_COMMANDS__ADD, new object[] { userEntry.Path });
                }

                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_ADD_USER_TO_GROUP);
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
                    Constants.ACTIVE_DIRECTORY__COMMON_NAME, parentGroupName);

                group = directoryEntry.Children.Find(CNGroupName, Constants.GROUP_PROPERTIES__GROUP_CN_NAME);


                //add if the group exists
                if (group != null)
                {
                    group.Invoke(Constants.DIRECTORY_ENTRY_COMMANDS__ADD, new object[] { childGroup.Path });
                }

                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_ADD_GROUP_TO_GROUP);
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

            // An empty group name or a null or empty list makes the call do nothing, without
            // logging.
            if (!string.IsNullOrEmpty(groupName) &&
                userNames != null && userNames.Count > 0)
            {
                try
                {
                    //set CNGroupName
                    CNGroupName = string.Format("{0}={1}",
                        Constants.ACTIVE_DIRECTORY__COMMON_NAME, groupName);

                    // The group is resolved once and reused for every user in the list.
                    group = directoryEntry.Children.Find(CNGroupName, Constants.GROUP_PROPERTIES__GROUP_CN_NAME);

                    foreach (var userName in userNames)
                    {
                        DirectoryEntry user = null;

                        // Each user is resolved in turn; the first failure, such as an unknown
                        // user whose null entry makes Path throw, ends the loop after earlier
                        // users were already added, and is logged and rethrown.
                        user = getUserDirectoryEntry(userName);

                        //add if the group exists
                        if (group != null)
                        {
                            group.Invoke(Constants.DIRECTORY_ENTRY_COMMANDS__ADD, new object[] { user.Path });
                        }
                    }

                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_ADD_MULTIPLE_USER_TO_GROUP);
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
                // Any search failure is logged and reported as false, so false can mean either no
                // such user or a directory error.
                userExists = getSearchResultUser(userName) != null;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_CHECK_FOR_USER_EXISTANCE);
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
                    Constants.ACTIVE_DIRECTORY__COMMON_NAME, groupName);

                //get group entry
                group = directoryEntry.Children.Find(CNGroupName, Constants.GROUP_PROPERTIES__GROUP_CN_NAME);

                if (group != null)
                {
                    // The remove command mirrors the add command: it takes the member's ADsPath
                    // and acts on the group directly.
                    group.Invoke(Constants.DIRECTORY_ENTRY_COMMANDS__REMOVE, new object[] { userEntry.Path });
                }

                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_REMOVE_USER_FROM_GROUP);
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

            // Same guard and partial-progress behavior as addMultipleUserToGroup: users before a
            // failing one stay removed.
            if (!string.IsNullOrEmpty(groupName) &&
                userNames != null && userNames.Count > 0)
            {
                try
                {
                    //set CNGroupName
                    CNGroupName = string.Format("{0}={1}",
                        Constants.ACTIVE_DIRECTORY__COMMON_NAME, groupName);

                    //get group entry
                    group = directoryEntry.Children.Find(CNGroupName, Constants.GROUP_PROPERTIES__GROUP_CN_NAME);

                    foreach (var userName in userNames)
                    {
                        userEntry = getUserDirectoryEntry(userName);

                        if (group != null)
                        {
                            group.Invoke(Constants.DIRECTORY_ENTRY_COMMANDS__REMOVE, new object[] { userEntry.Path });
                        }
                    }

                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_REMOVE_MULTIPLE_USER_FROM_GROUP);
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
                // Validates against the domain the machine running this code belongs to, not
                // against the configured root entry or its credentials.
                using (PrincipalContext context = new PrincipalContext(ContextType.Domain))
                {
                    // Wrong credentials return false; only context or communication errors reach
                    // the catch.
                    authenticated = context.ValidateCredentials(userName, password);
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_CHECK_FOR_USER_AUTHENTICATION);
                throw;
            }
            return authenticated;
        }

        //enableUser
        //enable's existing user
        public void enableUser(string userName)
        {
            DirectoryEntry userEntry;
            int val = 0;

            try
            {
                //get user entry
                userEntry = getUserDirectoryEntry(userName);

                // Bit 0x2 of the account-control value is the account-disabled flag, so clearing
                // it enables the account, e.g. 514 (0x202) becomes 512 (0x200) with other flags
                // kept.
                val = (int)userEntry.Properties[Constants.USER_PROPERTIES__USER_ACCOUNT_PROPERTIES].Value;
                userEntry.Properties[Constants.USER_PROPERTIES__USER_ACCOUNT_PROPERTIES].Value = val & ~0x2;

                userEntry.CommitChanges();
                // Close releases the entry returned by the search; it is not used again.
                userEntry.Close();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_ENABLE_USER);
                throw;
            }
        }

        //disableUser
        //public disable's existing user
        public void disableUser(string userName)
        {
            DirectoryEntry userEntry = null;
            int val = 0;

            try
            {
                //get user entry
                userEntry = getUserDirectoryEntry(userName);

                val = (int)userEntry.Properties[Constants.USER_PROPERTIES__USER_ACCOUNT_PROPERTIES].Value;
                // Setting bit 0x2 disables the account, e.g. 512 becomes 514, leaving other flags
                // untouched.
                userEntry.Properties[Constants.USER_PROPERTIES__USER_ACCOUNT_PROPERTIES].Value = val | 0x2;

                userEntry.CommitChanges();
                userEntry.Close();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_DISABLE_USER);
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
                sipAddress = string.Format("{0}:{1}@{2}", Constants.OCS__SESSION_INITIATION_PROTOCOL, userName, ADdomainName);
                return sipAddress;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_CREATE_USER_SIP_ADDRESS);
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
                // The group is created directly under the root container with relative name
                // '<common name prefix>=groupName'.
                CNName = string.Format("{0}={1}",
                    Constants.ACTIVE_DIRECTORY__COMMON_NAME, groupName);

                newGroup = directoryEntry.Children.Add(CNName, Constants.GROUP_PROPERTIES__GROUP_CN_NAME);

                // Global scope (2) plus the security bit (0x80000000) is 0x80000002; in the
                // default unchecked context the cast to int gives -2147483646, the signed form the
                // attribute holds.
                grpEnum = GrpType.GlobalGrp | GrpType.SecurityGrp;

                groupType = (int)grpEnum;

                // Add appends to each property collection of the still uncommitted object;
                // CommitChanges creates it with all three values at once.
                newGroup.Properties[Constants.GROUP_PROPERTIES__GROUP_NAME].Add(groupName);
                newGroup.Properties[Constants.GROUP_PROPERTIES__GROUP_DESCRIPTION].Add(groupDescription);
                newGroup.Properties[Constants.GROUP_PROPERTIES__GROUP_TYPE].Add(groupType);
                newGroup.CommitChanges();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_CREATE_GROUP);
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
                    Constants.ACTIVE_DIRECTORY__COMMON_NAME, groupName);

                // Only direct children of the root are searched; a lookup failure is treated like
                // absence: it goes to the catch, is logged with the group name, and yields false.
                group = directoryEntry.Children.Find(CNGroupName, Constants.GROUP_PROPERTIES__GROUP_CN_NAME);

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
                logMsg += string.Format("{0} \"{1}\" {2}", ex.Message, groupName, Constants.EVENT_LOG__GROUP_DOES_NOT_EXIST);
                EventLog.WriteEntry(eventSource, logMsg, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_CHECK_GROUP_EXISTANCE);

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
                // The user's membership attribute seeds the recursion; the new valueCollection
                // serves both as the visited set and as the result.
                userEntry = getUserDirectoryEntry(userName);
                groupList = getUsersGroupRecursive(userEntry, Constants.GROUP_PROPERTIES__MEMBER_OF_GROUP, valueCollection);
                return groupList;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_GET_USER_GROUPS);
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
                // Subtree lookup; an unknown group gives null and the property access throws,
                // which is logged and rethrown.
                group = getGroupDirectoryEntry(groupName);
                group.Properties[Constants.GROUP_PROPERTIES__GROUP_DESCRIPTION].Value = newGroupDescription;

                group.CommitChanges();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_EDIT_GROUP);
                throw;
            }
        }
        //editUser
        //public edit user properties
        public void editUser(ADPerson adPerson)
        {
            // An empty user name makes this a no-op; other failures propagate without an event log
            // entry because there is no try here.
            if (!string.IsNullOrEmpty(adPerson.UserName))
            {
                DirectoryEntry userEntry = getUserDirectoryEntry(adPerson.UserName);
                // Empty optional fields are skipped by setUserProperties, so they keep their
                // stored values rather than being cleared.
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
                // Subtree lookup; the relative name is renamed first and the separate name
                // property is then set to the same value and committed.
                group = getGroupDirectoryEntry(oldGroupName);

                string newCNName = string.Format("{0}={1}", Constants.ACTIVE_DIRECTORY__COMMON_NAME, newGroupName);
                group.Rename(newCNName);
                group.Properties[Constants.GROUP_PROPERTIES__GROUP_NAME].Value = newGroupName;

                group.CommitChanges();
                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_EDIT_GROUP);
                throw;
            }
        }
        //deletegroup
        //public deletes an existing group
        public void deleteGroup(string groupName)
        {
            try
            {
                // Removed through the root's child collection after a subtree lookup.
                DirectoryEntry group = getGroupDirectoryEntry(groupName);
                directoryEntry.Children.Remove(group);
                group.CommitChanges();

                return;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_DELETE_GROUP);
                throw;
            }
        }

        //getdomains
        //get all domain names
        public ArrayList getDomains()
        {
            ArrayList domainNames = new ArrayList();
            // Separate entry on the WinNT provider root, independent of the LDAP root and its
            // credentials; each child whose schema class equals the domain class constant is
            // listed by name.
            DirectoryEntry searchRoot = new DirectoryEntry();
            try
            {
                searchRoot.Path = Constants.PARENT_DOMAIN__WIN_NT;

                foreach (DirectoryEntry child in searchRoot.Children)
                {
                    switch (child.SchemaClassName)
                    {
                        case Constants.ACTIVE_DIRECTORY__DOMAIN_NAME:
                            domainNames.Add(child.Name);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; whatever names were gathered before the failure are
                // returned.
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_GET_DOMAINS);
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
            // Subtree search from the root, following all referrals; FindOne returns only the
            // first match.
            DirectorySearcher ds = new DirectorySearcher(directoryEntry);

            // The filter requires both the person object class and an exact user-name match, with
            // the value escaped so that characters such as '*' are matched literally.
            searchFilter = string.Format("(&({0}={1})({2}={3}))",
                       Constants.LDAP_QUERY__OBJECT_CLASS,
                       Constants.LDAP_QUERY__PERSON_OBJECT_CLASS,
                       Constants.USER_PROPERTIES__USER_NAME,
                       escapeLdapFilterValue(userName));

            ds.SearchScope = SearchScope.Subtree;
            ds.ReferralChasing = ReferralChasingOption.All;
            ds.Filter = searchFilter;

            userSearchResult = ds.FindOne();

            // No match yields null rather than an exception; callers that use the entry directly
            // then fail with a null reference.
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

            // Same shape as the user lookup, but matches group objects on the common name
            // attribute.
            searchFilter = string.Format("(&({0}={1})({2}={3}))",
                       Constants.LDAP_QUERY__OBJECT_CLASS,
                       Constants.LDAP_QUERY__GROUP_OBJECT_CLASS,
                       Constants.ACTIVE_DIRECTORY__COMMON_NAME,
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
            string dcName = string.Empty;
            string domain = string.Empty;
            string connectionString = string.Empty;

            dcName = ConfigurationManager.AppSettings[Constants.CONFIGURATION__DC_NAME];

            ADdomainName = ConfigurationManager.AppSettings[Constants.CONFIGURATION__DOMAIN_NAME];

            // Each dot-separated part becomes '<domain component prefix>=part', joined by commas,
            // e.g. a.b gives 'X=a,X=b' for prefix X; a missing domain setting makes Split throw,
            // so the constructor fails.
            foreach (var domainPart in ADdomainName.Split('.'))
            {
                domain += string.Format("{0}={1}", Constants.ACTIVE_DIRECTORY__DOMAIN_CONTROLLER, domainPart);

                if (domainPart != ADdomainName.Split('.').Last())
                {
                    domain += ",";
                }
            }

            // The root is the configured domain controller plus two fixed organizational units
            // above the domain components; all LDAP searches and child adds and removes start from
            // that container.
            connectionString = string.Format("LDAP://{0}/OU=personelOU,OU=UEPLSTOU,{1}", dcName, domain);
            return connectionString;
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
            // A null search result gives null; otherwise the binary SID attribute is converted to
            // its string form, such as 'S-1-5-21-...', through SecurityIdentifier.
            if (searchResult != null)
            {
                if (searchResult.Properties.Contains(Constants.USER_PROPERTIES__USER_SECURITY_ID))
                {
                    objectSid = (byte[])searchResult.Properties[Constants.USER_PROPERTIES__USER_SECURITY_ID][0];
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
            // Returns the first value of a possibly multi-valued attribute as text, or an empty
            // string when the attribute is absent.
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
            // Reads the membership attribute of the given entry, the user first and then each
            // group, and walks it depth first.
            PropertyValueCollection value = directoryEntry.Properties[attributeName];
            IEnumerator enumerator = value.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current != null)
                {
                    // DNs already collected are skipped, which stops cycles between groups that
                    // contain each other and avoids repeated lookups.
                    if (!valuesCollection.Contains(enumerator.Current.ToString()))
                    {
                        int startIndex = 0;
                        int endindex = 0;
                        string attributeValue = string.Empty;
                        string StartingWith = string.Empty;
                        StartingWith = string.Format("{0}=",
                           Constants.ACTIVE_DIRECTORY__COMMON_NAME);

                        attributeValue = enumerator.Current.ToString();

                        // Extracts the text between the first '<common name prefix>=' and the next
                        // comma, e.g. 'CN=Sales,OU=x' gives 'Sales', then resolves it as a group
                        // name.
                        startIndex = attributeValue.IndexOf(StartingWith) + StartingWith.Length;
                        endindex = attributeValue.IndexOf(',', startIndex);

                        attributeValue = attributeValue.Substring(startIndex, endindex - startIndex);

                        DirectoryEntry group;

                        group = getGroupDirectoryEntry(attributeValue);

                        // DNs whose name does not resolve through getGroupDirectoryEntry are left
                        // out of the result and not descended into.
                        if (group != null)
                        {
                            valuesCollection.Add(enumerator.Current.ToString());
                            // The return value is ignored because every recursive call fills the
                            // same valuesCollection.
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
            // Same filter as getUserDirectoryEntry, but the raw SearchResult is returned so
            // attributes can be read without binding to the entry.
            string searchOnUsernameFilter = "(&({0}={1})({2}={3}))";
            SearchResult searchResult;
            DirectorySearcher ds;

            searchFilter = string.Format(searchOnUsernameFilter,
                       Constants.LDAP_QUERY__OBJECT_CLASS,
                       Constants.LDAP_QUERY__PERSON_OBJECT_CLASS,
                       Constants.USER_PROPERTIES__USER_NAME,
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

            // Matches the display attribute exactly after escaping; no wildcard is added.
            searchFilter = string.Format(searchOnDisplayNameFilter,
                       Constants.LDAP_QUERY__OBJECT_CLASS,
                       Constants.LDAP_QUERY__PERSON_OBJECT_CLASS,
                       Constants.USER_PROPERTIES__DISPLAY_NAME,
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

            // The SID string is placed in the filter as given, after escaping.
            searchFilter = string.Format(searchOnSecurityIdFilter,
                       Constants.LDAP_QUERY__OBJECT_CLASS,
                       Constants.LDAP_QUERY__PERSON_OBJECT_CLASS,
                       Constants.USER_PROPERTIES__USER_SECURITY_ID,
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
            // Null or empty input is returned unchanged; string.Format then renders a null as an
            // empty value in the filter.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Each filter-special character (backslash, '*', '(', ')', NUL) becomes a backslash
            // and its two-digit hex code, e.g. 'a*(b)' becomes 'a\2a\28b\29'; the single pass
            // means added backslashes are never escaped again.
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
            // First and last name separated by one space; a null part leaves only the space on
            // that side, e.g. 'A' and null give 'A '.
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
            user.Properties[Constants.USER_PROPERTIES__USER_NAME].Value = adPerson.UserName;

            //givenName
            user.Properties[Constants.USER_PROPERTIES__FIRST_NAME].Value = adPerson.Name;

            //sn
            user.Properties[Constants.USER_PROPERTIES__LAST_NAME].Value = adPerson.LastName;

            //displayName
            user.Properties[Constants.USER_PROPERTIES__DISPLAY_NAME].Value = displayName;

            //mail
            if (!string.IsNullOrEmpty(adPerson.Email))
            {
                // Optional fields are written only when non-empty, so empty input never clears a
                // stored value; user name, first name, last name and display name above are always
                // overwritten.
                user.Properties[Constants.USER_PROPERTIES__MAIL_ADDRESS].Value = adPerson.Email;
            }

            //address
            if (!string.IsNullOrEmpty(adPerson.Address))
            {
                user.Properties[Constants.USER_PROPERTIES__STREET_ADDRESS].Value = adPerson.Address;
            }

            //phone no
            if (!string.IsNullOrEmpty(adPerson.PhoneNo))
            {
                user.Properties[Constants.USER_PROPERTIES__TELEPHONE_NUMBER].Value = adPerson.PhoneNo;
            }

            // Returns the same entry it was given, with changes staged but not committed; the
            // caller commits.
            return user;
        }

        /// <summary>
        /// Maps a search result onto a new ADPerson; the SIP address is read only when OCS is
        /// enabled and otherwise stays null, and Password is never filled.
        /// </summary>
        private ADPerson ConstructADPersonFromDirectoryEntry(SearchResult result)
        {
            ADPerson person = new ADPerson();
            person.Name = GetStringProperty(result, Constants.USER_PROPERTIES__FIRST_NAME);
            person.LastName = GetStringProperty(result, Constants.USER_PROPERTIES__LAST_NAME);
            person.DisplayName = GetStringProperty(result, Constants.USER_PROPERTIES__DISPLAY_NAME);
            person.UserName = GetStringProperty(result, Constants.USER_PROPERTIES__USER_NAME);
            person.Address = GetStringProperty(result, Constants.USER_PROPERTIES__STREET_ADDRESS);
            person.Email = GetStringProperty(result, Constants.USER_PROPERTIES__MAIL_ADDRESS);
            person.PhoneNo = GetStringProperty(result, Constants.USER_PROPERTIES__TELEPHONE_NUMBER);
            if (OCSEnabled)
            {
                person.SipAddress = GetStringProperty(result, Constants.USER_PROPERTIES__OCS_USER_SIP_ADDRESS);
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
            // Stages the OCS attributes: a fixed home-server DN, option flag 0x100, the SIP
            // address and the enabled switch; createUser commits them.
            user.Properties[Constants.USER_PROPERTIES__OCS_PRIMARY_HOME_SERVER].Value = "CN=LC Services,CN=Microsoft,CN=UEPOCS,CN=Pools,CN=RTC Service,CN=Services,CN=Configuration,DC=rentero,DC=bradavan";

            user.Properties[Constants.USER_PROPERTIES__OCS_USER_OPTION_FLAG].Value = 0x100;

            user.Properties[Constants.USER_PROPERTIES__OCS_USER_SIP_ADDRESS].Value = userSipAddress;

            user.Properties[Constants.USER_PROPERTIES__OCS_USER_ENABLED].Value = true;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Closes the shared root entry and clears it; the instance must not be used afterwards,
        /// since the directory methods dereference directoryEntry.
        /// </summary>
        public void Dispose()
        {
            try
            {
                directoryEntry.Close();
                directoryEntry = null;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(eventSource, ex.Message, EventLogEntryType.Error, Constants.EVENT_LOG__CANT_DISPOSE_DIRECTORY_ENTRY);
                throw;
            }
        }

        #endregion
    }
}
