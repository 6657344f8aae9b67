/*
 * Holds the fixed names and numbers that the AD manager code shares: directory attribute and
 * object class names for users and groups, ADSI method names, distinguished-name prefixes, group
 * type bit flags, event log identity, error codes and messages, and configuration key names. Every
 * member is a const, so its value is copied into each use at compile time, and a change takes
 * effect only after the code that reads it is rebuilt. All members are internal, so only this
 * assembly can read them.
 */
using System;

namespace BRADAVAN.AD.Manager
{
    public static class Constants
    {
      
       

        #region AD Properties Constants
        /// <summary>
        /// User Properties
        /// </summary>

        internal const string USER_PROPERTIES__USER_CN_NAME = "user";
        internal const string USER_PROPERTIES__FIRST_NAME = "givenName";
        internal const string USER_PROPERTIES__LAST_NAME = "sn";
        internal const string USER_PROPERTIES__USER_NAME = "sAMAccountName";
        internal const string USER_PROPERTIES__DISPLAY_NAME = "displayName";
        /// <summary>
        /// LDAP matches attribute names case-insensitively, so mixed spellings such as
        /// UserPrincipalName still resolve to the schema attribute.
        /// </summary>
        internal const string USER_PROPERTIES__USER_LOGIN_NAME = "UserPrincipalName";
        internal const string USER_PROPERTIES__STREET_ADDRESS = "streetAddress";
        internal const string USER_PROPERTIES__MAIL_ADDRESS = "mail";
        internal const string USER_PROPERTIES__TELEPHONE_NUMBER = "telephoneNumber";
        /// <summary>
        /// userAccountControl holds an integer of account flags, so its value is read and written
        /// as bits rather than as text.
        /// </summary>
        internal const string USER_PROPERTIES__USER_ACCOUNT_PROPERTIES = "userAccountControl";

        /// <summary>
        /// OCS User Properties
        /// </summary>
        internal const string USER_PROPERTIES__OCS_PRIMARY_HOME_SERVER = "msrtcsip-primaryhomeserver";
        internal const string USER_PROPERTIES__OCS_USER_OPTION_FLAG = "msrtcsip-optionflags";
        internal const string USER_PROPERTIES__OCS_USER_SIP_ADDRESS = "msrtcsip-primaryuseraddress";
        internal const string USER_PROPERTIES__OCS_INTERNET_ACCESS_ENABLED = "msrtcsip-internetaccessenabled";
        internal const string USER_PROPERTIES__OCS_USER_ENABLED = "msrtcsip-userenabled";
        /// <summary>
        /// objectSid sits in the OCS block but is a general user attribute holding the account's
        /// binary security identifier.
        /// </summary>
        internal const string USER_PROPERTIES__USER_SECURITY_ID = "objectSid";


        /// <summary>
        /// Group Properties
        /// </summary>
        internal const string GROUP_PROPERTIES__PERSON_CN_NAME = "person";
        internal const string GROUP_PROPERTIES__GROUP_CN_NAME = "group";
        internal const string GROUP_PROPERTIES__ORGANIZATIONAL_UNIT_CN_NAME = "OrganizationalUnit";
        /// <summary>
        /// Groups use the same sAMAccountName attribute as users for their account name, so this
        /// constant and the user name constant share one value.
        /// </summary>
        internal const string GROUP_PROPERTIES__GROUP_NAME = "sAMAccountName";
        internal const string GROUP_PROPERTIES__GROUP_DESCRIPTION = "description";
        internal const string GROUP_PROPERTIES__GROUP_TYPE = "groupType";
        internal const string GROUP_PROPERTIES__MEMBER_OF_GROUP = "memberOf";
        #endregion

        #region Directory Entry Constants
        internal const string DIRECTORY_ENTRY_COMMANDS__ADD = "Add";
        internal const string DIRECTORY_ENTRY_COMMANDS__REMOVE = "Remove";
        /// <summary>
        /// Add, Remove and SetPassword match ADSI method names on group and user objects, so the
        /// spelling must stay exact for a call made by name to find them.
        /// </summary>
        internal const string DIRECTORY_ENTRY_COMMANDS__PASSWORD = "SetPassword";

        #endregion 

        #region LDAp Query Constants
        internal const string LDAP_QUERY__OBJECT_CLASS = "ObjectClass";
        /// <summary>
        /// These alias the group-region constants instead of repeating the strings, so editing
        /// "person" or "group" above also changes the LDAP query class.
        /// </summary>
        internal const string LDAP_QUERY__PERSON_OBJECT_CLASS = GROUP_PROPERTIES__PERSON_CN_NAME;
        internal const string LDAP_QUERY__GROUP_OBJECT_CLASS = GROUP_PROPERTIES__GROUP_CN_NAME;
        #endregion

        #region Active Directory Super Group Constants
        /// <summary>
        /// DC, CN and OU are the attribute prefixes of distinguished name parts, as in
        /// CN=name,OU=unit,DC=corp,DC=local.
        /// </summary>
        internal const string ACTIVE_DIRECTORY__DOMAIN_CONTROLLER = "DC";
        internal const string ACTIVE_DIRECTORY__COMMON_NAME = "CN";
        internal const string ACTIVE_DIRECTORY__DOMAIN_NAME = "Domain";
        internal const string ACTIVE_DIRECTORY__ORGANIZATIONAL_UNIT = "OU";
        #endregion

        #region Group Type Constants

