/*
 * Holds one survey question: its id, its text, and whether its options allow a single or a
 * multiple selection. The internal constructor fixes the owning SurveyVersion, so only code in
 * this assembly creates questions, and the version link cannot be changed afterward.
 */
using System;

namespace BRADAVAN.RENTERO.Manager.Survey
{
    public class Question
    {
        private OptionType m_Type;
        private string m_Text;
        private OptionCollection m_Options;
        private SurveyVersion m_SurveyVersion;
        private int m_Id;

        public SurveyVersion SurveyVersion
        {
            get
            {
                return m_SurveyVersion;
            }
        }

        /// <summary>
        /// Type starts as SingleSelect, the enum's first member and so its default value, until it
        /// is set.
        /// </summary>
        public OptionType Type
        {
            get
            {
                return m_Type;
            }
            set
            {
                m_Type = value;
            }
        }

        public OptionCollection Options
        {
            get
            {
                return m_Options;
            }
        }

        public string Text
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value;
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

        internal Question(SurveyVersion version)
        {
            m_SurveyVersion = version;
        }
    }
}
