using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class Student : Person
    {
        public int LevelId { get; set; }

        public override void Load()
        {
            base.Load();
            LevelId = PersonRoleManager.GetLevelId(Id);
        }

        public bool Delete()
        {
            return PersonRoleManager.DeleteRole(Id, EPerson.Student);
        }
    }
}
