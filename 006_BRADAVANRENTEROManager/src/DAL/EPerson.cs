/*
 * Role flags with distinct bit values that sum to one number; member names double as SQL table
 * names.
 */
namespace BRADAVAN.RENTERO.Manager.DAL
{
    public enum EPerson
    {
        Director = 1,
        Instructor = 2,
        Student = 4
    }
}
