namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    #region enum
    public enum ECourseList
    {
        SelectCourse, EditCourse, AddCourse, DeleteCourse
    }

    public enum EOfferedCourseList
    {
        SelectOfferedCourse, EditOfferedCourse, AddMemberToOfferedCourse
    }
    #endregion enum
}
