using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    /// <summary>
    /// A person with the roles it is given: the first role object carries the person's data.
    /// </summary>
    public class PersonRoleGroup
    {
        public Director Director { get; set; }
        public Instructor Instructor { get; set; }
        public Student Student { get; set; }

        /// <summary>
        /// Saves the person and its roles; the role objects get the new person's Id.
        /// </summary>
        public bool Save()
        {
            return PersonRoleManager.Save(this);
        }

        /// <summary>
        /// Updates the person and gives it exactly the roles that are set.
        /// </summary>
        public bool Update()
        {
            return PersonRoleManager.Update(this);
        }
    }
}
