/*
 * Wraps one certificate row and its course list, delegating every read and write to
 * CertificateManager; Save records the new id so Update, Delete, Load and the course methods can
 * address the row by Id.
 */
using System.Collections.Generic;
using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class Certificate
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }

        public int Save()
        {
            int id = CertificateManager.Save(this);
            // Becomes -1 when the insert affected no row.
            Id = id;
            return id;
        }

        public bool Update()
        {
            return CertificateManager.Update(this);
        }

        public bool Delete()
        {
            return CertificateManager.Delete(this);
        }

        public void Load()
        {
            Certificate certificate = CertificateManager.GetById(Id);
            // A missing row leaves Title and Text unchanged instead of clearing them.
            if (certificate != null)
            {
                Title = certificate.Title;
                Text = certificate.Text;
            }
        }

        public static DataSet GetAll()
        {
            return CertificateManager.GetAll();
        }

        /// <returns>1 when added; -2 when the course is already in the certificate</returns>
        public int AddCourse(int courseId)
        {
            return CertificateManager.AddCourse(Id, courseId);
        }

        public bool RemoveCourse(List<int> courseIds)
        {
            // An empty list returns false without touching the database.
            return CertificateManager.RemoveCourse(Id, courseIds);
        }

        public DataSet GetCourses()
        {
            return CertificateManager.GetCourses(Id);
        }
    }
}
