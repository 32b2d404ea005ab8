using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Jayrock.Json;
using OE_BLL;
using OE_DAL;
using OE_DBUtility;
using OE_Model;
using Xunit;

[Collection("servers")]
public class DataLayerTests
{
    public static Guid AddChapter(Guid book, string name)
    {
        SOLLAZO_QB_Type_Model chapter = new SOLLAZO_QB_Type_Model { t_id = Guid.NewGuid(), t_bid = book, t_name = name, t_note = "" };
        Assert.True(new SOLLAZO_QB_Type_BLL().Add(chapter));
        return chapter.t_id;
    }

    public static JsonArray Options(string json)
    {
        JsonArray options = new JsonArray();
        // Jayrock reads the whole JSON array text into the array the Add overloads take.
        options.Import(new JsonTextReader(new StringReader(json)));
        return options;
    }

    public static Guid AddQuestion(Guid chapter, string title, int type, string options)
    {
        SOLLAZO_QB_ChoiceQuestion_Model question = new SOLLAZO_QB_ChoiceQuestion_Model { cq_id = Guid.NewGuid(), cq_tid = chapter, cq_type = type, cq_title = title, cq_sort = 1 };
        Assert.True(new SOLLAZO_QB_ChoiceQuestion_BLL().Add(question, Options(options)));
        return question.cq_id;
    }

