/*
 * Holds the shared literal values of the manager UI: Turkish label, button and message texts,
 * SharePoint culture ids, command and query tokens, numeric result codes, list and field names,
 * and server-relative page paths. Every member is a compile-time const, so the C# compiler copies
 * each value into the code that uses it. Code in another assembly that reads one of the public
 * members keeps the old value until it is rebuilt. Several messages have identical text but are
 * separate members, so editing one leaves the others as they are. Many numeric members are
 * sentinels or result codes whose meaning depends on the operation that returns them.
 */
namespace BRADAVAN.RENTERO.Manager.UI
{
    /// <summary>
    /// Acts only as a holder of constants and keeps no state. Members are read through the type
    /// name, as OrganizationInfo does with Constants.ORGANIZATION_TREE__ROOT_NODE_VALUE_STRING and
    /// Constants.TEXT__ORGANIZATION_NAME.
    /// </summary>
    public class Constants
    {
        #region SP Constants
        /// <summary>
        /// Windows locale identifiers as SharePoint uses them for a site's language: 1033 is
        /// English (United States) and 1055 is Turkish.
        /// </summary>
        internal const int SP_CULTURE__ENGLISH = 1033;
        internal const int SP_CULTURE__TURKISH = 1055;
        #endregion
        #region Text Constants
        /// <summary>
        /// Member type names are kept in English, separate from the Turkish labels further down, so
        /// changing a displayed label does not change these values.
        /// </summary>
        internal const string MEMBER_TYPE_TEXT_DIRECTOR = "Director";
        internal const string MEMBER_TYPE_TEXT_INSTRUCTOR = "Instructor";
        internal const string MEMBER_TYPE_TEXT_STUDENT = "Student";
        /// <summary>
        /// Text and value of the organization tree root. The value "0" matches the id 0 that
        /// OrganizationInfo.Fill treats as no parent. That method writes this string into its
        /// hidden parent field for a top-level organization, so a later Convert.ToInt32 turns it
        /// back into 0.
        /// </summary>
        internal const string ORGANIZATION_TREE__ROOT_NODE_TEXT = "Birimler";
        internal const string ORGANIZATION_TREE__ROOT_NODE_VALUE_STRING = "0";
        /// <summary>
        /// Turkish captions for form labels. The strings contain Turkish letters such as ı, ş and
        /// ğ, so the file must be saved in an encoding that keeps them, such as UTF-8.
        /// </summary>
        internal const string TEXT__NAME = "Ad";
        internal const string TEXT__LASTNAME = "Soyad";
        internal const string TEXT__ADDRESS = "Adres";
        internal const string TEXT__USERNAME = "Kullanıcı Adı";
        internal const string TEXT__PASSWORD = "Şifre";
        internal const string TEXT__SIPADDRESS = "Sip Adresi";
        internal const string TEXT__EMAIL = "E-Posta";
        internal const string TEXT__PHONE = "Telefon";
        internal const string TEXT__ORGANIZATION = "Birim";
        internal const string TEXT__USER_DETAILS = "Kullanıcı Bilgileri";
        internal const string TEXT__DIRECTOR = "İdareci";
		internal const string TEXT__INSTRUCTOR = "Öğretmen";
        internal const string TEXT__STUDENT = "Öğrenci";
        internal const string TEXT__STUDENT_LEVEL = "Öğrenci Seviyesi";
		internal const string TEXT__ORGANIZATION_NAME = "Birim Adı";
        internal const string TEXT__COURSE_WEB_URL = "Web Adresi";
        internal const string TEXT__PARENT_ORGANIZATION = "Üst Birim";
        internal const string TEXT__CERTIFICATE_NAME = "Sertifika Adı";
        /// <summary>
        /// Holds the same text as TEXT__OFFEREDCOURSE_DESCRIPTION but is a separate member, so the
        /// two captions can diverge without affecting each other.
        /// </summary>
        internal const string TEXT__CERTIFICATE_TEXT = "Açıklama";
        internal const string BUTTON_TEXT__MANAGESTUDENTS = "Öğrenci Ekle";
        internal const string BUTTON_TEXT__MANAGEINSTRUCTORS = "Öğretmen Ekle";
		internal const string BUTTON_TEXT__MANAGECOURSES = "Ders Ekle";
        internal const string BUTTON_TEXT__SEARCH = "Ara";
        internal const string BUTTON_TEXT__SELECT = "Seç";
        internal const string BUTTON_TEXT__CREATE = "Yeni";
        internal const string BUTTON_TEXT__DELETE = "Sil";
        internal const string BUTTON_TEXT__SAVE = "Kaydet";
        internal const string BUTTON_TEXT__OK = "Tamam";
		internal const string BUTTON_TEXT__EDIT = "Düzenle";
        internal const string BUTTON_TEXT__NEXT = "İleri";
        internal const string BUTTON_TEXT__BACK = "Geri";
        internal const string BUTTON_TEXT__ORGANIZATION = "Birim";
        internal const string BUTTON_TEXT__NAME = "Adı";
        internal const string BUTTON_TEXT__LASTNAME = "Soyadı";
        internal const string BUTTON_TEXT__LEVEL = "Seviye";
        internal const string BUTTON_TEXT__CANCEL = "İptal";
        /// <summary>
        /// A generic success and failure message pair. The user-specific failure text is kept
        /// separately as USER__SAVE_UNSUCCESSFUL_MESSAGE.
        /// </summary>
        internal const string SAVE_SUCCESSFUL_MESSAGE = "Kayıt başarılı";
        internal const string SAVE_UNSUCCESSFUL_MESSAGE = "Kayıt başarısız";
        /// <summary>
        /// The square brackets are part of the string, so they are displayed as written.
        /// </summary>
        internal const string TEXT__CLICK_HERE = "[Tıklayın]";
        internal const string BUTTON_TEXT__ADDSELECTED_COURSE = "Seçili Dersi Ekle";
        internal const string TEXT__COURSE_NAME = "Ders Adı";
        internal const string TEXT__COURSE_LEVEL = "Ders Seviyesi";
        internal const string TEXT__COURSE_INFORMATION = "Ders Bilgisi";
        internal const string TEXT__COURSE_GRADE_SCHEMA = "Not Sistemi";
        /// <summary>
        /// Display texts that pair with the numeric active values below: "Açık" for 1 and "Kapalı"
        /// for 0.
        /// </summary>
        internal const string TEXT__OFFEREDCOURSE_ACTIVE = "Açık";
        internal const string TEXT__OFFEREDCOURSE_NOT_ACTIVE = "Kapalı";
        /// <summary>
        /// A three-state active flag for an offered course: 1 for yes, 0 for no and -1 when no
        /// choice has been made. The -1 keeps an unset state apart from an explicit no.
        /// </summary>
        internal const int VALUE__OFFEREDCOURSE_ACTIVE_YES = 1;
        internal const int VALUE__OFFEREDCOURSE_ACTIVE_NO = 0;
        internal const int VALUE__OFFEREDCOURSE_ACTIVE_NOT_SET = -1;
        internal const string TEXT__OFFEREDCOURSE_STATUS = "Durum";
        internal const string TEXT__OFFEREDCOURSE_STARTDATE = "Başlama Tarihi";
        internal const string TEXT__OFFEREDCOURSE_ENDDATE = "Bitiş Tarihi";
        internal const string TEXT__OFFEREDCOURSE_DESCRIPTION = "Açıklama";
        internal const string TEXT__OFFEREDCOURSE_WEBURL = "Ders Sayfası";
        internal const string TEXT__OFFEREDCOURSE_OFFEREDNAME = "Sınıf Kodu";
		/// <summary>
		/// Positions of three member types in a checkbox list, 0 to 2. Because they are indexes,
		/// they stay correct only while the list's items keep this order.
		/// </summary>
		internal const int CHECKBOXLIST_INDEX__DIRECTOR = 0;
		internal const int CHECKBOXLIST_INDEX__INSTRUCTOR = 1;
		internal const int CHECKBOXLIST_INDEX__STUDENT = 2;
        internal const string BUTTON_TEXT__OFFEREDCOURSE_NEW = "Yeni Ders Aç";
        internal const string BUTTON_TEXT__ADDSELECTED_STUDENTS = "Seçili Öğrencileri Ekle";
        internal const string BUTTON_TEXT__ADDSELECTED_INSTRUCTORS = "Seçili Öğretmenleri Ekle";
		internal const string BUTTON_TEXT__CHANGE_PASSWORD = "Şifre değiştir";
		/// <summary>
		/// Both strings are yes/no confirmation questions worded in Turkish and ending in a
		/// question mark. They are long, so the place that shows them must allow for wrapping.
		/// </summary>
		internal const string TEXT__DELETE_COURSE = "Dikkat!!! Açılan bu dersi ve bu derse ait bütün bilgileri silmek istediginizden emin misiniz?"; 
        internal const string TEXT__REMOVE_COURSE_FROM_CERTIFICATE = "Bu dersi sertifika için gereken dersler listesinden silmek istediğinizden emin misiniz?";
		#endregion
        #region Message Constants
        /// <summary>
        /// Short feedback texts, one each for failure, save, update and delete.
        /// </summary>
        internal const string MESSAGE__FEEDBACK_FAIL = "İşleminiz Yapılamadı.";
        internal const string MESSAGE__FEEDBACK_SAVE = "Kayıt Kaydedildi.";
        internal const string MESSAGE__FEEDBACK_UPDATE = "Kayıt Güncellendi.";
        internal const string MESSAGE__FEEDBACK_DELETE = "Kayıt Silindi.";
		/// <summary>
		/// These texts only report that an item is still in use by courses or people. No check is
		/// made in this class.
		/// </summary>
		internal const string MESSAGE__FEEDBACK_CANNOT_UPDATE_GRADE_SCHEMA_POINT = "Şema, bir veya birden çok ders için kullanıldığından değiştirilememektedir.";
        internal const string MESSAGE__FEEDBACK_CANNOT_DELETE_ORGANIZATION_COURSE = "Organizasyon, bir veya birden çok ders için kullanıldığından silinememektedir.";
        internal const string MESSAGE__FEEDBACK_CANNOT_DELETE_ORGANIZATION_PERSON = "Organizasyon, bir veya birden çok kişi için kullanıldığından silinememektedir.";

