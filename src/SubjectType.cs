namespace DouBanSearch
{
    /// <summary>
    /// The kind of a subject, taken from its ID by Subject.Create.
    /// </summary>
    public enum SubjectType
    {
        Book,//图书
        Music,//音乐
        Movie//电影
    }
}
