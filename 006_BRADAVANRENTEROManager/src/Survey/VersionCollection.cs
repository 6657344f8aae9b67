/*
 * Gives indexed access to a survey's versions without storing them. The indexer fetches a version
 * through SurveyVersionManager.GetByIndex on every read. Count is read once in the constructor,
 * and Add and DeleteById do not change it.
 */
using BRADAVAN.RENTERO.Manager.DAL.Survey;

namespace BRADAVAN.RENTERO.Manager.Survey
{
    public class VersionCollection
    {
        private RENTEROSurvey m_Survey;
        private int m_Count;

        public int Count
        {
            get
            {
                return m_Count;
            }
        }

        public RENTEROSurvey Survey
        {
            get
            {
                return m_Survey;
            }
        }

        public SurveyVersion this[int index]
        {
            get
            {
                return SurveyVersionManager.GetByIndex(m_Survey, index);
            }
        }

        internal VersionCollection(RENTEROSurvey survey)
        {
            m_Survey = survey;
            m_Count = SurveyVersionManager.GetVersionCount(survey);
        }

        public SurveyVersion Add(SurveyVersion surveyVersion)
        {
            SurveyVersion version = new SurveyVersion(m_Survey);
            surveyVersion.Fill(version);
            surveyVersion.Save();
            return version;
        }

        /// <summary>
        /// Builds a temporary version that holds only the owning survey and the id, and calls
        /// Delete on it.
        /// </summary>
        public bool DeleteById(int id)
        {
            SurveyVersion version = new SurveyVersion(m_Survey);
            version.Id = id;
            return version.Delete();
        }

        /// <summary>
        /// Loads into a new version tied to this collection's survey, with the id set before Load
        /// is called.
        /// </summary>
        public SurveyVersion GetById(int id)
        {
            SurveyVersion version = new SurveyVersion(m_Survey);
            version.Id = id;
            version.Load();
            return version;
        }
    }
}
