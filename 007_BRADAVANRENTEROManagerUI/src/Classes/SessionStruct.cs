/*
 * Pairs the signed-in person with their role group in one value. Because this is a struct, a copy
 * carries its own fields, so setting CurrentUser on a copy leaves the original unchanged.
 */
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.Classes
{
    public struct SessionStruct
    {
        private Person m_CurrentUser;

        private PersonRoleGroup m_Role;
        public PersonRoleGroup Role
        {
            get { return m_Role; }
            set { m_Role = value; }
        }

        public Person CurrentUser
        {
            get { return m_CurrentUser; }
            set { m_CurrentUser = value; }
        }

        public SessionStruct(Person user, PersonRoleGroup role)
        {
            m_CurrentUser = user;
            m_Role = role;
        }
    }
}