    [Fact]
    public void GradeRoundTrip()
    {
        SOLLAZO_Grade_BLL bll = new SOLLAZO_Grade_BLL();
        // The random prefix makes the Like filter below match only these three rows, so count is
        // 3.
        string prefix = "RT" + Guid.NewGuid().ToString("N").Substring(0, 6);
        Guid[] ids = new Guid[3];
        for (int i = 0; i < 3; i++)
        {
            ids[i] = Guid.NewGuid();
            // g_sort runs 10, 9, 8 for ids[0], ids[1], ids[2].
            Assert.True(bll.Add(new SOLLAZO_Grade_Model { g_id = ids[i], g_name = prefix + i, g_sort = 10 - i, g_cdate = new DateTime(2026, 1, 2, 3, 4, 5), g_udate = DateTime.MinValue }));
        }
        SOLLAZO_Grade_Model model = bll.GetModel(ids[0]);
        Assert.Equal(prefix + "0", model.g_name);
        Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), model.g_cdate);
        model.g_name = prefix + "x";
        Assert.True(bll.Update(model));
        Assert.Equal(prefix + "x", bll.GetModel(ids[0]).g_name);

        int count;
        MyQuery query = new MyQuery(new MyFrom(SOLLAZO_Grade_DAL.TableName));
        query.AddColumn(SOLLAZO_Grade_DAL.g_id);
        query.AddColumn(SOLLAZO_Grade_DAL.g_sort);
        query.AddOrder(SOLLAZO_Grade_DAL.g_sort);
        query.AddParam(SOLLAZO_Grade_DAL.g_nameParam(), prefix, OperType.Like);
        // Page 1 holds two rows and page 2 the last one. count comes from the second call, and it
        // must be the full total, not the page size.
        DataTable first = bll.PageingQuery(1, 2, query, out count);
        DataTable second = bll.PageingQuery(2, 2, query, out count);
        Assert.Equal(3, count);
        // Pages come back in reverse of the query order: g_sort 8, 9 then 10.
        Assert.Equal(new object[] { ids[1], ids[2] }, new[] { first.Rows[0]["g_id"], first.Rows[1]["g_id"] });
        Assert.Single(second.Rows);
        Assert.Equal(ids[0], second.Rows[0]["g_id"]);

        // DeleteList returns the number of rows removed. ids[2] stays untouched.
        Assert.Equal(2, bll.DeleteList(new[] { ids[0].ToString(), ids[1].ToString() }));
        Assert.Null(bll.GetModel(ids[0]));
        Assert.NotNull(bll.GetModel(ids[2]));
    }

    [Fact]
    public void QuestionWithBadAnswerLeavesNothing()
    {
        Guid chapter = AddChapter(Guid.NewGuid(), "bad answer");
        SOLLAZO_QB_ChoiceQuestion_Model question = new SOLLAZO_QB_ChoiceQuestion_Model { cq_id = Guid.NewGuid(), cq_tid = chapter, cq_type = 2, cq_title = "Q", cq_sort = 1 };
        // "maybe" is not a boolean, so the options fail to parse. Neither the question nor any of
        // its options may remain afterwards.
        Assert.Throws<FormatException>(() => new SOLLAZO_QB_ChoiceQuestion_BLL().Add(question, Options("[{\"v\":\"yes\",\"a\":\"true\"},{\"v\":\"no\",\"a\":\"maybe\"}]")));
        Assert.Null(new SOLLAZO_QB_ChoiceQuestion_BLL().GetModel(question.cq_id));
        Assert.Equal(0, new SOLLAZO_QB_Option_BLL().GetWhereCount(SOLLAZO_QB_Option_DAL.qo_cpidParam(), question.cq_id, OperType.Equal));
        // The next writer is not held up by the abandoned transaction.
        AddQuestion(chapter, "after", 2, "[{\"v\":\"a\",\"a\":\"true\"}]");
    }

    [Fact]
    public void UpdateWithBadAnswerKeepsTheOldOptions()
    {
        string bad = "[{\"v\":\"new\",\"a\":\"true\"},{\"v\":\"no\",\"a\":\"maybe\"}]";
        SOLLAZO_QB_ChoiceQuestion_BLL bank = new SOLLAZO_QB_ChoiceQuestion_BLL();
        Guid question = AddQuestion(AddChapter(Guid.NewGuid(), "update"), "Q", 2, "[{\"v\":\"old\",\"a\":\"true\"}]");
        // A failed update keeps the old options, both in the bank and in a paper copy.
        Assert.Throws<FormatException>(() => bank.Update(bank.GetModel(question), Options(bad)));
        Assert.Equal("old", new SOLLAZO_QB_Option_BLL().GetWhereDataRow(SOLLAZO_QB_Option_DAL.qo_cpidParam(), question, OperType.Equal)["qo_option"]);

        SOLLAZO_ChoiceQuestion_BLL paper = new SOLLAZO_ChoiceQuestion_BLL();
        SOLLAZO_ChoiceQuestion_Model copy = new SOLLAZO_ChoiceQuestion_Model { cq_id = Guid.NewGuid(), cq_tpid = QuestionBankTests.AddPaper(), cq_type = 2, cq_title = "Q", cq_sort = 1 };
        Assert.True(paper.Add(copy, Options("[{\"v\":\"old\",\"a\":\"true\"}]")));
        Assert.Throws<FormatException>(() => paper.Update(copy, Options(bad)));
        Assert.Equal("old", new SOLLAZO_Option_BLL().GetWhereDataRow(SOLLAZO_Option_DAL.o_cpidParam(), copy.cq_id, OperType.Equal)["o_option"]);
    }

    [Fact]
    public void ChapterWithQuestionCannotBeDeleted()
    {
        Guid chapter = AddChapter(Guid.NewGuid(), "in use");
        AddQuestion(chapter, "Q", 1, "[{\"v\":\"right\",\"a\":\"true\"}]");
        // The database refuses to delete a chapter that still has a question. The error comes out
        // as SqlException and the row is kept.
        Assert.Throws<SqlException>(() => new SOLLAZO_QB_Type_BLL().DeleteItem(chapter));
        Assert.NotNull(new SOLLAZO_QB_Type_BLL().GetModel(chapter));
    }

    [Fact]
    public void RandomChaptersComeFromTheBook()
    {
        Guid book = Guid.NewGuid();
        for (int i = 0; i < 4; i++)
            AddChapter(book, "chapter " + i);
        // A chapter of another book must never be drawn.
        AddChapter(Guid.NewGuid(), "other book");
        // Asks for 3 of the book's 4 chapters, so the draw is a subset.
        DataTable top = new SOLLAZO_QB_Type_BLL().GetRandomTop(book, 3);
        Assert.Equal(3, top.Rows.Count);
        foreach (DataRow row in top.Rows)
            Assert.Equal(book, new SOLLAZO_QB_Type_BLL().GetModel((Guid)row["t_id"]).t_bid);
    }
}
