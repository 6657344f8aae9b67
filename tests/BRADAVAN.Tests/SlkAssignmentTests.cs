/*
 * Checks SLKAssignmentHelper's queries against rows written straight into the SLK and RENTERO
 * databases of the shared "sql" server. xUnit builds a new instance for each test. The constructor
 * therefore gives every test its own web id, a new directory user, and fresh assignment, learner
 * and attempt rows. The tests filter by that web id, or by a random one, so they see only their
 * own data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BRADAVAN.AD.Manager;
using BRADAVAN.RENTERO.Manager;
using BRADAVAN.RENTERO.Manager.DAL;
using Xunit;

namespace BRADAVAN.Tests
{
    /// <summary>Assignments put into SLK's tables as SLK keeps them, read through SLKAssignmentHelper and the two procedures.</summary>
    [Collection("sql")]
    public class SlkAssignmentTests
    {
        readonly Guid web = Guid.NewGuid();
        long first, second, ali, veli;
        string aliName, aliSid;

        static long Insert(string connection, string statement, params object[] nameValues)
        {
            using (var c = new SqlConnection(connection))
            {
                c.Open();
                var cmd = new SqlCommand(statement + "; SELECT @@IDENTITY", c);
                for (int i = 0; i < nameValues.Length; i += 2) cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        static long Slk(string statement, params object[] nameValues) { return Insert(SqlServerFixture.Slk, statement, nameValues); }

        long Assignment(Guid spWeb, string title, DateTime due)
        {
            // CreatedBy is the veli UserItem id concatenated into the statement, so veli must be
            // inserted before any assignment. The creation and start dates are one day back, and
            // the due date comes from the caller.
            return Slk("INSERT INTO AssignmentItem (SPWebGuid, Title, Description, DateCreated, StartDate, DueDate, PointsPossible, AutoReturn, ShowAnswersToLearners, CreatedBy) " +
                "VALUES (@W, @T, 'Açıklama', @N, @N, @D, 100, 0, 1, " + veli + ")", "@W", spWeb, "@T", title, "@N", DateTime.Now.AddDays(-1), "@D", due);
        }

        long Learner(long assignment, long learner, object points)
        {
            // points may be DBNull.Value for an ungraded learner. The returned id is the
            // LearnerAssignmentItem id that an attempt row points to.
            return Slk("INSERT INTO LearnerAssignmentItem (AssignmentId, LearnerId, IsFinal, NonELearningStatus, FinalPoints, InstructorComments) VALUES (" +
                assignment + ", " + learner + ", 1, 2, @P, 'Aferin')", "@P", points);
        }

        /// <summary>Two assignments of the web (and one of another web); Ali (a directory user) graded 80 and 95, Veli (the instructor) learner of the first only, ungraded.</summary>
        public SlkAssignmentTests()
        {
            aliName = "slk" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var ad = new ADManager();
            ad.createUser(new ADManager.ADPerson { Name = "Ali", LastName = "Kaya", UserName = aliName, Email = aliName + "@rentero.local", Password = "Gizli.2009" });
            aliSid = ad.getSecurityIDOfUser(aliName);
            ali = Slk("INSERT INTO UserItem ([Key], Name) VALUES (@K, 'Ali Kaya')", "@K", aliSid);
            // This user's key is built from the web id's hash and is not taken from the directory.
            veli = Slk("INSERT INTO UserItem ([Key], Name) VALUES (@K, 'Veli Can')", "@K", "S-1-5-21-" + web.GetHashCode());
            first = Assignment(web, "Ödev 1", DateTime.Now.AddDays(3));
            second = Assignment(web, "Ödev 2", DateTime.Now.AddDays(20));
            // This assignment belongs to another web and is due within a week. ali has no learner
            // row for it, so no query for this web or for ali should return it.
            Assignment(Guid.NewGuid(), "Başka sınıfın ödevi", DateTime.Now.AddDays(3));
            long attempt = Learner(first, ali, 80f);
            // Only ali's first assignment gets an attempt, so ali has TotalPoints there while
            // veli's row has none.
            Slk("INSERT INTO AttemptItem (LearnerAssignmentId, CompletionStatus, AttemptStatus, SuccessStatus, TotalPoints) VALUES (" + attempt + ", 1, 2, 1, 80)");
            Learner(second, ali, 95f);
            Learner(first, veli, DBNull.Value);
        }

        [Fact]
        public void InstructorListsTheWebsAssignmentsAndEachLearnersStatus()
        {
            DataTable assignments = SLKAssignmentHelper.GetAllAssignmentsByWebId(web).Tables[0];
            Assert.Equal(new[] { "Ödev 1", "Ödev 2" }, assignments.Rows.Cast<DataRow>().Select(r => (string)r["Title"]).OrderBy(t => t));
            // veli created both assignments, so whichever row comes first carries that name.
            Assert.Equal("Veli Can", assignments.Rows[0]["Name"]);

            DataTable status = SLKAssignmentHelper.GetAllAssignmentStatusByAssignment((int)first).Tables[0];
            Assert.Equal(2, status.Rows.Count);
            DataRow aliRow = status.Select("Name = 'Ali Kaya'")[0], veliRow = status.Select("Name = 'Veli Can'")[0];
            Assert.Equal(80f, Convert.ToSingle(aliRow["TotalPoints"]));
            Assert.Equal(80f, Convert.ToSingle(aliRow["FinalPoints"]));
            Assert.True(veliRow.IsNull("TotalPoints") && veliRow.IsNull("FinalPoints")); // no attempt yet

            Assert.Equal("Ödev 2", SLKAssignmentHelper.GetAssignmentTitleById((int)second));
            Assert.Equal("", SLKAssignmentHelper.GetAssignmentTitleById(-1));
        }

        [Fact]
        public void LearnerSeesOnlyTheirOwnAssignmentsStatusAndUpcomingOnes()
        {
            var person = new Person { UserName = aliName };
            var mine = SLKAssignmentHelper.GetAllAssignmentsFromOfferedCourseByLearnerNameAndWebId(web, person).Tables[0];
            // ali is a learner of both assignments of this web, while a random web gives no rows.
            Assert.Equal(2, mine.Rows.Count);
            Assert.Empty(SLKAssignmentHelper.GetAllAssignmentsFromOfferedCourseByLearnerNameAndWebId(Guid.NewGuid(), person).Tables[0].Rows);

            DataTable status = SLKAssignmentHelper.GetAllAssignmentStatusByAssignmentAndPerson((int)first, aliName).Tables[0];
            Assert.Equal("Ali Kaya", status.Rows.Cast<DataRow>().Single()["Name"]);

            // The cut-off is seven days ahead. The first assignment is due in three days and the
            // second in twenty, and ali has no learner row for the other web's assignment, so
            // exactly one row remains.
            DataTable upcoming = SLKAssignmentHelper.GetAllAssignmentsByLearner(person, DateTime.Now.AddDays(7)).Tables[0];
            Assert.Equal("Ödev 1", upcoming.Rows.Cast<DataRow>().Single()["Title"]);
            Assert.Equal(web, (Guid)upcoming.Rows[0]["SPWebGuid"]);
        }

        [Fact]
        public void GradeGridHasALearnerRowAndAColumnNamedByEachAssignmentsId()
        {
            DataTable grid = SLKAssignmentHelper.GetAllAssignmentGradesByWeb(web).Tables[0];
            // LearnerId and Name come first, then one column per assignment of the web, named by
            // the id's digits, in the order the assignments were inserted.
            Assert.Equal(new[] { "LearnerId", "Name", first.ToString(), second.ToString() }, grid.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            DataRow aliRow = grid.Select("Name = 'Ali Kaya'")[0], veliRow = grid.Select("Name = 'Veli Can'")[0];
            Assert.Equal(new[] { 80f, 95f }, new[] { aliRow[2], aliRow[3] }.Select(Convert.ToSingle));
            // veli's grade for the first assignment is null and veli has no learner row for the
            // second, so both cells are null.
            Assert.True(veliRow.IsNull(2) && veliRow.IsNull(3));

            DataTable empty = SLKAssignmentHelper.GetAllAssignmentGradesByWeb(Guid.NewGuid()).Tables[0];
            // A web without assignments still yields the two fixed columns and no rows.
            Assert.Equal(2, empty.Columns.Count);
            Assert.Empty(empty.Rows);
        }

        [Fact]
        public void MemberGradeBookHoldsTheirGradesWithCourseAndClassNames()
        {
            // The grade book also needs RENTERO rows: a Course, an OfferedCourse tied to this
            // web's SPWebGuid, and a Person carrying ali's user name and SID.
            long course = Insert(SqlServerFixture.Rentero, "INSERT INTO Course (Name) VALUES ('Matematik')");
            Insert(SqlServerFixture.Rentero, "INSERT INTO OfferedCourse (CourseId, OfferedName, StartDate, IsActive, SPWebGuid) VALUES (" + course + ", 'Matematik 2009 A', @S, 1, @W)",
                "@S", DateTime.Now, "@W", web);
            int person = (int)Insert(SqlServerFixture.Rentero, "INSERT INTO Person (Name, LastName, UserName, SecurityId) VALUES ('Ali', 'Kaya', @U, @K)", "@U", aliName, "@K", aliSid);

            DataTable book = SLKAssignmentHelper.GetAssignmentGradesByStudent(web, person).Tables[0];
            Assert.Equal(new[] { "Ödev 1", "Ödev 2" }, book.Rows.Cast<DataRow>().Select(r => (string)r["Title"]));
            Assert.Equal(new[] { 80f, 95f }, book.Rows.Cast<DataRow>().Select(r => Convert.ToSingle(r["FinalPoints"])));
            Assert.Equal(100f, Convert.ToSingle(book.Rows[0]["PointsPossible"]));
            Assert.Equal("Aferin", book.Rows[0]["InstructorComments"]);
            Assert.Equal("Matematik", book.Rows[0]["CourseName"]);
            Assert.Equal("Matematik 2009 A", book.Rows[0]["OfferedCourseName"]);

            // A person id 1000 above the new Person's gives no rows.
            Assert.Empty(SLKAssignmentHelper.GetAssignmentGradesByStudent(web, person + 1000).Tables[0].Rows);
        }
    }
}