        /// <summary>
        /// Prompts for a title, a body and an expiry date, worded as instructions to the user.
        /// </summary>
        internal const string MESSAGE__ENTER_TITLE = "Başlık giriniz";
        internal const string MESSAGE__ENTER_BODY = "İçerik giriniz";
        internal const string MESSAGE__ENTER_EXPIRY_DATE = "Son yayın tarihini seçiniz";

		/// <summary>
		/// Two distinct confirmations: one for saving a grade schema and one for adding a new entry
		/// to it.
		/// </summary>
		internal const string MESSAGE__FEEDBACK_GRADE_SCHEMA_SAVED = "Not sistemi kaydedildi";
		internal const string MESSAGE__FEEDBACK_GRADE_SCHEMA_POINT_SAVED = "Not sistemi için yeni bir kayıt eklendi";
        #endregion
        #region Query Parameter Values
        /// <summary>
        /// Short lowercase tokens meant for a URL query string, all four distinct. Changing a value
        /// changes the URL text that carries it.
        /// </summary>
        internal const string QUERY_PARAMETER_VALUE__FAIL = "fail";
        internal const string QUERY_PARAMETER_VALUE__DELETE = "dlt";
        internal const string QUERY_PARAMETER_VALUE__SAVE = "save";
        internal const string QUERY_PARAMETER_VALUE__UPDATE = "updt";
        #endregion
        #region GridView Command  Values
		/// <summary>
		/// GridView command names. In ASP.NET a button's CommandName reaches the RowCommand event
		/// through GridViewCommandEventArgs.CommandName. Wherever one of these values is set and
		/// compared, the spelling and case must match. Grids that share a handler need distinct
		/// values.
		/// </summary>
		internal const string ROW_COMMAND_VALUE__SELECT_LEVEL = "selectLevel";
		internal const string ROW_COMMAND_VALUE__SELECT_GRADE_SCHEMA = "selectGradeSchema";
		internal const string ROW_COMMAND_VALUE__SELECT_GRADE_SCHEMA_POINT = "selectGradeSchemaPoint";
        internal const string ROW_COMMAND_VALUE__SELECT_SURVEY = "selectSurvey";
        internal const string ROW_COMMAND_VALUE__SELECT_SURVEY_VERSION = "selectSurveyVersion";
        internal const string ROW_COMMAND_VALUE__SELECT_SURVEY_QUESTION = "selectSurveyQuestion";
        internal const string ROW_COMMAND_VALUE__SELECT_SURVEY_OPTION = "selectSurveyOption";
        internal const string ROW_COMMAND_VALUE__SELECT_ASSIGNMENT = "selectAssignment";
        internal const string ROW_COMMAND_VALUE__SELECT_LIVE_CLASS = "selectLiveClass";
		internal const string ROW_COMMAND_VALUE__EDIT_LEVEL = "editLevel";
        internal const string ROW_COMMAND_VALUE__DELETE_LEVEL = "deleteLevel";
        internal const string ROW_COMMAND_VALUE__EDIT_GRADE_SCHEMA = "editGradeSchema";
		internal const string ROW_COMMAND_VALUE__DELETE_GRADE_SCHEMA = "deleteGradeSchema";
		internal const string ROW_COMMAND_VALUE__EDIT_GRADE_SCHEMA_POINT = "editGradeSchemaPoint";
        internal const string ROW_COMMAND_VALUE__DELETE_GRADE_SCHEMA_POINT = "deleteGradeSchemaPoint";
        internal const string ROW_COMMAND_VALUE__EDIT_LIVE_CLASS = "editLiveClass";
        internal const string ROW_COMMAND_VALUE__DELETE_LIVE_CLASS = "deleteLiveClass";
        /// <summary>
        /// These two are shorter than the other add and edit commands ("addInstructor",
        /// "addStudent"), but the same matching rule applies.
        /// </summary>
        internal const string ROW_COMMAND_VALUE__ADD_INSTRUCTOR_TO_COURSE = "addInstructor";
        internal const string ROW_COMMAND_VALUE__ADD_STUDENT_TO_COURSE = "addStudent";
        internal const string ROW_COMMAND_VALUE__EDIT_OFFERED_COURSE = "editOfferedCourse";
		internal const string ROW_COMMAND_VALUE__DELETE_OFFERED_COURSE = "deleteOfferedCourse";
		internal const string ROW_COMMAND_VALUE__EDIT_COURSE = "editCourse";
        internal const string ROW_COMMAND_VALUE__DELETE_COURSE = "deleteCourse";
        internal const string ROW_COMMAND_VALUE__EDIT_SURVEY = "editSurvey";
        internal const string ROW_COMMAND_VALUE__DELETE_SURVEY = "deleteSurvey";
        internal const string ROW_COMMAND_VALUE__EDIT_SURVEY_QUESTION = "editSurveyQuestion";
        internal const string ROW_COMMAND_VALUE__DELETE_SURVEY_QUESTION = "deleteSurveyQuestion";

