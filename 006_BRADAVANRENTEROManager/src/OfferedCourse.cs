/*
 * A class, one dated run of a course, kept through OfferedCourseManager, with its members and its
 * SharePoint web. Record methods act on the stored row; member methods pass Id with
 * EPerson.Student or EPerson.Instructor, so one manager call serves both roles; the SharePoint
 * methods go through SharepointHelper. The Course property loads its course on first read and
 * keeps it until CourseId changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    /// <summary>A class: a run of a course, with its own SharePoint web under the course's web.</summary>
    public class OfferedCourse
    {
        /// <summary>
        /// Cache behind Course; it goes stale once CourseId changes, which the getter checks.
        /// </summary>
        private Course m_Course;

        public int Id { get; set; }
        public int CourseId { get; set; }
        public string OfferedName { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>DateTime.MaxValue: open-ended.</summary>
        public DateTime EndDate { get; set; }
        /// <summary>1 open, 0 closed.</summary>
        public int IsActive { get; set; }
        public string WebUrl { get; set; }
        public Guid SPWebGuid { get; set; }

        public Course Course
        {
            get
            {
                // E.g. CourseId set from 3 to 5 after a first read: the cached course has Id 3, so
                // a new one is built for 5 and loaded.
                if (m_Course == null || m_Course.Id != CourseId)
                {
                    m_Course = new Course();
                    m_Course.Id = CourseId;
                    m_Course.Load();
                }
                return m_Course;
            }
        }

        public int Save()
        {
            int id = OfferedCourseManager.Save(this);
            Id = id;
            return id;
        }

        public bool Update()
        {
            return OfferedCourseManager.Update(this);
        }

        public bool Delete()
        {
            return OfferedCourseManager.Delete(this);
        }

        public void Load()
        {
            OfferedCourse offeredCourse = OfferedCourseManager.GetById(Id);
            if (offeredCourse != null)
            {
                CourseId = offeredCourse.CourseId;
                OfferedName = offeredCourse.OfferedName;
                Description = offeredCourse.Description;
                StartDate = offeredCourse.StartDate;
                EndDate = offeredCourse.EndDate;
                IsActive = offeredCourse.IsActive;
                WebUrl = offeredCourse.WebUrl;
                SPWebGuid = offeredCourse.SPWebGuid;
            }
        }

        /// <summary>Creates the class's web at WebUrl; its Guid, Guid.Empty when it cannot be made.</summary>
        public Guid UpdateForWeb()
        {
            // Passes Course.Name and Description along with WebUrl, so this may load the course
            // first.
            return SharepointHelper.CreateWeb(WebUrl, Course.Name, Description);
        }

        public static DataSet Search(SearchOfferedCourseParameters parameters)
        {
            return OfferedCourseManager.Search(parameters);
        }

        /// <summary>
        /// Adds the listed people as students; AddInstructor, DeleteStudent and DeleteInstructor
        /// make the same kind of call with the other role or the delete method.
        /// </summary>
        public int AddStudent(List<int> personIds)
        {
            return OfferedCourseManager.AddMembers(Id, personIds, EPerson.Student);
        }

        public int AddInstructor(List<int> personIds)
        {
            return OfferedCourseManager.AddMembers(Id, personIds, EPerson.Instructor);
        }

        public int DeleteStudent(List<int> personIds)
        {
            return OfferedCourseManager.DeleteMembers(Id, personIds, EPerson.Student);
        }

        public int DeleteInstructor(List<int> personIds)
        {
            return OfferedCourseManager.DeleteMembers(Id, personIds, EPerson.Instructor);
        }

        public DataSet GetStudents()
        {
            return OfferedCourseManager.GetMembers(Id, EPerson.Student);
        }

        public DataSet GetInstructors()
        {
            return OfferedCourseManager.GetMembers(Id, EPerson.Instructor);
        }

        public int GetStudentCount()
        {
            // Counts the rows of the first table from GetStudents, so each call fetches the
            // members again.
            return GetStudents().Tables[0].Rows.Count;
        }

        public int GetInstructorCount()
        {
            return GetInstructors().Tables[0].Rows.Count;
        }

        public List<Person> GetStudentList()
        {
            return OfferedCourseManager.GetMemberList(Id, EPerson.Student);
        }

        public List<Person> GetInstructorList()
        {
            return OfferedCourseManager.GetMemberList(Id, EPerson.Instructor);
        }

        /// <summary>
        /// The manager takes its arguments in another order: the person, then the class Id, then
        /// the role.
        /// </summary>
        public bool CheckMember(int personId, EPerson role)
        {
            return OfferedCourseManager.CheckMember(personId, Id, role);
        }

        public Microsoft.SharePoint.SPWeb GetSPWeb()
        {
            return SharepointHelper.GetOfferedCourseWeb(this);
        }

        /// <summary>The class's live classes not yet ended that start until the date, by start.</summary>
        public List<LiveClassCalendarItem> GetLiveClassList(DateTime dueDate)
        {
            // Fetches the class web through GetSPWeb anew on every call.
            return SharepointHelper.GetNextLiveClasses(GetSPWeb(), dueDate);
        }
    }

    public struct SearchOfferedCourseParameters
    {
        public int CourseId;
        /// <summary>false: only the open classes (IsActive = 1).</summary>
        public bool AllStatuses;

        /// <summary>
        /// A struct constructor must set every field, so CourseId is set to 0 here.
        /// </summary>
        public SearchOfferedCourseParameters(bool allStatuses)
        {
            CourseId = 0;
            AllStatuses = allStatuses;
        }
    }
}
