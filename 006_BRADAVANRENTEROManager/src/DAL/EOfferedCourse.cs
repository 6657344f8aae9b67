namespace BRADAVAN.RENTERO.Manager.DAL
{
    public enum EOfferedCourse
    {
        Director,
        Instructor,
        Student
    }
}