        internal const string ROW_COMMAND_VALUE__EDIT_LIVE_CLASS_REQUEST = "editLiveClassRequest";
        internal const string ROW_COMMAND_VALUE__DELETE_LIVE_CLASS_REQUEST = "deleteLiveClassRequest";
        internal const string ROW_COMMAND_VALUE__SELECT_OFFERED_COURSE = "selectOfferedCourse";
        /// <summary>
        /// These two start with a capital letter, unlike the other command names. C# string
        /// equality is case-sensitive, so this exact casing must be kept wherever they are
        /// compared.
        /// </summary>
        internal const string ROW_COMMAND_VALUE__EDIT_CERTIFICATE = "EditCertificate";
        internal const string ROW_COMMAND_VALUE__DELETE_CERTIFICATE = "DeleteCertificate";
        #endregion
        #region Value Constants
        /// <summary>
        /// Sentinels: -1 for a failed operation and 0 for an id that refers to nothing.
        /// OrganizationInfo follows the same 0 convention, treating id 0 as a new organization and
        /// parent id 0 as no parent.
        /// </summary>
        internal const int UNSUCCESSFUL_OPERATION_VALUE = -1;
        internal const int INVALID_UNIQUE_ID_VALUE = 0;
        /// <summary>
        /// In ASP.NET, setting a GridView's SelectedIndex to -1 clears its selection, and a
        /// MultiView's ActiveViewIndex of 0 shows its first view.
        /// </summary>
        internal const int GRID_VIEW__UNSELECT_INDEX = -1;
        internal const int MULTI_VIEW__FIRST_VIEW_INDEX = 0;
        /// <summary>
        /// Popup results are carried as the plain strings "OK" and "Cancel", so comparisons must
        /// use this exact casing.
        /// </summary>
        internal const string POPUP__USER_SELECT_OK = "OK";
        internal const string POPUP__USER_SELECT_CANCEL = "Cancel";
		#endregion

