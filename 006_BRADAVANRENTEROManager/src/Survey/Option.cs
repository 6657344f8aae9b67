/*
 * Holds one choice of a question as plain data: an id, its display text and an Order value, with a
 * read-only link back to its Question.
 */
namespace BRADAVAN.RENTERO.Manager.Survey
{
    public class Option
    {
        private Question m_Question;
        private string m_Text;
        private int m_Id;
        private int m_Order;

        /// <summary>
        /// Order is stored as given, and nothing here checks its range or looks for duplicates
        /// among the question's other options.
        /// </summary>
        public int Order
        {
            get
            {
                return m_Order;
            }
            set
            {
                m_Order = value;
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

        public Question Question
        {
            get
            {
                return m_Question;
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
    }
}
