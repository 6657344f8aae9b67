/*
 * A person record with contact, directory and organization fields, and the base of Director,
 * Instructor and Student. Load fills the fields from PersonManager by Id. Roles are not kept on
 * the object but looked up with GetRoles each time isDirector, isInstructor or isStudent is read.
 * GetOfferedCourses is virtual, so the role classes narrow the member roles it matches.
 */
using System.Collections.Generic;
using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class Person
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string PhoneNo { get; set; }
        public int OrganizationId { get; set; }
        public string SecurityId { get; set; }
        public string SipAddress { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Each of these three reads calls PersonManager.GetRoles, so checking all three costs
        /// three lookups.
        /// </summary>
        public bool isDirector { get { return GetRoles(Id).Contains(EPerson.Director); } }
        public bool isInstructor { get { return GetRoles(Id).Contains(EPerson.Instructor); } }
        public bool isStudent { get { return GetRoles(Id).Contains(EPerson.Student); } }

        /// <summary>
        /// Virtual so that Student can load its LevelId after these fields.
        /// </summary>
        public virtual void Load()
        {
            Person person = PersonManager.GetById(Id);
            // No row for Id leaves every field as it was.
            if (person != null)
            {
                Name = person.Name;
                LastName = person.LastName;
                UserName = person.UserName;
                Email = person.Email;
                Address = person.Address;
                PhoneNo = person.PhoneNo;
                OrganizationId = person.OrganizationId;
                SecurityId = person.SecurityId;
                SipAddress = person.SipAddress;
                IsDeleted = person.IsDeleted;
            }
        }

        public bool UpdateDeleted()
        {
            return PersonManager.UpdateDeleted(this);
        }

        /// <summary>
        /// Sets a new password in the directory and mails it to the person.
        /// </summary>
        public void resetPassword()
        {
            PersonManager.ResetPassword(this);
        }

        /// <summary>The classes in the status that the person is in, as a student or an instructor.</summary>
        public virtual List<OfferedCourse> GetOfferedCourses(EOfferedCourseStatus status)
        {
            return OfferedCourseManager.GetByMember(Id, status, EPerson.Student, EPerson.Instructor);
        }

        /// <summary>
        /// Static, so roles can be read by Id without loading a Person.
        /// </summary>
        public static List<EPerson> GetRoles(int personId)
        {
            return PersonManager.GetRoles(personId);
        }

        /// <summary>
        /// Returns a DataSet; the overload below returns Person objects and can match whole values.
        /// </summary>
        public static DataSet Search(SearchPersonParameters parameters)
        {
            return PersonManager.Search(parameters);
        }

        /// <param name="exactMatch">the given fields are matched whole (an empty one too) instead of as fragments</param>
        public static List<Person> Search(SearchPersonParameters parameters, bool exactMatch)
        {
            return PersonManager.Search(parameters, exactMatch);
        }
    }
}
