/*
 * Checks that Subject.Create takes the subclass and SubType from the kind in a subject ID and
 * keeps its trailing number as ShortID.
 */
using System;
using DouBanSearch;
using Xunit;

public class SubjectTests
{
    [Theory]
    [InlineData("http://api.douban.com/book/subject/1220562", typeof(Book), SubjectType.Book, "1220562")]
    [InlineData("http://api.douban.com/music/subject/2272292", typeof(Music), SubjectType.Music, "2272292")]
    [InlineData("http://api.douban.com/movie/subject/1292052", typeof(Movie), SubjectType.Movie, "1292052")]
    public void CreateTakesTypeAndShortIdFromTheId(string id, Type type, SubjectType subType, string shortId)
    {
        Subject subject = Subject.Create(id);
        Assert.IsType(type, subject);
        Assert.Equal(subType, subject.SubType);
        // ID keeps the whole URI exactly as it was given.
        Assert.Equal(id, subject.ID);
        Assert.Equal(shortId, subject.ShortID);
    }
}