		#region GRADE SCHEMA POINT
		/// <summary>
		/// Public, unlike most members here, so other assemblies compile its value in. The value -2
		/// also appears as USER__MAIL_EXISTS and
		/// CERTIFICATE___COURSE_EXIST_IN_CERTIFICATE_ERROR_VALUE, so a code only has meaning
		/// together with the operation that returned it.
		/// </summary>
		public const int GRADE_SCHEMA_POINT_COURSE_CONSTRAINT_ERROR = -2;

        /// <summary>
        /// The same insufficient-input text appears again under grade schema, level, user, live
        /// calendar, survey, certificate, course and offered course. Each copy is its own member
        /// and must be changed one by one.
        /// </summary>
        internal const string GRADE_SCHEMA_POINT__INSUFFICIENT_VALUE_STRING = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
		internal const string GRADE_SCHEMA_POINT__WRONG_INTEGER_VALUES = "Başlangıç ve bitiş değerlerine bir tamsayı giriniz";
		#endregion

		#region GRADE SCHEMA
		internal const string GRADE_SCHEMA__INSUFFICIENT_VALUE_STRING =  "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
		#endregion

		#region LEVEL
		internal const string LEVEL__INSUFFICIENT_VALUE_STRING = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
		/// <summary>
		/// A validation text for a priority field that must hold an integer.
		/// </summary>
		internal const string LEVEL__WRONG_VALUES = "Öncelik alanına bir tamsayı değeri giriniz.";
		#endregion

        #region Session parameter constants
        /// <summary>
        /// A Session key. Any page that reads or writes this Session entry must use exactly this
        /// string, dots included.
        /// </summary>
        internal const string SESSION_PARAMETER__OM_OPERATION = "OrganizationManagement.Operation";
        #endregion
        #region Active Directory Group Name Constants
        /// <summary>
        /// Directory group names as plain strings. They must match the group names as they exist in
        /// Active Directory for a group lookup by name to find them.
        /// </summary>
        internal const string ACTIVE_DIRECTORY_GROUP_NAME__STUDENT = "Students";
        internal const string ACTIVE_DIRECTORY_GROUP_NAME__DIRECTOR = "Directors";
        internal const string ACTIVE_DIRECTORY_GROUP_NAME__INSTRUCTOR = "Instructors";

