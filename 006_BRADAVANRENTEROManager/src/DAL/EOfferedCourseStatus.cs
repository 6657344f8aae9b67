namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>Which of a person's classes are asked for; the callers' spellings of one status share its value.</summary>
    public enum EOfferedCourseStatus
    {
        //open classes (IsActive = 1, "Açık")
        Active,
        ACTIVE = Active,
        Open = Active,
        EngelsizUniversite = Active,
        //open classes whose time has come: started, not yet ended
        Current,
        BeingThought = Current
    }
}
