/*
 * Holds a survey's id, title and versions, and passes saving, updating, deleting and loading to
 * static SurveyManager calls. Load needs Id set first, since it fetches by Id and copies the
 * result in through Fill.
 */
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.Survey;

namespace BRADAVAN.RENTERO.Manager
{
    public class RENTEROSurvey
    {
        private VersionCollection m_Versions;
        private string m_Title;
        private int m_Id;

        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
            }
        }

        public VersionCollection Versions
        {
            get
            {
                return m_Versions;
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

        public int Save()
        {
            int id = SurveyManager.Save(this);
            // Keeps the id that Save returns, so later Update, Delete or Load calls on this object
            // use it.
            Id = id;
            return id;
        }

        public bool Update()
        {
            return SurveyManager.Update(this);
        }

        public bool Delete()
        {
            return SurveyManager.Delete(this);
        }

        public void Load()
        {
            RENTEROSurvey survey = SurveyManager.GetById(Id);
            Fill(survey);
        }

        public void Fill(RENTEROSurvey survey)
        {
            if (survey != null)
            {
                Title = survey.Title;
                // Versions stays null until this runs, and the new collection is tied to the
                // passed survey, not to this one. It counts that survey's versions as soon as it
                // is built.
                m_Versions = new VersionCollection(survey);
            }
        }
    }
}
