/*
 * Filter for person searches: contact fields and OrganizationId, plus one role filter each for
 * director, instructor and student, of which only the student's adds a LevelId.
 */
namespace BRADAVAN.RENTERO.Manager
{
    public class SearchPersonParameters
    {
        public string Name { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string PhoneNo { get; set; }
        public int OrganizationId { get; set; }
        //> 0: leaves out the members of that class
        public int excludeOfferedCourseId { get; set; }

        //PersonId > 0: only persons in that role
        public SearchRoleParameters directorParameters = new SearchRoleParameters();
        /// <summary>
        /// The role filters are created up front, so callers can set PersonId without a null check.
        /// </summary>
        public SearchRoleParameters instructorParameters = new SearchRoleParameters();
        public SearchStudentParameters studentParameters = new SearchStudentParameters();
    }

    public class SearchRoleParameters
    {
        public int PersonId { get; set; }
    }

    public class SearchStudentParameters : SearchRoleParameters
    {
        public int LevelId { get; set; }
    }
}
