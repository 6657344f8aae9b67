/*
 * Declares a public class whose only member is a parameterless constructor.
 */
namespace BRADAVAN.RENTERO.Manager.Survey
{
    public class AnswerCollection
    {
        public AnswerCollection()
        {
        }
    }
}
