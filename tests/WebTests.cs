/*
 * Tests the student-facing pages over HTTP against the shared servers. The login tests cover the
 * remember-me cookies and refused credentials. SelectTest is checked for the books it offers by
 * grade, and Test for the numbered questions it shows per book. Users, grades, books, chapters and
 * questions are created through the ManagerTests and DataLayerTests helpers, and names made unique
 * where they must be.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using OE_BLL;
using Xunit;

[Collection("servers")]
public class WebTests
{
    private const string LoginPage = "OE/web/Login/Login.aspx";

    /// <summary>
    /// Loads the login page first so the click posts that page's form. The checkbox is sent only
    /// when remember is set, which is how an unchecked box is left out.
    /// </summary>
    private static Browser LogIn(Browser browser, string user, string password, bool remember)
    {
        browser.Get(LoginPage);
        Dictionary<string, string> fields = new Dictionary<string, string> { { "txtUserName", user }, { "txtPassword", password } };
        if (remember)
            fields["cbRemember"] = "on";
        browser.Click(LoginPage, "btnSubmit", fields);
        return browser;
    }

    [Fact]
    public void LoginRemembersOrForgetsTheUser()
    {
        string user = ManagerTests.Unique("u");
        ManagerTests.AddTestUser("name", user, "pw");
        Browser browser = LogIn(new Browser(), user, "pw", true);
        Assert.Contains("<select name=\"grade\">", browser.Html);
        // Remembering sets the login cookie plus separate user and password cookies.
        Assert.NotNull(browser.Cookie(SOLLAZO_TestUser_BLL.Admin));
        string remembered = browser.Cookie("password");
        Assert.NotNull(remembered);
        Assert.NotNull(browser.Cookie("user"));

        // The next visit refills the form, and the refilled password logs in.
        Browser next = new Browser();
        // The new browser starts with nothing but the two remembered cookies.
        next.Cookies.Add(new Uri(Servers.Url), new Cookie("user", browser.Cookie("user")));
        next.Cookies.Add(new Uri(Servers.Url), new Cookie("password", remembered));
        next.Get(LoginPage);
        Assert.Contains("value=\"" + user + "\"", next.Html);
        Assert.Contains("value=\"" + remembered + "\"", next.Html);
        // The refilled value, not "pw", is posted as the password, and it is still accepted.
        next.Click(LoginPage, "btnSubmit", new Dictionary<string, string> { { "txtUserName", user }, { "txtPassword", remembered }, { "cbRemember", "on" } });
        Assert.NotNull(next.Cookie(SOLLAZO_TestUser_BLL.Admin));
        Assert.Contains("<select name=\"grade\">", next.Html);

        // Logging in again on the same browser without remember drops both remembered cookies.
        LogIn(browser, user, "pw", false);
        Assert.Null(browser.Cookie("password"));
        Assert.Null(browser.Cookie("user"));
    }

    [Fact]
    public void WrongOrEmptyCredentialsAreRefused()
    {
        string user = ManagerTests.Unique("u");
        ManagerTests.AddTestUser("name", user, "pw");
        Browser browser = LogIn(new Browser(), user, "wrong", false);
        // A wrong password is refused and sets no login cookie.
        Assert.Contains("用户登录失败！", browser.Html);
        Assert.Null(browser.Cookie(SOLLAZO_TestUser_BLL.Admin));
        // An empty password gives its own message.
        Assert.Contains("用户名和密码不能为空！", LogIn(browser, user, "", false).Html);
    }

    [Fact]
    public void SelectTestOffersTheGradesBooks()
    {
        // An anonymous visit gets a script that sends the top window to the login page.
        Assert.Contains("top.location.href='/OE/web/Login/Login.aspx'", new Browser().Get("OE/web/SelectTest.aspx"));
        string user = ManagerTests.Unique("u");
        ManagerTests.AddTestUser("name", user, "pw");
        Browser browser = LogIn(new Browser(), user, "pw", false);
        Guid grade = ManagerTests.AddGrade(ManagerTests.Unique("G"));
        Guid book = ManagerTests.AddBook(ManagerTests.AddTeam(grade, "class"), "math");
        // A book under another grade must not be offered for this grade.
        Guid otherBook = ManagerTests.AddBook(ManagerTests.AddTeam(ManagerTests.AddGrade("other"), "class"), "art");
        Assert.Contains("<option value=\"" + grade + "\">", browser.Get("OE/web/SelectTest.aspx"));
        string books = browser.Get("OE/web/SelectTest.aspx?grade=" + grade);
        Assert.Contains("<option value=\"" + book + "\">math</option>", books);
        Assert.DoesNotContain(otherBook.ToString(), books);
    }

    [Fact]
    public void TestShowsNumberedQuestionsOfTheBook()
    {
        string user = ManagerTests.Unique("u");
        ManagerTests.AddTestUser("name", user, "pw");
        Browser browser = LogIn(new Browser(), user, "pw", false);
        // An unknown book id falls back to the grade selection.
        Assert.Contains("<select name=\"grade\">", browser.Get("OE/web/Test.aspx?book=" + Guid.NewGuid()));

        string gradeName = ManagerTests.Unique("G");
        Guid book = ManagerTests.AddBook(ManagerTests.AddTeam(ManagerTests.AddGrade(gradeName), "C1"), "B1");
        // Two chapters of three questions each. Titles run q00 to q12, so a title names its
        // chapter and place, e.g. q01 is chapter 0, question 1.
        for (int c = 0; c < 2; c++)
        {
            Guid chapter = DataLayerTests.AddChapter(book, "chapter" + c);
            for (int q = 0; q < 3; q++)
                DataLayerTests.AddQuestion(chapter, "q" + c + q, 2, "[{\"v\":\"opt" + c + q + "a\",\"a\":\"true\"},{\"v\":\"opt" + c + q + "b\",\"a\":\"false\"}]");
        }
        // The quotes and ampersand in the name check that it is HTML-encoded in the heading.
        string html = browser.Get("OE/web/Test.aspx?book=" + book + "&studentName=" + Uri.EscapeDataString("Ann & \"Bo\""));
        Assert.Contains("Ann &amp; &quot;Bo&quot;&nbsp;" + gradeName + "C1B1知识点测评", html);
        Assert.True(html.IndexOf("chapter0") < html.IndexOf("chapter1"));
        MatchCollection questions = Regex.Matches(html, @"(\d+)\. q(\d\d)");
        // Numbering runs on across chapters from 1 to 6 instead of restarting at each chapter.
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, questions.Cast<Match>().Select(m => m.Groups[1].Value));
        foreach (Match question in questions)
        {
            // Each question shows both of its own options, matched through the two digits of its
            // title.
            Assert.Contains(">opt" + question.Groups[2].Value + "a</label>", html);
            Assert.Contains(">opt" + question.Groups[2].Value + "b</label>", html);
        }
    }
}
