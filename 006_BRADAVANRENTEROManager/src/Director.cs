/*
 * A person acting as director; Delete asks PersonRoleManager to drop that role for the person's
 * Id.
 */
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class Director : Person
    {
        public bool Delete()
        {
            return PersonRoleManager.DeleteRole(Id, EPerson.Director);
        }
    }
}
