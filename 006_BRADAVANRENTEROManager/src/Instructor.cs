using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class Instructor : Person
    {
        public bool Delete()
        {
            return PersonRoleManager.DeleteRole(Id, EPerson.Instructor);
        }
    }
}
