namespace BRADAVAN.RENTERO.Manager.DAL.Helpers
{
    /// <summary>
    /// A document of a class's contents library.
    /// </summary>
    public class CourseContentItem
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
    }
}