        /// <summary>
        /// View indexes for the announcement manager's MultiView: 0 for LIST and 1 for INFO. Like
        /// any view index, they follow the order of views in the MultiView.
        /// </summary>
        internal const int MULTIVEIW_CONSTANT__ANNOUNCEMENT_MANAGER__LIST = 0;
        internal const int MULTIVEIW_CONSTANT__ANNOUNCEMENT_MANAGER__INFO = 1;

        #endregion
        #region OfferedCourse
        /// <summary>
        /// Titles of the SharePoint lists and libraries tied to an offered course. "Ders Wikisi"
        /// and "Ders Forumu" also appear URL-encoded in MENU_LINK__COURSE_WIKI and
        /// MENU_LINK__DISCUSSION_BOARD, where %20 stands for the space. Renaming a list here does
        /// not change those links.
        /// </summary>
        internal const string OFFERED_COURSE__MEDIA_LIBRARY_NAME = "Medya Kutuphanesi";
        internal const string OFFERED_COURSE__DOCUMENT_LIBRARY_NAME = "Ders Belgeleri";
        internal const string OFFERED_COURSE__WIKI_LIST_NAME = "Ders Wikisi";
        internal const string OFFERED_COURSE__CALENDAR_NAME = "Ders Takvimi";
        internal const string OFFERED_COURSE__FORUM_NAME = "Ders Forumu";
        #endregion
        #region USER
        /// <summary>
        /// User save result codes. The negative values give the reason a save was refused, 1 is
        /// success and 0 is failure. The _STRING members below hold the matching texts for -1 to
        /// -4.
        /// </summary>
        internal const int USER__USERNAME_EXISTS = -1; 
        internal const int USER__MAIL_EXISTS = -2; 
        internal const int USER__INSUFFICIENT_VALUE = -3;
        internal const int USER__MAIL_IS_NOT_VALID = -4;
        internal const int USER__SUCCESSFUL_SAVE = 1;
        internal const int USER__UNSUCCESSFUL_SAVE = 0;
        internal const string USER__MAIL_EXISTS_STRING = "Belirttiğiniz mail adresi ile kayıtlı kullanıcı bulunmaktadır. Lütfen farklı bir mail adresi belirtiniz.";
        internal const string USER__USERNAME_EXISTS_STRING = "Belirttiğiniz kullanıcı adı ile kayıtlı kullanıcı bulunmaktadır. Lütfen farklı bir kullanıcı adı belirtiniz.";
        internal const string USER__INSUFFICIENT_VALUE_STRING = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
        internal const string USER__MAIL_IS_NOT_VALID_STRING = "Girilen mail adresi uygun değil. Lütfen uygun bir mail adresi giriniz.";
        internal const string USER__SAVE_UNSUCCESSFUL_MESSAGE = "Kullanıcı kaydı başarısız";
        #endregion
        #region Live Calendar Event
        /// <summary>
        /// Field names on live calendar items. ID, Title, Description, EventDate and EndDate match
        /// built-in SharePoint calendar field names; the other three are not among those built-in
        /// names.
        /// </summary>
        internal const string LIVECALENDAR___IS_LIVE_CLASS = "CanliDersMi";
        internal const string LIVECALENDAR___END_DATE = "EndDate";
        internal const string LIVECALENDAR___ID = "ID";
        internal const string LIVECALENDAR___TITLE = "Title";
        internal const string LIVECALENDAR___DESCRIPTION = "Description";
        internal const string LIVECALENDAR___EVENT_DATE = "EventDate";
        /// <summary>
        /// Holds the same "EndDate" as LIVECALENDAR___END_DATE, so both names address one and the
        /// same field.
        /// </summary>
        internal const string LIVECALENDAR___DUE_DATE = "EndDate";
        internal const string LIVECALENDAR___LIVE_CLASS_LINK = "CanliDersBaglantisi";
        internal const string LIVECALENDAR___IS_REQUEST = "IstekMi";
        /// <summary>
        /// A day limit of 180, roughly six months from a given day.
        /// </summary>
        internal const int LIVECALENDAR___NEXT_LIVE_CLASS_DAY_LIMIT = 180;
        internal const string LIVECALENDAR___INSUFFICIENT_VALUE_STRING = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
        #endregion LiveCalendarEvent
        #region LiveClass
        /// <summary>
        /// These texts begin with a space because they are suffixes, meant to follow a value placed
        /// directly in front of them. For example, the day limit 180 followed by this text forms
        /// the full sentence.
        /// </summary>
        internal const string LIVE_CLASS__NO_LIVE_CLASS_FOUND = " gün içinde canlı ders bulunmamaktadır.";
        internal const string LIVE_CLASS__NO_LIVE_CLASS_REQUEST_FOUND = "Canlı ders talebi bulunmamaktadır.";
        internal const string LIVE_CLASS__NO_LIVE_CLASS_TILL_FOUND = " e kadar canlı ders bulunmamaktadır.";
        internal const string COURSE_LIVE_CLASS__NO_LIVE_CLASS_FOUND = "Bu ders için canlı ders bulunmamaktadır.";
        internal const string COURSE_LIVE_CLASS__NO_LIVE_CLASS_REQUEST_FOUND = "Bu ders için canlı ders talebiniz bulunmamaktadır.";
        internal const string COURSE_LIVE_CLASS__OCS_ERROR = "OCS ile iletişim veya OCS üzerinde yeni bir toplantı yaratma sırasında hata oluştu";
        internal const string LIVE_CLASS__LIVE_CLASS_REJECTED = "Ders talebi reddedildi.";
        internal const string LIVE_CLASS__LIVE_CLASS_ACCEPTED = "Ders talebi kabul edildi.";
        /// <summary>
        /// Bounds for building time choices. With a 5-minute step below 60 there are 12 minute
        /// values per hour (0, 5 up to 55). Used as exclusive limits, 24 gives hours 0 to 23.
        /// </summary>
        internal const int CALENDAR_TIME__MAX_HOUR = 24;
        internal const int CALENDAR_TIME__MAX_MINUTE = 60;
        internal const int CALENDAR_TIME__MINUTE_INTERVAL = 5;
        #endregion
        #region LearningActivity

