/*
 * Drives the choice-question bank pages through a logged-in administrator Browser, then checks
 * what those pages stored by reading the database through the BLL classes. Each test builds its
 * own chapters, questions and papers from fresh Guids or unique titles, so tests sharing the
 * "servers" fixture do not trip over each other's rows. The private helpers read back a bank
 * question by its title, its options in stored order, and the questions and option counts copied
 * into a paper. Assertions can therefore compare a page action with the stored result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using OE_BLL;
using OE_DAL;
using OE_DBUtility;
using OE_Model;
using Xunit;

[Collection("servers")]
public class QuestionBankTests
{
    private const string Folder = "OE/manager/SOLLAZO_QB_ChoiceQuestion/";
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own administrator session.
    /// </summary>
    private readonly Browser admin = AdminTests.LogIn();

    /// <summary>
    /// Inserts a paper with a fresh id straight through the BLL, fails the test if Add returns
    /// false, and returns the id that pages take as tpid.
    /// </summary>
    public static Guid AddPaper()
    {
        SOLLAZO_TestPapers_Model paper = new SOLLAZO_TestPapers_Model { tp_id = Guid.NewGuid(), tp_name = "paper", tp_note = "" };
        Assert.True(new SOLLAZO_TestPapers_BLL().Add(paper));
        return paper.tp_id;
    }

    private static SOLLAZO_QB_ChoiceQuestion_Model Question(string title)
    {
        SOLLAZO_QB_ChoiceQuestion_BLL bll = new SOLLAZO_QB_ChoiceQuestion_BLL();
        // Matches cq_title exactly, so callers pass unique titles. The refusal test expects null
        // when no row matches.
        return bll.DataRowToModel(bll.GetWhereDataRow(SOLLAZO_QB_ChoiceQuestion_DAL.cq_titleParam(), title, OperType.Equal));
    }

    /// <summary>
    /// Option text and answer of a bank question, in stored order.
    /// </summary>
    private static string[] BankOptions(Guid question)
    {
        // Sorts the rows by qo_numnber and joins each option as "text=answer". The boolean answer
        // renders as True or False, e.g. "yes=True".
        return new SOLLAZO_QB_Option_BLL().GetWhereDataTable(SOLLAZO_QB_Option_DAL.qo_cpidParam(), question, OperType.Equal).Rows.Cast<DataRow>()
            .OrderBy(r => (int)r["qo_numnber"]).Select(r => r["qo_option"] + "=" + r["qo_answer"]).ToArray();
    }

    private static DataTable PaperQuestions(Guid paper)
    {
        return new SOLLAZO_ChoiceQuestion_BLL().GetWhereDataTable(SOLLAZO_ChoiceQuestion_DAL.cq_tpidParam(), paper, OperType.Equal);
    }

    private static int PaperOptions(DataRow question)
    {
        // Counts the paper option rows whose o_cpid is the copied question's cq_id, which are the
        // options copied along with it.
        return new SOLLAZO_Option_BLL().GetWhereCount(SOLLAZO_Option_DAL.o_cpidParam(), question["cq_id"], OperType.Equal);
    }

    private Dictionary<string, string> InsertFields(string chapter, string title, string options)
    {
        // Type and sort are fixed at 2 and 5, and the insert test reads both back. hfoption
        // carries the options as a JSON array of {v: text, a: answer}, and an empty string means
        // no options.
        return new Dictionary<string, string> { { "type", "2" }, { "title", title }, { "chpater", chapter }, { "cq_sort", "5" }, { "hfoption", options } };
    }

    [Fact]
    public void InsertStoresQuestionWithOptions()
    {
        Guid chapter = DataLayerTests.AddChapter(Guid.NewGuid(), "c");
        // The title holds markup, so the exact-match lookup also shows that the title is stored
        // unaltered.
        string title = ManagerTests.Unique("<b>Q</b>");
        // The chapter drop-down must offer an empty first choice.
        Assert.Contains("<option value=\"\">选择</option>", admin.Get(Folder + "SOLLAZO_QB_ChoiceQuestion_Insert.aspx"));
        Assert.Equal("{\"state\":1,\"data\":\"正确的选项!\"}", admin.Post(Folder + "SOLLAZO_QB_ChoiceQuestion_Insert.aspx",
            InsertFields(chapter.ToString(), title, "[{\"v\":\"yes\",\"a\":\"true\"},{\"v\":\"no\",\"a\":\"false\"}]")));
        SOLLAZO_QB_ChoiceQuestion_Model question = Question(title);
        Assert.Equal(chapter, question.cq_tid);
        Assert.Equal(2, question.cq_type);
        Assert.Equal(5, question.cq_sort);
        // Both options are stored in the order they were posted.
        Assert.Equal(new[] { "yes=True", "no=False" }, BankOptions(question.cq_id));
    }

    [Fact]
    public void InsertWithoutOptionsOrChapterIsRefused()
    {
        string title = ManagerTests.Unique("Q");
        // A known title with an empty option list is refused.
        Assert.Equal("{\"state\":-1,\"data\":\"错误 没有题目的选项！\"}", admin.Post(Folder + "SOLLAZO_QB_ChoiceQuestion_Insert.aspx", InsertFields(Guid.NewGuid().ToString(), title, "")));
        // An empty chapter is refused even when an option is given.
        Assert.Equal("{\"state\":-1,\"data\":\"错误 请选择题目章节！\"}", admin.Post(Folder + "SOLLAZO_QB_ChoiceQuestion_Insert.aspx", InsertFields("", title, "[{\"v\":\"a\",\"a\":\"true\"}]")));
        // Neither refused post left a row behind.
        Assert.Null(Question(title));
    }

    [Fact]
    public void EditChangesTitleAndOptions()
    {
        // Grade, team, book and two chapters form the chain that the edit page shows as cascading
        // drop-downs.
        string gradeName = ManagerTests.Unique("G");
        Guid grade = ManagerTests.AddGrade(gradeName);
        Guid team = ManagerTests.AddTeam(grade, ManagerTests.Unique("T"));
        Guid book = ManagerTests.AddBook(team, ManagerTests.Unique("B"));
        Guid chapter = DataLayerTests.AddChapter(book, "first");
        Guid other = DataLayerTests.AddChapter(book, "second");
        // The ampersand in the first option checks that option values are HTML-encoded on the
        // page.
        Guid question = DataLayerTests.AddQuestion(chapter, ManagerTests.Unique("Q"), 2, "[{\"v\":\"old & one\",\"a\":\"true\"},{\"v\":\"old two\",\"a\":\"false\"}]");
        string path = Folder + "SOLLAZO_QB_ChoiceQuestion_Edit.aspx?id=" + question;

        admin.Get(path);
        // Every level of the chain is preselected for the question's current chapter.
        foreach (Guid selected in new[] { grade, team, book, chapter })
            Assert.Contains("<option value='" + selected + "' selected='selected' >", admin.Html);
        Assert.Contains("<option value='" + other + "' >second</option>", admin.Html);
        Assert.Contains("value=\"old &amp; one\"", admin.Html);
        Assert.Contains("name=\"txtcq_title\"", admin.Html);

        admin.Click(path, "btnSubmit", new Dictionary<string, string> { { "chpater", other.ToString() }, { "ddlType", "3" }, { "txtcq_title", "new" }, { "txtcq_sort", "9" }, { "hfoption", "" } });
        // With an empty hfoption the save is refused.
        Assert.Contains("错误 没有题目的选项！", admin.Html);
        // The refused save left the original chapter selected.
        Assert.Contains("<option value='" + chapter + "' selected='selected' >", admin.Html);
        // Reloads the page so the next click starts again from the edit form.
        admin.Get(path);
        admin.Click(path, "btnSubmit", new Dictionary<string, string> { { "chpater", other.ToString() }, { "ddlType", "3" }, { "txtcq_title", "" }, { "txtcq_sort", "9" }, { "hfoption", "[{\"v\":\"a\",\"a\":\"true\"}]" } });
        // An empty title is refused even when options are given.
        Assert.Contains("请填写题目内容！", admin.Html);
        admin.Get(path);
        admin.Click(path, "btnSubmit", new Dictionary<string, string> { { "chpater", other.ToString() }, { "ddlType", "3" }, { "txtcq_title", "<p>new</p>" }, { "txtcq_sort", "9" },
            { "hfoption", "[{\"v\":\"n1\",\"a\":\"true\"},{\"v\":\"n2\",\"a\":\"true\"},{\"v\":\"n3\",\"a\":\"false\"}]" } });
        // A successful save answers with a script that closes the window and reloads its opener.
        Assert.Contains("window.close();window.opener.location.reload();", admin.Html);
        SOLLAZO_QB_ChoiceQuestion_Model saved = new SOLLAZO_QB_ChoiceQuestion_BLL().GetModel(question);
        Assert.Equal("<p>new</p>", saved.cq_title);
        Assert.Equal(other, saved.cq_tid);
        Assert.Equal(3, saved.cq_type);
        Assert.Equal(9, saved.cq_sort);
        // The old options are gone, and only the three new ones remain, in posted order.
        Assert.Equal(new[] { "n1=True", "n2=True", "n3=False" }, BankOptions(question));
    }

    [Fact]
    public void SelectedQuestionsAreCopiedIntoThePaper()
    {
        Guid chapter = DataLayerTests.AddChapter(Guid.NewGuid(), ManagerTests.Unique("C"));
        // The two source questions have 2 and 3 options, so the copies can be told apart by option
        // count.
        Guid first = DataLayerTests.AddQuestion(chapter, "one", 1, "[{\"v\":\"a\",\"a\":\"true\"},{\"v\":\"b\",\"a\":\"false\"}]");
        Guid second = DataLayerTests.AddQuestion(chapter, "two", 2, "[{\"v\":\"a\",\"a\":\"true\"},{\"v\":\"b\",\"a\":\"false\"},{\"v\":\"c\",\"a\":\"false\"}]");
        Guid paper = AddPaper();
        // The select page carries the paper id in a tpid field and lists the chapter.
        string select = admin.Get(Folder + "SOLLAZO_QB_ChoiceQuestion_Select.aspx?tpid=" + paper);
        Assert.Contains("name=\"tpid\" value=\"" + paper + "\"", select);
        Assert.Contains("<option value=\"" + chapter + "\">", select);

        // list is a comma-separated list of question ids, and data reports how many were copied.
        Assert.Equal("{\"state\":1,\"data\":2}", admin.Post(Folder + "SOLLAZO_QB_ChoiceQuestion_SelectCopy.aspx", new Dictionary<string, string> { { "list", first + "," + second }, { "tpid", paper.ToString() } }));
        // Sorting by title keeps the comparison independent of the order the rows come back in.
        DataRow[] copies = PaperQuestions(paper).Rows.Cast<DataRow>().OrderBy(r => r["cq_title"]).ToArray();
        Assert.Equal(new[] { "one", "two" }, copies.Select(r => r["cq_title"]));
        // Each copy has as many options as its source: "one" has 2 and "two" has 3.
        Assert.Equal(new[] { 2, 3 }, copies.Select(PaperOptions));
    }

    [Fact]
    public void GenerationDrawsQuestionsOfTheChapterAndType()
    {
        Guid chapter = DataLayerTests.AddChapter(Guid.NewGuid(), ManagerTests.Unique("C"));
        // Three type-2 questions and one type-1 question, so a draw of 2 of type 2 must leave out
        // "judge".
        for (int i = 0; i < 3; i++)
            DataLayerTests.AddQuestion(chapter, "single " + i, 2, "[{\"v\":\"a\",\"a\":\"true\"},{\"v\":\"b\",\"a\":\"false\"}]");
        DataLayerTests.AddQuestion(chapter, "judge", 1, "[{\"v\":\"a\",\"a\":\"true\"}]");
        Guid paper = AddPaper();
        string path = Folder + "SOLLAZO_GenerationTestPaper.aspx?tpid=" + paper;
        Assert.Contains("<option value=\"" + chapter + "\">", admin.Get(path));
        // The same form posted without the administrator's login generates nothing.
        Browser visitor = new Browser { Html = admin.Html };
        // The visitor has the same form HTML but not the administrator's session, so it is sent to
        // the login page.
        Assert.Contains("SysLogin.aspx", visitor.Click(path, "btnSubmit", new Dictionary<string, string> { { "selectQBType", chapter.ToString() }, { "selectType", "2" }, { "txtNumber", "2" } }));
        Assert.Empty(PaperQuestions(paper).Rows);
        admin.Click(path, "btnSubmit", new Dictionary<string, string> { { "selectQBType", chapter.ToString() }, { "selectType", "2" }, { "txtNumber", "2" } });
        Assert.Contains("window.opener.location.reload()", admin.Html);
        DataRow[] copies = PaperQuestions(paper).Rows.Cast<DataRow>().ToArray();
        Assert.Equal(2, copies.Length);
        // Only questions of the requested type were drawn.
        Assert.All(copies, r => Assert.StartsWith("single", (string)r["cq_title"]));
        // Each drawn question was copied with its two options.
        Assert.All(copies, r => Assert.Equal(2, PaperOptions(r)));
    }
}
