using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using OE_BLL;
using OE_DAL;
using OE_DBUtility;
using OE_Model;
using Xunit;

[Collection("servers")]
public class ManagerTests
{
    /// <summary>
    /// Each test instance logs in its own administrator browser.
    /// </summary>
    private readonly Browser admin = AdminTests.LogIn();

    public static string Unique(string prefix)
    {
        // Eight hex characters make names unique enough that name filters catch only this test's
        // rows.
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    public static Guid AddGrade(string name, int sort = 1)
    {
        SOLLAZO_Grade_Model grade = new SOLLAZO_Grade_Model { g_id = Guid.NewGuid(), g_name = name, g_sort = sort, g_cdate = DateTime.Now, g_udate = DateTime.Now };
        Assert.True(new SOLLAZO_Grade_BLL().Add(grade));
        return grade.g_id;
    }

    public static Guid AddTeam(Guid grade, string name, int sort = 1)
    {
        SOLLAZO_Team_Model team = new SOLLAZO_Team_Model { tm_id = Guid.NewGuid(), tm_gid = grade, tm_name = name, tm_sort = sort, tm_cdate = DateTime.Now, tm_udate = DateTime.Now };
        Assert.True(new SOLLAZO_Team_BLL().Add(team));
        return team.tm_id;
    }

    public static Guid AddBook(Guid team, string name, int sort = 1)
    {
        SOLLAZO_Book_Model book = new SOLLAZO_Book_Model { b_id = Guid.NewGuid(), b_tid = team, b_name = name, b_sort = sort, b_cdate = DateTime.Now, b_udate = DateTime.Now };
        Assert.True(new SOLLAZO_Book_BLL().Add(book));
        return book.b_id;
    }

    public static Guid AddTestUser(string name, string user, string password)
    {
        SOLLAZO_TestUser_Model testUser = new SOLLAZO_TestUser_Model { tu_id = Guid.NewGuid(), tu_name = name, tu_user = user, tu_pass = password, tu_cdate = DateTime.Now, tu_udate = DateTime.Now };
        Assert.True(new SOLLAZO_TestUser_BLL().Add(testUser));
        return testUser.tu_id;
    }

    private static int Total(string json)
    {
        return int.Parse(Regex.Match(json, "\"total\":(\\d+)").Groups[1].Value);
    }

    private static Guid[] Ids(string json)
    {
        // Ids are read as 36-character lowercase GUIDs in the order the JSON lists them.
        return Regex.Matches(json, "\"id\":\"([0-9a-f-]{36})\"").Cast<Match>().Select(m => new Guid(m.Groups[1].Value)).ToArray();
    }

    /// <summary>
    /// Two pages of two rows over the three rows that query selects, in the expected order.
    /// </summary>
    private void AssertPages(string path, string query, Guid[] expected)
    {
        // With rows=2 the first page holds expected[0..1] and the second holds expected[2]. The
        // total is 3 on the first page.
        string first = admin.Get(path + "?rows=2&page=1&" + query);
        Assert.Equal(3, Total(first));
        Assert.Equal(expected.Take(2), Ids(first));
        Assert.Equal(expected.Skip(2), Ids(admin.Get(path + "?rows=2&page=2&" + query)));
    }

    [Fact]
    public void GradeDataView()
    {
        string name = Unique("G");
        // Sorts 3, 2, 1, so ascending g_sort returns the rows in reverse insertion order.
        Guid[] ids = { AddGrade(name + "a", 3), AddGrade(name + "b", 2), AddGrade(name + "c", 1) };
        string path = "OE/manager/SOLLAZO_Grade/SOLLAZO_Grade_DataView.aspx";
        AssertPages(path, "g_name=" + name + "&sort=g_sort&order=asc", ids.Reverse().ToArray());
        AssertPages(path, "g_name=" + name + "&sort=g_sort&order=desc", ids);
        // A sort column that is not listed is ignored: the rows keep their insertion order.
        AssertPages(path, "g_name=" + name + "&sort=g_sort%20desc,g_name&order=asc", ids);
        // The name filter matches a part of the name, so name + "b" finds just one row.
        Assert.Equal(new[] { ids[1] }, Ids(admin.Get(path + "?rows=2&page=1&g_name=" + name + "b")));
        // The grade page's form posts to the data view by a relative path.
        Assert.Contains("action=\"SOLLAZO_Grade/SOLLAZO_Grade_DataView.aspx\"", admin.Get("OE/manager/SOLLAZO_Grade.aspx"));
    }

    [Fact]
    public void TeamDataView()
    {
        string name = Unique("T");
        Guid grade = AddGrade(Unique("G"));
        Guid[] ids = { AddTeam(grade, name + "a", 3), AddTeam(grade, name + "b", 2), AddTeam(grade, name + "c", 1) };
        string path = "OE/manager/SOLLAZO_Team/SOLLAZO_Team_DataView.aspx";
        AssertPages(path, "tm_name=" + name + "&sort=tm_sort&order=asc", ids.Reverse().ToArray());
        // All three teams share one grade, so sorting by g_name cannot separate them, and they
        // keep insertion order.
        AssertPages(path, "tm_name=" + name + "&sort=g_name&order=desc", ids);
        Assert.Equal(new[] { ids[2] }, Ids(admin.Get(path + "?rows=2&page=1&tm_gid=" + grade + "&tm_name=" + name + "c")));
    }

    [Fact]
    public void BookPagesListAndFilter()
    {
        string name = Unique("B");
        string teamName = Unique("T");
        Guid team = AddTeam(AddGrade(Unique("G")), teamName);
        Guid[] ids = { AddBook(team, name + "a", 3), AddBook(team, name + "b", 2), AddBook(team, name + "c", 1) };
        // Fourth book of the team. Its name does not start with the filter text, but it counts in
        // the team filter below, which makes the total 4.
        AddBook(team, "x" + name);
        string path = "OE/manager/SOLLAZO_Book/SOLLAZO_Book_DataView.aspx";
        // b_name matches from the start, so "x..." is not among them.
        AssertPages(path, "b_name=" + name + "&sort=b_sort&order=asc", ids.Reverse().ToArray());
        // A sort that is not a plain column name is ignored.
        AssertPages(path, "b_name=" + name + "&sort=b_sort%20desc&order=asc", ids);
        Assert.Equal(4, Total(admin.Get(path + "?rows=2&page=1&b_tid=" + team)));
        Assert.Contains("<option value='" + team + "'>", admin.Get("OE/manager/SOLLAZO_Book.aspx"));
    }

    [Fact]
    public void BookEditSavesAndRefusesBadSort()
    {
        Guid team = AddTeam(AddGrade(Unique("G")), Unique("T"));
        Guid book = AddBook(team, Unique("B"), 1);
        string path = "OE/manager/SOLLAZO_Book/SOLLAZO_Book_Edit.aspx?id=" + book;
        admin.Get(path);
        Assert.Contains("selected=\"selected\" value=\"" + team + "\"", admin.Html);
        // A postback without the administrator's login is sent to the login page.
        Browser visitor = new Browser { Html = admin.Html };
        Assert.Contains("SysLogin.aspx", visitor.Click(path, "btnSubmit", new Dictionary<string, string> { { "ddlb_tid", team.ToString() }, { "txtb_name", "renamed" }, { "txtb_sort", "7" } }));
        // An empty class is refused, and b_sort stays 1. Each later Get reloads the form, because
        // Click replaced Html with the result.
        admin.Click(path, "btnSubmit", new Dictionary<string, string> { { "ddlb_tid", "" }, { "txtb_name", "renamed" }, { "txtb_sort", "7" } });
        Assert.Contains("错误！请选择班级！", admin.Html);
        Assert.Equal(1, new SOLLAZO_Book_BLL().GetModel(book).b_sort);
        admin.Get(path);
        admin.Click(path, "btnSubmit", new Dictionary<string, string> { { "ddlb_tid", team.ToString() }, { "txtb_name", "renamed" }, { "txtb_sort", "x" } });
        Assert.Contains("错误！排序无效的数值格式！", admin.Html);
        Assert.Equal(1, new SOLLAZO_Book_BLL().GetModel(book).b_sort);
        admin.Get(path);
        // One character over the 50-character limit for the book name.
        admin.Click(path, "btnSubmit", new Dictionary<string, string> { { "ddlb_tid", team.ToString() }, { "txtb_name", new string('n', 51) }, { "txtb_sort", "7" } });
        Assert.Contains("教材名称最多只能填写50个字符！当前51字符", admin.Html);
        admin.Get(path);
        admin.Click(path, "btnSubmit", new Dictionary<string, string> { { "ddlb_tid", team.ToString() }, { "txtb_name", "renamed" }, { "txtb_sort", "7" } });
        // On success the page returns a script that closes the pop-up and reloads its opener.
        Assert.Contains("window.close();window.opener.location.reload();", admin.Html);
        SOLLAZO_Book_Model saved = new SOLLAZO_Book_BLL().GetModel(book);
        Assert.Equal("renamed", saved.b_name);
        Assert.Equal(7, saved.b_sort);
    }

    [Fact]
    public void ChapterDataView()
    {
        string name = Unique("C");
        Guid book = Guid.NewGuid();
        Guid bookInList = AddBook(AddTeam(AddGrade(Unique("G")), Unique("T")), Unique("B"));
        Guid[] ids = { DataLayerTests.AddChapter(bookInList, name + "a"), DataLayerTests.AddChapter(bookInList, name + "b"), DataLayerTests.AddChapter(bookInList, name + "c") };
        // This book was never added, so it belongs to no grade or class.
        DataLayerTests.AddChapter(book, name + "d");
        string path = "OE/manager/SOLLAZO_QB_Type/SOLLAZO_QB_Type_dataview.aspx";
        // Chapters of books outside the grade and class lists drop out of the joins.
        AssertPages(path, "t_name=" + name, ids);
        AssertPages(path, "t_bid=" + bookInList, ids);
        Assert.Equal(new[] { ids[1] }, Ids(admin.Get(path + "?rows=2&page=1&t_bid=" + bookInList + "&t_name=" + name + "b")));
    }

    [Fact]
    public void ChapterInsertEditAndDelete()
    {
        Guid book = Guid.NewGuid();
        string name = Unique("C");
        Assert.Contains("<select name=\"grade\"><option value=\"\">选择</option>", admin.Get("OE/manager/SOLLAZO_QB_Type/SOLLAZO_QB_Type_Insert.aspx"));
        // The chapter is looked up by its unique name afterwards to learn its id.
        Assert.Equal("{\"state\":1}", admin.Post("OE/manager/SOLLAZO_QB_Type/SOLLAZO_QB_Type_Insert.aspx", new Dictionary<string, string> { { "book", book.ToString() }, { "t_name", name }, { "t_note", "note" } }));
        SOLLAZO_QB_Type_Model chapter = new SOLLAZO_QB_Type_BLL().DataRowToModel(new SOLLAZO_QB_Type_BLL().GetWhereDataRow(SOLLAZO_QB_Type_DAL.t_nameParam(), name, OperType.Equal));
        Assert.Equal(book, chapter.t_bid);

        string edit = "OE/manager/SOLLAZO_QB_Type/SOLLAZO_QB_Type_Edit.aspx?id=" + chapter.t_id;
        Assert.Contains("value=\"note\"", admin.Get(edit));
        admin.Click(edit, "btnSubmit", new Dictionary<string, string> { { "txtt_name", name }, { "txtt_note", new string('n', 101) } });
        Assert.Contains("备注最多只能填写100个字符！当前101字符", admin.Html);
        admin.Get(edit);
        admin.Click(edit, "btnSubmit", new Dictionary<string, string> { { "txtt_name", name + "e" }, { "txtt_note", "new note" } });
        Assert.Contains("window.opener.location.reload()", admin.Html);
        Assert.Equal("new note", new SOLLAZO_QB_Type_BLL().GetModel(chapter.t_id).t_note);

        string delete = "OE/manager/SOLLAZO_QB_Type/SOLLAZO_QB_Type_Delete.aspx";
        // An anonymous delete is redirected to login and leaves the row.
        Assert.Contains("SysLogin.aspx", new Browser().Post(delete, new Dictionary<string, string> { { "deleteKey", chapter.t_id.ToString() } }));
        Assert.NotNull(new SOLLAZO_QB_Type_BLL().GetModel(chapter.t_id));
        Assert.Equal("{\"state\":1,\"data\":\"已删除该项!\"}", admin.Post(delete, new Dictionary<string, string> { { "deleteKey", chapter.t_id.ToString() } }));
        Assert.Null(new SOLLAZO_QB_Type_BLL().GetModel(chapter.t_id));
    }

    [Fact]
    public void ChapterWithQuestionIsNotDeleted()
    {
        Guid chapter = DataLayerTests.AddChapter(Guid.NewGuid(), "kept");
        DataLayerTests.AddQuestion(chapter, "Q", 1, "[{\"v\":\"right\",\"a\":\"true\"}]");
        string delete = "OE/manager/SOLLAZO_QB_Type/SOLLAZO_QB_Type_Delete.aspx";
        // state -1 means refused: the chapter still has a question.
        Assert.Equal("{\"state\":-1,\"data\":\" 当前章节中存在关联的题目 无法删除！\"}", admin.Post(delete, new Dictionary<string, string> { { "deleteKey", chapter.ToString() } }));
        Assert.NotNull(new SOLLAZO_QB_Type_BLL().GetModel(chapter));

        Guid[] empty = { DataLayerTests.AddChapter(Guid.NewGuid(), "a"), DataLayerTests.AddChapter(Guid.NewGuid(), "b") };
        // A list delete returns the number of chapters removed.
        Assert.Equal("{\"state\":1,\"data\":2}", admin.Post(delete, new Dictionary<string, string> { { "deleteList", empty[0] + "," + empty[1] } }));
        Assert.Null(new SOLLAZO_QB_Type_BLL().GetModel(empty[0]));
        Assert.Null(new SOLLAZO_QB_Type_BLL().GetModel(empty[1]));
    }

    [Fact]
    public void TestUserDataView()
    {
        string name = Unique("U");
        Guid[] ids = { AddTestUser(name + "a", Unique("u"), "p"), AddTestUser(name + "b", Unique("u"), "p"), AddTestUser(name + "c", Unique("u"), "p") };
        string path = "OE/manager/SOLLAZO_TestUser/SOLLAZO_TestUser_DataView.aspx";
        AssertPages(path, "tu_name=" + name, ids);
        Assert.Equal(new[] { ids[1] }, Ids(admin.Get(path + "?rows=2&page=1&tu_name=" + name + "b")));
    }
}
