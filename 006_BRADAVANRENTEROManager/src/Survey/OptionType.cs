/*
 * Says whether a question allows one chosen option or several.
 */
namespace BRADAVAN.RENTERO.Manager.Survey
{
    public enum OptionType
    {
        SingleSelect,
        MultiSelect
    }
}
