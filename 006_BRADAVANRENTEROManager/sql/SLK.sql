-- RENTERO's own procedures on the SharePoint Learning Kit's database (SLK), read by DAL/SLKAssignmentHelper.cs.

-- The grades of a class web: a row per learner (LearnerId, Name), then a column per assignment named by its Id.
CREATE PROCEDURE spAssignmentGradesByWeb
    @SPWebGuid uniqueidentifier
AS
BEGIN
    DECLARE @cols nvarchar(max), @sql nvarchar(max);
    SET @cols = '';
    SELECT @cols = @cols + ', MAX(CASE WHEN LearnerAssignmentItem.AssignmentId = ' + CAST(Id AS nvarchar(20))
        + ' THEN LearnerAssignmentItem.FinalPoints END) AS [' + CAST(Id AS nvarchar(20)) + ']'
    FROM AssignmentItem
    WHERE SPWebGuid = @SPWebGuid
    ORDER BY Id;
    SET @sql = 'SELECT UserItem.Id AS LearnerId, UserItem.Name' + @cols
        + ' FROM LearnerAssignmentItem'
        + ' INNER JOIN AssignmentItem ON LearnerAssignmentItem.AssignmentId = AssignmentItem.Id'
        + ' INNER JOIN UserItem ON LearnerAssignmentItem.LearnerId = UserItem.Id'
        + ' WHERE AssignmentItem.SPWebGuid = @SPWebGuid'
        + ' GROUP BY UserItem.Id, UserItem.Name ORDER BY UserItem.Name';
    EXEC sp_executesql @sql, N'@SPWebGuid uniqueidentifier', @SPWebGuid;
END
GO

-- One member's assignments in a class web with their grades, and the course and class names from RENTERO.
CREATE PROCEDURE spMemberAssignmentGradesByWeb
    @SPWebGuid uniqueidentifier,
    @PERSONID int
AS
BEGIN
    SELECT AssignmentItem.Title, AssignmentItem.DueDate, LearnerAssignmentItem.FinalPoints, AssignmentItem.PointsPossible,
        LearnerAssignmentItem.InstructorComments, Course.Name AS CourseName, OfferedCourse.OfferedName AS OfferedCourseName
    FROM AssignmentItem
    INNER JOIN LearnerAssignmentItem ON LearnerAssignmentItem.AssignmentId = AssignmentItem.Id
    INNER JOIN UserItem ON LearnerAssignmentItem.LearnerId = UserItem.Id
    INNER JOIN RENTERO.dbo.Person ON Person.SecurityId = UserItem.[Key]
    LEFT OUTER JOIN RENTERO.dbo.OfferedCourse ON OfferedCourse.SPWebGuid = AssignmentItem.SPWebGuid
    LEFT OUTER JOIN RENTERO.dbo.Course ON Course.Id = OfferedCourse.CourseId
    WHERE AssignmentItem.SPWebGuid = @SPWebGuid AND Person.Id = @PERSONID
    ORDER BY AssignmentItem.DueDate;
END
GO