        /// <summary>
        /// The export button caption.
        /// </summary>
        internal const string BUTTON_TEXT_EXPORT = "Seçili formatta kaydet";
        #endregion
        #region Student main page
        /// <summary>
        /// A due-day window of 7 for the student page. It is kept apart from the instructor page's
        /// 7 so each window can change alone.
        /// </summary>
        internal const int STUDENT_PAGE__DUE_DAY_LIMIT = 7;
        internal const string STUDENT_PAGE___WEB_DOES_NOT_EXIST = "Ödevin verildiği web bulunmamaktadır";
        #endregion
        #region Instructor main page
        internal const int INSTRUCTOR_PAGE__DUE_DAY_LIMIT = 7;
        #endregion
        #region MemberOfferedCourses.aspx
        /// <summary>
        /// Guidance and empty-state texts for the member offered courses page.
        /// </summary>
        internal const string MEMBER_OFFERED_COURSES__SELECT_OFFERED_COURSE_TEXT = "Kayıtlı olduğunuz dersler ile ilgili işlem yapabilmek için bir ders seçiniz..";
        internal const string MEMBER_OFFERED_COURSES__USER_DOES_NOT_HAVE_ANY_OFFERED_COURSE_TEXT = "Kayıtlı olduğunuz ders bulunmamaktadır";
        #endregion
        #region Survey
        #region Table Column Name Constants
        /// <summary>
        /// Public column names for survey DataTables. "ID" and "TITLE" recur with the same values
        /// in the SURVEY_DATA_TABLE__ and SURVEY_QUESTIONS_DATA_TABLE__ members, so tables built
        /// from either set share those column names.
        /// </summary>
        public const string DATA_TABLE_COLUMN_NAME__ID = "ID";
        public const string DATA_TABLE_COLUMN_NAME__SOURCE = "SOURCE";
        public const string DATA_TABLE_COLUMN_NAME__TITLE = "TITLE";
        public const string DATA_TABLE_COLUMN_NAME__CREATION_DATE = "CREATIONDATE";
        #endregion
        #region Survey Data Table
        internal const string SURVEY_DATA_TABLE__TITLE_COLUMN = "TITLE";
        internal const string SURVEY_DATA_TABLE__DESCRIPTION_COLUMN = "DESCRIPTION";
        /// <summary>
        /// The GUID column is named "ID", the same name as DATA_TABLE_COLUMN_NAME__ID.
        /// </summary>
        internal const string SURVEY_DATA_TABLE__GUID_COLUMN = "ID";
        internal const string SURVEY_DATA_TABLE__LIST_URL = "URL";
        #endregion
        #region Survey Questions Data Table
        internal const string SURVEY_QUESTIONS_DATA_TABLE__TITLE_COLUMN = "TITLE";
        internal const string SURVEY_QUESTIONS_DATA_TABLE__GUID_COLUMN = "ID";
        #endregion
        #region Text Constants
        internal const string SURVEY_TEXT__TITLE = "Anket Adı";
        internal const string SURVEY_TEXT__DESCRIPTION = "Açıklama";
        internal const string SURVEY__INSUFFICIENT_VALUE_STRING = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
        internal const string SURVEY_TEXT__QUESTION_NAME = "Soruyu Giriniz";
        internal const string SURVEY_TEXT__QUESTION_OPTIONS = "Şıkları Giriniz";
        internal const string SURVEY_TEXT__QUESTION_REQIRED = "Zorunlu Mu?";
        internal const string SURVEY_TEXT__QUESTION_TEXT = "Sorunuzu buraya yazın...";
        /// <summary>
        /// The placeholder is three lines separated by \n, one sample option per line, which
        /// matches entering one option per line.
        /// </summary>
        internal const string SURVEY_TEXT__QUESTION_OPTIONS_TEXT = "1. Seçeneği Girin\n2. Seçeneği Girin\n3. Seçeneği Girin";
        internal const string SURVEY_TEXT__NO_SURVEY_FOUND = "Şu anda cevaplamanız istenen anket bulunmamaktadır.";
        #endregion
        #endregion
        #region StudentActivity
        /// <summary>
        /// Captions for due-date choices, from one day up to one month.
        /// </summary>
        internal const string STUDENT_ACTIVITY___SET_DUE_DATE = "Gün seç";
        internal const string STUDENT_ACTIVITY___ONE_DAY = "1 gün";
        internal const string STUDENT_ACTIVITY___THREE_DAY = "3 gün";
        internal const string STUDENT_ACTIVITY___ONE_WEEK = "1 hafta";
        internal const string STUDENT_ACTIVITY___ONE_MONTH = "1 ay";
        #endregion
        #region Certificate
        /// <summary>
        /// Certificate texts. The value -2 marks a course that is already required by the
        /// certificate, and the string below it is its message.
        /// </summary>
        internal const string CERTIFICATE___SELECT_COURSE_ERROR = "Lütfen en az 1 ders seçip kaydet tuşuna basınız";
        internal const int CERTIFICATE___COURSE_EXIST_IN_CERTIFICATE_ERROR_VALUE = -2;
        internal const string CERTIFICATE___COURSE_EXIST_IN_CERTIFICATE_ERROR_STRING = "Ders sertifika için gereken derslerde kayıtlı bulunmaktadır.";
        internal const string CERTIFICATE__INSUFFICIENT_VALUE_STRING = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
        #endregion
        #region Require coloring
        /// <summary>
        /// CSS class names given as plain color words. The stylesheet must define classes with
        /// these exact names for the coloring to show.
        /// </summary>
        internal const string CSS_CLASS__WARNING = "yellow";
        internal const string CSS_CLASS__ERROR = "red";
        internal const string CSS_CLASS__SUCCESS = "green";
        #endregion
        #region Course
        internal const string COURSE__INSUFFICIENT_VALUE_STRING = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
        #endregion
        #region OfferedCourse
        internal const string OFFERED_COURSE__INSUFFICIENT_VALUE_STRING = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
        #endregion
        #region OfferedCourseUser
        /// <summary>
        /// Search and assignment feedback for offered course users. Each success text has a _FAIL
        /// partner.
        /// </summary>
        internal const string OFFERED_COURSE_INSTRUCTOR__NO_SEARCH_RESULT_MESSAGE = "Aradığınız kriterlerde öğretmen bulunmamaktadır.";
        internal const string OFFERED_COURSE_STUDENT__NO_SEARCH_RESULT_MESSAGE = "Aradığınız kriterlerde öğrenci bulunmamaktadır.";
        internal const string OFFERED_COURSE_INSTRUCTOR__NO_INSTRUCTOR_SELECTED_MESSAGE = "Lütfen dersten silmek için öğretmen seçiniz";
        internal const string OFFERED_COURSE_STUDENT__NO_STUDENT_SELECTED_MESSAGE = "Lütfen dersten silmek için öğrenci seçiniz";
        internal const string OFFERED_COURSE_INSTRUCTOR__ASSIGNED = "Öğretmen derse atandı";
        internal const string OFFERED_COURSE_INSTRUCTOR__ASSIGNED_FAIL = "Öğretmen ataması başarısız";
        internal const string OFFERED_COURSE_INSTRUCTOR__REMOVED = "Öğretmen dersten alındı";
        internal const string OFFERED_COURSE_INSTRUCTOR__REMOVED_FAIL = "Öğretmenin dersten alınması başarısız";
        internal const string OFFERED_COURSE_STUDENT__ASSIGNED = "Öğrenci derse eklendi";
        internal const string OFFERED_COURSE_STUDENT__ASSIGNED_FAIL = "Öğrenci derse eklenemedi";
        internal const string OFFERED_COURSE_STUDENT__REMOVED = "Öğrenci dersten silindi";
        internal const string OFFERED_COURSE_STUDENT__REMOVED_FAIL = "Öğrenci dersten silinemedi";
        /// <summary>
        /// Its text is identical to OFFERED_COURSE_STUDENT__NO_STUDENT_SELECTED_MESSAGE.
        /// </summary>
        internal const string OFFERED_COURSE_STUDENT__ASSIGNED_TO_OFFERED_COURSE = "Lütfen dersten silmek için öğrenci seçiniz";
        #endregion
        #region OfferedCourses.aspx
        /// <summary>
        /// An empty-state text for an offered course list.
        /// </summary>
        internal const string OFFERED_COURSE_LIST__NO_OFFERED_COURSE_MESSAGE = "Ders için tanımlı sınıf bulunmamaktadır.";
        #endregion
        #region InstructorAssignment.aspx
        internal const string INSTRUCTOR_ASSIGNMENT__SELECT_OFFERED_COURSE_TEXT = "Bir sınıf seçerek, o sınıfın notlarını görebilirsiniz.";
        /// <summary>
        /// Instructor and student no-assignment texts are identical suffixes with a leading space,
        /// meant to follow a date.
        /// </summary>
        internal const string INSTRUCTOR_ASSIGNMENT__NO_ASSIGNMENT_TEXT = " e kadar ödev bulunmamaktadır.";
        #endregion
        #region StudentAssignment.aspx
        internal const string STUDENT_ASSIGNMENT__NO_ASSIGNMENT_TEXT = " e kadar ödev bulunmamaktadır.";
        #endregion
        #region OfferedCourseAssignments.aspx
        internal const string OFFERED_COURSE_ASSIGNMENT__NO_ASSIGNMENT_TEXT = "Sınıf için kayıtlı ödev bulunmamaktadır.";
        #endregion
        #region Announcements.aspx
        /// <summary>
        /// Also a suffix with a leading space, meant to follow a date or value.
        /// </summary>
        internal const string ANNOUNCEMENT__NO_ANNOUNCEMENT_TEXT = " den itibaren duyuru bulunmamaktadır.";
        #endregion
        #region StudentOfferedCourses.aspx
        internal const string STUDENT_OFFERED_COURSES__NO_COURSE_TEXT = "Öğrenci olarak bir sınıfa kayıtlı bulunmamaktasınız.";
        #endregion
		#region MenuLinks
		/// <summary>
		/// Server-relative paths that start with "/", so they resolve from the site root rather
		/// than the current page.
		/// </summary>
		internal const string MENU_LINK__ANNOUNCEMENT = "/Sayfalar/GenelDuyurular.aspx";
		internal const string MENU_LINK__MULTIMEDIA = "/Sayfalar/MultiMedya.aspx";
		internal const string MENU_LINK__NOTES = "/Sayfalar/Notlar.aspx";
		internal const string MENU_LINK__CREATE_SITE = "/Sayfalar/SiteOlustur.aspx";
		internal const string MENU_LINK__OFFERED_COURSE_CALENDAR = "/Sayfalar/DersTakvimi.aspx";
        internal const string MENU_LINK__ACADEMIC_CALENDAR = "/Sayfalar/AkademikTakvim.aspx";
        internal const string MENU_LINK__WHAT_IS_RENTERO_URL = "/Sayfalar/RenteroNedir.aspx";
        /// <summary>
        /// These two point at list or library folders instead of pages, with %20 encoding the space
        /// in each folder name.
        /// </summary>
        internal const string MENU_LINK__COURSE_WIKI = "/Ders%20Wikisi/";
        internal const string MENU_LINK__ASSIGNMENTS = "/Sayfalar/Odevler.aspx";
        internal const string MENU_LINK__SHARED_DOCUMENTS = "/Sayfalar/PaylasilanBelgeler.aspx";
        internal const string MENU_LINK__LIVE_COURSE_MANAGEMENT = "/Sayfalar/CanliDersYonetimi.aspx";
        internal const string MENU_LINK__DISCUSSION_BOARD = "/Lists/Ders%20Forumu/";
        internal const string MENU_LINK__COURSE_MATERIALS = "/Sayfalar/Materyaller.aspx";
        internal const string MENU_LINK__LIVE_CLASS_WARNING = "/Sayfalar/CanliDersUyari.aspx";
        internal const string MENU_LINK__OFFERED_COURSE_INFORMATION = "/Sayfalar/DersBilgisi.aspx";
        internal const string MENU_LINK__OFFERED_COURSE_ASSIGNMENTS = "/Sayfalar/OdevDurumlari.aspx";
        internal const string MENU_LINK__LIVE_COURSE_REQUEST = "/Sayfalar/CanliDersIstek.aspx";
        /// <summary>
        /// Bare file names with no leading slash. As URLs they resolve against the current page's
        /// folder.
        /// </summary>
        internal const string MENU_LINK__LIVE_CLASS_WARNING_PAGE = "CanliDersUyari.aspx";
        internal const string MENU_LINK__DEFAULT_PAGE = "default.aspx";
        #endregion MenuLinks
		#region InstructorAssignment
		/// <summary>
		/// The column header for a combined name and last name.
		/// </summary>
		internal const string TEXT_NAME_LASTNAME = "Adı Soyadı";
		#endregion

		#region BUTTON TEXTS
		/// <summary>
		/// Has the same text as BUTTON_TEXT__CREATE, so both captions read the same.
		/// </summary>
		internal const string BUTTON_TEXT__CLEAR = "Yeni";
		#endregion
    }

}
