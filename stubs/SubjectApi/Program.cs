// Stand-in for the subject API (http://api.douban.com/...) that the app's RestUri and subject ids
// name, which can't be reached from here. It serves Atom feeds and entries made from data.xml
// beside it, and is reached as the app's HTTP proxy, so the requests keep their URLs:
//   dotnet run --project stubs/SubjectApi --urls http://127.0.0.1:PORT
using System.Xml.Linq;
using Microsoft.AspNetCore.Mvc;

XNamespace atom = "http://www.w3.org/2005/Atom";
XNamespace db = "http://www.douban.com/xmlns/";
XElement data = XElement.Load(Path.Combine(AppContext.BaseDirectory, "data.xml"));
string SubjectId(string kind, string id) => $"http://api.douban.com/{kind}/subject/{id}";
IResult Atom(XElement xml) => Results.Content(xml.ToString(), "application/atom+xml; charset=utf-8");
IResult Feed(IEnumerable<XElement> entries) => Atom(new XElement(atom + "feed", data.Attributes(), entries));

WebApplication app = WebApplication.Create(args);

// A kind's subjects whose title or a tag name contains the keyword.
app.MapGet("/{kind}/subjects", (string kind, string tag, [FromQuery(Name = "max-results")] int max) =>
    Feed(data.Elements(atom + "entry")
        .Where(e => e.Element(atom + "id")!.Value.StartsWith(SubjectId(kind, "")))
        .Where(e => e.Element(atom + "title")!.Value.Contains(tag, StringComparison.OrdinalIgnoreCase)
            || e.Elements(db + "tag").Any(t => t.Attribute("name")!.Value.Contains(tag, StringComparison.OrdinalIgnoreCase)))
        .Take(max)));

app.MapGet("/{kind}/subject/{id}", (string kind, string id) =>
{
    XElement? entry = data.Elements(atom + "entry").FirstOrDefault(e => e.Element(atom + "id")!.Value == SubjectId(kind, id));
    return entry == null ? Results.NotFound() : Atom(entry);
});

// A subject's reviews, newest published first.
app.MapGet("/{kind}/subject/{id}/reviews", (string kind, string id, [FromQuery(Name = "max-results")] int max) =>
    Feed(data.Elements(atom + "entry")
        .Where(e => (string?)e.Element(db + "subject") == SubjectId(kind, id))
        .OrderByDescending(e => DateTimeOffset.Parse(e.Element(atom + "published")!.Value))
        .Take(max)));

app.Run();
