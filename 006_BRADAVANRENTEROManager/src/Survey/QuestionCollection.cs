/*
 * Ties a set of questions to one survey version. The internal constructor sets it once, so only
 * this assembly creates it.
 */
using System;

namespace BRADAVAN.RENTERO.Manager.Survey
{
    public class QuestionCollection
    {
        private SurveyVersion m_Version;

        public SurveyVersion Version
        {
            get
            {
                return m_Version;
            }
        }

        internal QuestionCollection(SurveyVersion version)
        {
            m_Version = version;
        }
    }
}
