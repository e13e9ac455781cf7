/*
 * Runs the app's search, detail and review steps from a console. A MessageLoop is installed as the
 * synchronization context, so the WebClient completions are queued and run on the main thread
 * while it waits. Main searches the chosen tab, prints the hits, loads the first hit's details and
 * then its reviews. For each step it subscribes a flag before starting the load, then lets
 * Answered pump the loop for up to WaitSeconds. Exit code 0 means it finished (with or without
 * hits), 1 means a step got no answer, and 2 means the arguments were bad.
 */
using System;
using System.Collections.Specialized;
using System.Threading;

namespace DouBanSearch.Example
{
    /// <summary>
    /// Does the phone's part off the phone: starts App, searches one tab as MainPage does, opens
    /// the first result as DetailPage does and loads its reviews.
    /// </summary>
    public class Program
    {
        //每个应答等待的秒数
        private const int WaitSeconds = 5;

        public static int Main(string[] args)
        {
            // Exactly two arguments, and the tab must be one of the three lowercase names; "Book"
            // or an extra argument gets the usage text.
            if (args.Length != 2 || Array.IndexOf(new string[] { "book", "music", "movie" }, args[0]) < 0)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- book|music|movie KEYWORD");
                return 2;
            }
            MessageLoop loop = new MessageLoop();
            // This must happen before any load starts, so the completions WebClient posts land in
            // this loop's queue.
            SynchronizationContext.SetSynchronizationContext(loop);
            //像手机一样启动应用
            new App();

            //MainPage的搜索按钮
            Subjects subjects = args[0] == "book" ? new Books() : args[0] == "music" ? (Subjects)new Musics() : new Movies();
            subjects.Keyword = args[1];
            // Subscribed before SearchKeyword, because an answer read from the store can refill
            // the list during the call itself; RunUntil checks the flag first and then returns at
            // once.
            Func<bool> searched = Filled(subjects.SubjectList);
            // As JobTests shows, false lets a stored copy of the same search answer without the
            // network.
            subjects.SearchKeyword(false);
            if (!Answered(loop, searched, "search"))
            {
                return 1;
            }
            Console.WriteLine("{0} found:", subjects.SubjectList.Count);
            foreach (Subject found in subjects.SubjectList)
            {
                Console.WriteLine("  {0}  {1}", found.Title, found.Rating.Average);
            }
            // No hits is not a failure: after printing "0 found:" the run ends with 0.
            if (subjects.SubjectList.Count == 0)
            {
                return 0;
            }

            //DetailPage加载
            Subject subject = Subject.Create(subjects.SubjectList[0].ID);
            // Set inside the completion event and subscribed before LoadSubject, for the same
            // reason as Filled.
            bool loaded = false;
            subject.OnLoadSubjectCompleted += delegate { loaded = true; };
            subject.LoadSubject(false);
            if (!Answered(loop, () => loaded, "detail"))
            {
                return 1;
            }
            PrintSubject(subject);

            //DetailPage的刷新评论
            Reviews reviews = new Reviews(subject.ID);
            Func<bool> reviewed = Filled(reviews.ReviewList);
            reviews.LoadReviews();
            if (!Answered(loop, reviewed, "reviews"))
            {
                return 1;
            }
            Console.WriteLine("{0} reviews:", reviews.ReviewList.Count);
            foreach (Review review in reviews.ReviewList)
            {
                Console.WriteLine("  {0} ({1})", review.Title, review.AuthorName);
                Console.WriteLine("    {0}", review.Summary);
            }
            return 0;
        }

        //列表被重新填充后成立
        private static Func<bool> Filled(INotifyCollectionChanged list)
        {
            // Any change, even the first Clear of a refill, sets the flag. RunUntil only checks it
            // between whole callbacks, so the list is read after the callback that filled it has
            // finished.
            bool filled = false;
            list.CollectionChanged += delegate { filled = true; };
            return () => filled;
        }

        //等待应答，没有应答时说明
        private static bool Answered(MessageLoop loop, Func<bool> done, string what)
        {
            // A failed download calls nothing back, so its step ends here as a timeout.
            if (loop.RunUntil(done, WaitSeconds))
            {
                return true;
            }
            Console.WriteLine("No answer to the {0} came within {1} seconds.", what, WaitSeconds);
            return false;
        }

        //打印DetailPage为该类型显示的字段
        private static void PrintSubject(Subject subject)
        {
            Console.WriteLine("{0} ({1})", subject.Title, subject.SubType);
            Console.WriteLine("  image: {0}", subject.ImageUri);
            // Music needs no cast, because its singers are already in the base Authors list.
            switch (subject.SubType)
            {
                case SubjectType.Book:
                    Book book = (Book)subject;
                    Console.WriteLine("  authors: {0}", string.Join("/", book.Authors));
                    Console.WriteLine("  publisher: {0}", book.Publisher);
                    Console.WriteLine("  pubdate: {0}", book.PubDate);
                    Console.WriteLine("  price: {0}", book.Price);
                    break;
                case SubjectType.Music:
                    Console.WriteLine("  authors: {0}", string.Join("/", subject.Authors));
                    break;
                case SubjectType.Movie:
                    Movie movie = (Movie)subject;
                    Console.WriteLine("  director: {0}", movie.Director);
                    Console.WriteLine("  casts: {0}", string.Join("/", movie.Casts));
                    Console.WriteLine("  year: {0}", movie.Year);
                    break;
            }
            Console.WriteLine("  rating: {0}", subject.Rating.Average);
            Console.WriteLine("  summary: {0}", subject.Summary);
        }
    }
}
