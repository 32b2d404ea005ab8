using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using OE_BLL;
using OE_Common;
using OE_DAL;
using OE_DBUtility;
using OE_Model;
using Xunit;

/// <summary>
/// xUnit runs the classes of the "servers" collection one at a time, so these tests never run
/// alongside the other server tests.
/// </summary>
[Collection("servers")]
public class CandidateTests
{
    private const string TestPage = "OE/empLogin/Test.aspx";
    private readonly Guid exam;
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own paper, exam and
    /// candidate, and hand-ins cannot collide.
    /// </summary>
    private readonly Guid candidate = Guid.NewGuid();
    private readonly DataRow[] questions;

    /// <summary>
    /// A paper of a single-choice question worth 2 (two options) and a multiple-choice one worth 3
    /// (three options), an exam of it, and a candidate for the exam.
    /// </summary>
    public CandidateTests()
    {
        Guid paper = QuestionBankTests.AddPaper();
        // The arguments are type, then value. The exam is worth 2 + 3 = 5, which later shows as
        // tr_sum and as ">5.0</span>" on the test page.
        AddPaperQuestion(paper, "single", 2, 2, "[{\"v\":\"s-right\",\"a\":\"true\"},{\"v\":\"s-wrong\",\"a\":\"false\"}]");
        AddPaperQuestion(paper, "multiple", 3, 3, "[{\"v\":\"m1\",\"a\":\"true\"},{\"v\":\"m2\",\"a\":\"true\"},{\"v\":\"m3\",\"a\":\"false\"}]");
        // The test page shows ti_pass and ti_time as ">3</span>" and ">45</span>".
        SOLLAZO_TestItem_Model item = new SOLLAZO_TestItem_Model { ti_id = Guid.NewGuid(), ti_name = "Final exam", ti_time = 45, ti_tpid = paper, ti_pass = 3, ti_note = "" };
        Assert.True(new SOLLAZO_TestItem_BLL().Add(item));
        exam = item.ti_id;
        Assert.True(new SOLLAZO_TestEmployee_BLL().Add(new SOLLAZO_TestEmployee_Model { tr_id = candidate, tr_tiid = exam, tr_name = "Li Lei", tr_sex = "男", tr_idnumber = "1", tr_tnumber = ManagerTests.Unique("N") }));
        // These rows are the exam's copies, not the paper's own questions. "multiple" sorts before
        // "single", so questions[0] is the multiple-choice copy and questions[1] is the
        // single-choice copy.
        questions = new SOLLAZO_ChoiceQuestion_Copy_BLL().GetChoiceQuestion(exam).Rows.Cast<DataRow>().OrderBy(r => (string)r["cqc_title"]).ToArray();
    }

    private static void AddPaperQuestion(Guid paper, string title, int type, decimal value, string options)
    {
        SOLLAZO_ChoiceQuestion_Model question = new SOLLAZO_ChoiceQuestion_Model { cq_id = Guid.NewGuid(), cq_tpid = paper, cq_type = type, cq_title = title, cq_sort = 1, cq_value = value };
        Assert.True(new SOLLAZO_ChoiceQuestion_BLL().Add(question, DataLayerTests.Options(options)));
    }

    private static DataRow[] Options(DataRow question)
    {
        return new SOLLAZO_Option_Copy_BLL().GetOption((Guid)question["cqc_id"]).Rows.Cast<DataRow>().ToArray();
    }

    private Browser LoggedIn()
    {
        Browser browser = new Browser();
        // Sets the candidate cookie directly: the candidate id encrypted with defaultKey. This
        // skips the captcha on the login page.
        browser.Cookies.Add(new Uri(Servers.Url), new Cookie(SOLLAZO_TestEmployee_BLL.employee, EncryptString.Encrypt(candidate.ToString(), EncryptString.defaultKey)));
        // The loaded test page stays in browser.Html, and later Click calls post its form.
        browser.Get(TestPage + "?id=" + exam);
        return browser;
    }

    [Fact]
    public void ExamCopiesEveryQuestionAndOption()
    {
        Assert.Equal(new[] { "multiple", "single" }, questions.Select(q => q["cqc_title"]));
        Assert.Equal(new[] { 3.0, 2.0 }, questions.Select(q => Convert.ToDouble(q["cqc_value"])));
        // Option order is not part of the contract, so both sides are compared sorted.
        Assert.Equal(new[] { "m1=True", "m2=True", "m3=False" }, Options(questions[0]).Select(o => o["oc_option"] + "=" + o["oc_answer"]).OrderBy(s => s));
        Assert.Equal(new[] { "s-right=True", "s-wrong=False" }, Options(questions[1]).Select(o => o["oc_option"] + "=" + o["oc_answer"]).OrderBy(s => s));
    }

    [Fact]
    public void WrongCaptchaIsRefused()
    {
        Browser browser = new Browser();
        string login = browser.Get("OE/empLogin/login.aspx");
        // Asking for the image sets a code for this session. Without that, the post would fail for
        // another reason than a wrong code.
        Assert.Contains("PNG", browser.Get("OE/empLogin/CheckCode.aspx"));
        // Puts the login form back as the page Click posts from, because the image request
        // replaced Html.
        browser.Html = login;
        browser.Click("OE/empLogin/login.aspx", "ibSubmit.x", new Dictionary<string, string> { { "ibSubmit.x", "1" }, { "ibSubmit.y", "1" }, { "txtzkzhm", "any" }, { "txtVCode", "0000" } });
        Assert.Contains("验证码输入不正确！", browser.Html);
        // A refused login must not leave the candidate cookie behind.
        Assert.Null(browser.Cookie(SOLLAZO_TestEmployee_BLL.employee));
    }

