/*
 * Runs each app job against the SubjectApi server that the fixture starts.
 * WebRequest.DefaultWebProxy sends the api.douban.com URLs either to that server or to a port with
 * no listener. Each test starts from an empty store and a new App, with both counts set to 2, and
 * waits through a MessageLoop. True means the callback came; false means nothing arrived in the
 * given seconds. Switching to the unreachable proxy shows which answers come from the isolated
 * store.
 */
using System;
using System.Collections.Specialized;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Threading;
using DouBanSearch;
using DouBanSearch.Example;
using Xunit;

// Tests share App.AppConfig, the proxy and the isolated store.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of the app through the subject API stand-in, as App and the pages join the classes.
public class JobTests : IClassFixture<SubjectApiServer>
{
    private readonly SubjectApiServer server;
    private readonly MessageLoop loop = new MessageLoop();

    public JobTests(SubjectApiServer server)
    {
        this.server = server;
        // Deletes the whole store, cached answers and Config.xml alike, so no test sees another
        // test's stored data.
        IsolatedStorageFile.GetUserStoreForApplication().Remove();
        // App's constructor sets App.AppConfig, which the next lines change; with the store gone
        // it starts from the defaults.
        new App();
        App.AppConfig.MaxSearchResultsCount = 2;
        App.AppConfig.MaxReviewsCount = 2;
        // Reset in every constructor, because some tests switch to Unreachable.
        WebRequest.DefaultWebProxy = server.Proxy;
    }

    // Starts a load and runs the phone's UI loop until the list is refilled or the seconds pass.
    private bool Refilled(INotifyCollectionChanged list, Action load, int seconds = 10)
    {
        // The flag is subscribed and the context set before load(), so an answer read from the
        // store during load() still counts.
        bool refilled = false;
        list.CollectionChanged += delegate { refilled = true; };
        // The context belongs to the thread, so it is set on the thread that then runs the loop.
        SynchronizationContext.SetSynchronizationContext(loop);
        load();
        return loop.RunUntil(() => refilled, seconds);
    }

    private bool Loaded(Subject subject, bool isRefresh, int seconds = 10)
    {
        bool loaded = false;
        subject.OnLoadSubjectCompleted += delegate { loaded = true; };
        SynchronizationContext.SetSynchronizationContext(loop);
        subject.LoadSubject(isRefresh);
        return loop.RunUntil(() => loaded, seconds);
    }

    [Theory]
    [InlineData("book", "小说", typeof(Book), "1001", "1002")]
    [InlineData("music", "流行", typeof(Music), "2001", "2002")]
    [InlineData("movie", "经典", typeof(Movie), "3001", "3002")]
    // A reserved character in the keyword stays part of the tag.
    [InlineData("book", "C++", typeof(Book), "1003")]
    public void SearchFindsTheTabsMatchingSubjects(string tab, string keyword, Type type, params string[] shortIds)
    {
        Subjects subjects = tab == "book" ? new Books() : tab == "music" ? new Musics() : new Movies();
        subjects.Keyword = keyword;
        Assert.True(Refilled(subjects.SubjectList, () => subjects.SearchKeyword(false)));
        // Full IDs are compared in order, so both the server's order and the count are checked.
        Assert.Equal(shortIds.Select(id => $"http://api.douban.com/{tab}/subject/{id}"), subjects.SubjectList.Select(s => s.ID));
        Assert.All(subjects.SubjectList, s => Assert.IsType(type, s));
    }

