-- RENTERO database: the tables the managers in src/DAL read and write.
CREATE TABLE Level (
    Id int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(255) NOT NULL,
    Priority int NOT NULL,
    Deleted bit NOT NULL DEFAULT 0,
    Created datetime NULL,
    CreatedBy int NULL,
    Changed datetime NULL,
    ChangedBy int NULL
);

CREATE TABLE GradeSchema (
    Id int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(255) NOT NULL,
    PassingGrade real NULL,
    Deleted bit NOT NULL DEFAULT 0,
    Created datetime NULL,
    CreatedBy int NULL,
    Changed datetime NULL,
    ChangedBy int NULL
);

CREATE TABLE GradeSchemaPoint (
    Id int IDENTITY(1,1) PRIMARY KEY,
    GradeSchemaId int NOT NULL,
    Value nvarchar(50) NOT NULL,
    StartPoint int NOT NULL,
    EndPoint int NOT NULL
);

CREATE TABLE Course (
    Id int IDENTITY(1,1) PRIMARY KEY,
    GradeSchemaId int NULL,
    OrganizationId int NULL,
    Name nvarchar(255) NULL,
    Information nvarchar(max) NULL,
    LevelId int NULL,
    WebUrl nvarchar(255) NULL
);

CREATE TABLE Certificate (
    Id int IDENTITY(1,1) PRIMARY KEY,
    Title nvarchar(255) NOT NULL,
    [Text] nvarchar(max) NULL
);

CREATE TABLE CertificateCourse (
    CertificateId int NOT NULL,
    CourseId int NOT NULL
);

CREATE TABLE OfferedCourse (
    Id int IDENTITY(1,1) PRIMARY KEY,
    CourseId int NOT NULL,
    OfferedName nvarchar(255) NULL,
    Description nvarchar(max) NULL,
    StartDate datetime NOT NULL,
    EndDate datetime NULL,
    IsActive int NOT NULL,
    WebUrl nvarchar(255) NULL,
    SPWebGuid uniqueidentifier NULL
);

CREATE TABLE OfferedCourseStudent (
    OfferedCourseId int NOT NULL,
    PersonId int NOT NULL
);

CREATE TABLE OfferedCourseInstructor (
    OfferedCourseId int NOT NULL,
    PersonId int NOT NULL
);

CREATE TABLE Organization (
    Id int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(255) NOT NULL,
    ParentOrganizationId int NOT NULL DEFAULT 0
);

CREATE TABLE Person (
    Id int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(255) NULL,
    LastName nvarchar(255) NULL,
    UserName nvarchar(255) NULL,
    Email nvarchar(255) NULL,
    Address nvarchar(1000) NULL,
    PhoneNo nvarchar(50) NULL,
    OrganizationId int NULL,
    SecurityId nvarchar(255) NULL,
    SipAddress nvarchar(255) NULL,
    Deleted bit NOT NULL DEFAULT 0,
    Created datetime NULL,
    Changed datetime NULL
);

-- roles: a row with the person's Id
CREATE TABLE Director (
    PersonId int NOT NULL PRIMARY KEY
);

CREATE TABLE Instructor (
    PersonId int NOT NULL PRIMARY KEY
);

CREATE TABLE Student (
    PersonId int NOT NULL PRIMARY KEY,
    LevelId int NOT NULL
);

-- the first director: the directory's administrator account (web.config ADUsername)
INSERT INTO Person (Name, LastName, UserName, Email, SecurityId, SipAddress)
VALUES (N'Yönetici', N'', 'yonetici', 'yonetici@rentero.local', 'S-1-5-21-2009152637-1409208714-3350267451-1101', 'sip:yonetici@rentero.local');
INSERT INTO Director (PersonId) VALUES (1);

CREATE TABLE AssignmentGradeWeights (
    Id int IDENTITY(1,1) PRIMARY KEY,
    AssignmentItemId int NOT NULL,
    Weight real NOT NULL
);

CREATE TABLE Exception (
    Id int IDENTITY(1,1) PRIMARY KEY,
    [Time] datetime NOT NULL,
    [Type] nvarchar(512) NOT NULL,
    Method nvarchar(512) NOT NULL,
    ParentPage nvarchar(512) NULL,
    ParentUserControl nvarchar(512) NULL,
    ParentCodeBlock nvarchar(512) NULL,
    UserName nvarchar(256) NULL,
    [Message] nvarchar(max) NULL
);
