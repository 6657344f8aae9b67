/*
 * Actions a user can pick on a course row or on an offered course row.
 */
namespace BRADAVAN.RENTERO.Manager.UI.Events
{
    public enum ECourseEventType
    {
        EditSelected, DeleteSelected
    }

    public enum EOfferedCourseEventType
    {
        StudentSelected, InstructorSelected, EditSelected,DeleteSelected
    }
}
