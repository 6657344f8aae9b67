/*
 * Ties a set of options to one question, fixed at construction. The internal constructor keeps
 * creation inside this assembly.
 */
namespace BRADAVAN.RENTERO.Manager.Survey
{
    public class OptionCollection
    {
        private Question m_Question;

        public Question Question
        {
            get
            {
                return m_Question;
            }
        }

        internal OptionCollection(Question question)
        {
            m_Question = question;
        }
    }
}