    [Fact]
    public void TestPageShowsTheExam()
    {
        string html = LoggedIn().Html;
        foreach (string text in new[] { "Final exam", ">3</span>", ">45</span>", "Li Lei", ">5.0</span>", "单项选择题", "多项选择题", "single", "multiple", "s-right", "s-wrong", "m1", "m2", "m3" })
            Assert.Contains(text, html);
        foreach (DataRow option in Options(questions[0]).Concat(Options(questions[1])))
            Assert.Contains("value=\"" + option["oc_id"] + "\"", html);
    }

    [Fact]
    public void HandInStoresAnswersAndScores()
    {
        Browser browser = LoggedIn();
        string page = browser.Html;
        // The single-choice question answered right, the multiple-choice one with its wrong option.
        string result = "[" + string.Join(",", questions.Select(q => "{\"cq\":\"" + q["cqc_id"] + "\",\"ol\":[" +
            string.Join(",", Options(q).Select(o => "{\"o\":\"" + o["oc_id"] + "\",\"a\":" + ((string)o["oc_option"] == "s-right" || (string)o["oc_option"] == "m3" ? "true" : "false") + "}")) + "]}")) + "]";
        // Expected result: the single-choice answer is right and earns its 2 points. Marking only
        // m3 on the multiple-choice question makes it wrong. That gives 1 correct, 1 error and a
        // score of 2 out of 5.
        browser.Click(TestPage + "?id=" + exam, "btnSubmit", new Dictionary<string, string> { { "Result", result } });
        Assert.Contains("您已成功交卷！", browser.Html);
        // Handing in clears the login cookie.
        Assert.Null(browser.Cookie(SOLLAZO_TestEmployee_BLL.employee));

        SOLLAZO_TestEmployee_Model scored = new SOLLAZO_TestEmployee_BLL().GetModel(candidate);
        Assert.Equal(1, scored.tr_correct);
        Assert.Equal(1, scored.tr_error);
        Assert.Equal(2m, scored.tr_score);
        Assert.Equal(5m, scored.tr_sum);
        Assert.True(scored.tr_isComplete);
        DataTable answers = new SOLLAZO_ChoiceQuestion_Result_BLL().GetWhereDataTable(SOLLAZO_ChoiceQuestion_Result_DAL.cqr_tridParam(), candidate, OperType.Equal);
        Assert.Equal(2, answers.Rows.Count);
        // One option result is kept for every option of both questions: 2 + 3 = 5.
        Assert.Equal(5, answers.Rows.Cast<DataRow>().Sum(a => new SOLLAZO_Option_Result_BLL().GetWhereCount(SOLLAZO_Option_Result_DAL.or_cqridParam(), a["cqr_id"], OperType.Equal)));

        // Posts the page from before the hand-in a second time. It must be refused, and the number
        // of stored answers must stay at 2.
        browser.Html = page;
        browser.Click(TestPage + "?id=" + exam, "btnSubmit", new Dictionary<string, string> { { "Result", result } });
        Assert.Contains("你已完成考试无法再次交卷！", browser.Html);
        Assert.Equal(2, new SOLLAZO_ChoiceQuestion_Result_BLL().GetWhereCount(SOLLAZO_ChoiceQuestion_Result_DAL.cqr_tridParam(), candidate, OperType.Equal));
    }

    [Fact]
    public void RepeatedOrPartialAnswersDoNotRaiseTheScore()
    {
        Browser browser = LoggedIn();
        DataRow[] single = Options(questions[1]);
        string right = "{\"cq\":\"" + questions[1]["cqc_id"] + "\",\"ol\":[" + string.Join(",", single.Select(o => "{\"o\":\"" + o["oc_id"] + "\",\"a\":" + ((string)o["oc_option"] == "s-right" ? "true" : "false") + "}")) + "]}";
        // The right answer three times, and the multiple-choice question with only one of its two right options.
        string m1 = Options(questions[0]).First(o => (string)o["oc_option"] == "m1")["oc_id"].ToString();
        // The single-choice answer sent three times still counts once. One of the two right
        // options alone does not make the multiple-choice answer right.
        string result = "[" + right + "," + right + "," + right + ",{\"cq\":\"" + questions[0]["cqc_id"] + "\",\"ol\":[{\"o\":\"" + m1 + "\",\"a\":true}]}]";
        browser.Click(TestPage + "?id=" + exam, "btnSubmit", new Dictionary<string, string> { { "Result", result } });
        Assert.Contains("您已成功交卷！", browser.Html);
        SOLLAZO_TestEmployee_Model scored = new SOLLAZO_TestEmployee_BLL().GetModel(candidate);
        Assert.Equal(1, scored.tr_correct);
        Assert.Equal(1, scored.tr_error);
        Assert.Equal(2m, scored.tr_score);
        Assert.Equal(5m, scored.tr_sum);
    }
}
