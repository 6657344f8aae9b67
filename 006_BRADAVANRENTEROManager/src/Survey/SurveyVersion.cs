/*
 * Holds one dated version of a survey: its id, name, start and end dates, owning survey and
 * questions. The internal constructor fixes the owning survey. The public parameterless
 * constructor leaves the survey null, and the Survey property has no setter to change it later.
 */
using System;

namespace BRADAVAN.RENTERO.Manager.Survey
{
    public class SurveyVersion
    {
        private int m_Id;
        private string m_Name;
        /// <summary>
        /// Both dates are DateTime.MinValue until set, and nothing here checks that the start comes
        /// before the end.
        /// </summary>
        private DateTime m_StartDate;
        private DateTime m_EndDate;
        private RENTEROSurvey m_Survey;
        private QuestionCollection m_Questions;

        /// <summary>
        /// Questions is internal, so code outside this assembly cannot reach a version's questions
        /// through it.
        /// </summary>
        internal QuestionCollection Questions
        {
            get
            {
                return m_Questions;
            }
        }

        public int Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return m_EndDate;
            }
            set
            {
                m_EndDate = value;
            }
        }

        public DateTime StartDate
        {
            get
            {
                return m_StartDate;
            }
            set
            {
                m_StartDate = value;
            }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        public RENTEROSurvey Survey
        {
            get
            {
                return m_Survey;
            }
        }

        internal SurveyVersion(RENTEROSurvey survey)
        {
            m_Survey = survey;
        }

        public SurveyVersion()
        {
        }
    }
}