        /// <summary>
        /// The scope flags are combined with the security flag by bitwise OR, so a global security
        /// group is 0x80000002, and a group without the security flag is a distribution group. The
        /// type is uint because 0x80000000 does not fit in a positive int. The directory stores
        /// groupType as a signed 32-bit value, so 0x80000002 reads back as -2147483646.
        /// </summary>
        internal const uint GROUP_TYPE__UNIVERSAL_GROUP = 0x00000008;
        internal const uint GROUP_TYPE__DOMAIN_LOCAL_GROUP = 0x00000004;
        internal const uint GROUP_TYPE__GLOBAL_GROUP = 0x00000002;
        internal const uint GROUP_TYPE__SECURITY_GROUP = 0x80000000;
        
        #endregion

        #region Event Log
        /// <summary>
        /// These are the source name and target log for Windows event log entries, and
        /// "Application" is the standard Windows application log.
        /// </summary>
        internal const string EVENT_LOG__APPLICATION_NAME = "BRADAVAN.ADManager";
        internal const string EVENT_LOG__EVENT_TYPE = "Application";

        //Error Codes
        internal const int EVENT_LOG__CANT_CREATE_USER = 1;
        /// <summary>
        /// Event IDs run from 1 through 25 with no gaps or repeats, so a new failure kind should
        /// take the next free number to keep existing IDs meaning the same thing.
        /// </summary>
        internal const int EVENT_LOG__CANT_GET_USER = 2;
        internal const int EVENT_LOG__CANT_DELETE_USER = 3;
        internal const int EVENT_LOG__CANT_ADD_USER_TO_GROUP = 4;
        internal const int EVENT_LOG__CANT_ADD_GROUP_TO_GROUP = 5;
        internal const int EVENT_LOG__CANT_ADD_MULTIPLE_USER_TO_GROUP = 6;
        internal const int EVENT_LOG__CANT_CHECK_FOR_USER_EXISTANCE = 7;
        internal const int EVENT_LOG__CANT_REMOVE_USER_FROM_GROUP = 8;
        internal const int EVENT_LOG__CANT_REMOVE_MULTIPLE_USER_FROM_GROUP = 9;
        internal const int EVENT_LOG__CANT_CHECK_FOR_USER_AUTHENTICATION = 10;
        internal const int EVENT_LOG__CANT_ENABLE_USER = 11;
        internal const int EVENT_LOG__CANT_DISABLE_USER = 12;
        internal const int EVENT_LOG__CANT_CREATE_GROUP = 13;
        internal const int EVENT_LOG__CANT_CHECK_GROUP_EXISTANCE = 14;
        internal const int EVENT_LOG__CANT_GET_USER_GROUPS = 15;
        internal const int EVENT_LOG__CANT_EDIT_GROUP = 16;
        internal const int EVENT_LOG__CANT_DELETE_GROUP = 17;
        internal const int EVENT_LOG__CANT_GET_DOMAINS = 18;
        internal const int EVENT_LOG__CANT_DISPOSE_DIRECTORY_ENTRY = 19;
        internal const int EVENT_LOG__CANT_CREATE_USER_SIP_ADDRESS = 20;
        internal const int EVENT_LOG__CANT_CHANGE_USER_PASSWORD = 21;
        internal const int EVENT_LOG__USER_DOES_NOT_EXIST_ERROR = 22;
        internal const int EVENT_LOG__CANT_CHECK_USER_EXISTANCE_IN_GROUP = 23;
        internal const int EVENT_LOG__CANT_GET_USER_SECURITY_ID = 24;
        internal const int EVENT_LOG__USER_WITH_SID_DOES_NOT_EXIST_ERROR = 25;
        //Error Messages

        internal const string EVENT_LOG__GROUP_DOES_NOT_EXIST = "isimli grup AD'de bulunmamaktadır.";
        /// <summary>
        /// These are Turkish sentence tails that follow a group name, a user name or a SID. They
        /// say that the named group or user, or the user with that security ID, is not found in AD.
        /// </summary>
        internal const string EVENT_LOG__USER_WITH_USERNAME_DOES_NOT_EXIST = " isimli kullanıcı AD'de bulunmamaktadır.";
        internal const string EVENT_LOG__USER_WITH_SID_DOES_NOT_EXIST = " security Id'li kullanıcı AD'de bulunmamaktadır.";
        #endregion

        #region General

        /// <summary>
        /// WinNT: is the ADSI provider moniker for the Windows NT namespace, as opposed to the
        /// LDAP: provider.
        /// </summary>
        internal const string PARENT_DOMAIN__WIN_NT = "WinNT:";
        /// <summary>
        /// This is the URI scheme for SIP addresses, which take the form sip:name@domain.
        /// </summary>
        internal const string OCS__SESSION_INITIATION_PROTOCOL = "sip";

        #endregion

        #region Configuration Constants

        /// <summary>
        /// These are setting names for directory credentials, domain controller, domain,
        /// organizational unit and OCS/SIP options, and each must match its configuration entry
        /// exactly as spelled here.
        /// </summary>
        internal const string CONFIGURATION__AD_USER_NAME = "ADUsername";
        internal const string CONFIGURATION__AD_PASSWORD = "ADPassword";
        internal const string CONFIGURATION__DC_NAME = "DCName";
        internal const string CONFIGURATION__DOMAIN_NAME = "DomainName";
        internal const string CONFIGURATION__ORGANIZATIONAL_UNIT = "OrganizationalUnit";
        internal const string CONFIGURATION__OCS_ENABLED = "OCSEnabled";
        internal const string CONFIGURATION__OCS_NAME = "OCSName";
        internal const string CONFIGURATION__SIP_DOMAIN = "SipDomain";


        #endregion   
    }
}
