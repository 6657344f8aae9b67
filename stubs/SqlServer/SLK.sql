-- Stand-in for the SharePoint Learning Kit's LearningStore database (SLK): only the tables and columns RENTERO reads.
CREATE TABLE UserItem (
    Id bigint IDENTITY(1,1) PRIMARY KEY,
    [Key] nvarchar(250) NOT NULL,
    Name nvarchar(255) NOT NULL
);

CREATE TABLE AssignmentItem (
    Id bigint IDENTITY(1,1) PRIMARY KEY,
    SPWebGuid uniqueidentifier NOT NULL,
    Title nvarchar(1000) NOT NULL,
    Description nvarchar(max) NOT NULL,
    DateCreated datetime NOT NULL,
    StartDate datetime NOT NULL,
    DueDate datetime NULL,
    PointsPossible real NULL,
    AutoReturn bit NOT NULL,
    ShowAnswersToLearners bit NOT NULL,
    CreatedBy bigint NULL
);

CREATE TABLE LearnerAssignmentItem (
    Id bigint IDENTITY(1,1) PRIMARY KEY,
    AssignmentId bigint NOT NULL,
    LearnerId bigint NOT NULL,
    IsFinal bit NOT NULL,
    NonELearningStatus int NULL,
    FinalPoints real NULL,
    InstructorComments nvarchar(max) NOT NULL
);

CREATE TABLE AttemptItem (
    Id bigint IDENTITY(1,1) PRIMARY KEY,
    LearnerAssignmentId bigint NULL,
    CompletionStatus int NOT NULL,
    AttemptStatus int NOT NULL,
    FinishedTimestamp datetime NULL,
    StartedTimestamp datetime NULL,
    SuccessStatus int NOT NULL,
    TotalPoints real NULL
);