    [Fact]
    public void RefreshRefillsTheListAndStoresItForTheNextSearch()
    {
        Books books = new Books { Keyword = "小说" };
        Assert.True(Refilled(books.SubjectList, () => books.SearchKeyword(true)));
        // The second refresh must fire CollectionChanged again, which shows the list is refilled
        // each time.
        Assert.True(Refilled(books.SubjectList, () => books.SearchKeyword(true)));
        Assert.Equal(2, books.SubjectList.Count);

        // From here no request reaches the server, so this search with false must be answered by
        // what the refreshes stored.
        WebRequest.DefaultWebProxy = server.Unreachable;
        Books again = new Books { Keyword = "小说" };
        Assert.True(Refilled(again.SubjectList, () => again.SearchKeyword(false)));
        Assert.Equal(books.SubjectList.Select(s => s.ID), again.SubjectList.Select(s => s.ID));
        // The whole URI is the key: another count has nothing stored.
        App.AppConfig.MaxSearchResultsCount = 1;
        // A count of 1 changes the URI and so the stored file's name; nothing calls back, and the
        // 2-second wait returns false.
        Assert.False(Refilled(again.SubjectList, () => again.SearchKeyword(false), 2));
    }

    [Fact]
    public void DetailLoadsTheFieldsOfEachKind()
    {
        Book book = (Book)Subject.Create("http://api.douban.com/book/subject/1003");
        Assert.True(Loaded(book, false));
        Assert.Equal("算法导论", book.Title);
        Assert.Equal(new[] { "Thomas H. Cormen", "Charles E. Leiserson" }, book.Authors);
        Assert.Equal(new[] { "殷建平", "徐云" }, book.Translators);
        Assert.Equal("[128.00]", book.Price);
        Assert.Equal("机械工业出版社", book.Publisher);

        Movie movie = (Movie)Subject.Create("http://api.douban.com/movie/subject/3001");
        Assert.True(Loaded(movie, false));
        Assert.Equal("陈凯歌", movie.Director);
        Assert.Equal(new[] { "张国荣", "张丰毅", "巩俐" }, movie.Casts);

        Subject music = Subject.Create("http://api.douban.com/music/subject/2002");
        Assert.True(Loaded(music, false));
        Assert.Equal(new[] { "莫文蔚", "张洪量" }, music.Authors);
    }

    [Fact]
    public void DetailIsReadFromTheStoreAndRefreshedFromTheNetwork()
    {
        string id = "http://api.douban.com/movie/subject/3002";
        // With an empty store this first load downloads the entry and stores it. The offline load
        // below must come from that copy.
        Assert.True(Loaded(Subject.Create(id), false));
        WebRequest.DefaultWebProxy = server.Unreachable;
        Movie movie = (Movie)Subject.Create(id);
        Assert.True(Loaded(movie, false));
        Assert.Equal("刘镇伟", movie.Director);
        // A refresh asks the network, which doesn't answer.
        Assert.False(Loaded(movie, true, 2));
    }

    [Fact]
    public void UnknownSubjectLoadsAndStoresNothing()
    {
        string id = "http://api.douban.com/book/subject/9999";
        // The server answers 404 for an unknown id, so DataAccess calls nothing and stores
        // nothing, and the offline retry fails too.
        Assert.False(Loaded(Subject.Create(id), false, 2));
        WebRequest.DefaultWebProxy = server.Unreachable;
        Assert.False(Loaded(Subject.Create(id), false, 2));
    }

    [Fact]
    public void ReviewsAreNewestFirstWithAuthorLinksByRel()
    {
        Reviews reviews = new Reviews("http://api.douban.com/book/subject/1001");
        Assert.True(Refilled(reviews.ReviewList, reviews.LoadReviews));
        Assert.Equal(new[] { "最朴素的文字", "活下去" }, reviews.ReviewList.Select(r => r.Title));
        // Index 1 holds the older of the two reviews.
        Review review = reviews.ReviewList[1];
        Assert.Equal("阿明", review.AuthorName);
        Assert.Equal("http://api.douban.com/people/601", review.AuthorApiUri);
        Assert.Equal("http://www.douban.com/people/601/", review.AuthorPageUri);
        Assert.Equal("http://img.douban.com/icon/u601.jpg", review.AuthorHeadUri);
    }
}
