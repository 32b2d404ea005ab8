using System.Data;
using System.Data.SqlClient;
using OE_Common;
using OE_DAL;
using OE_DBUtility;
using Xunit;

/// <summary>
/// No collection attribute: these tests only build SQL text and strings, so they may run in
/// parallel with the server tests.
/// </summary>
public class LayerRulesTests
{
    [Fact]
    public void QueryJoinsFiltersAndOrders()
    {
        MyFrom from = new MyFrom(SOLLAZO_Book_DAL.TableName);
        from.InnerJoin(SOLLAZO_Book_DAL.TableName, SOLLAZO_Team_DAL.TableName, SOLLAZO_Book_DAL.b_tid, SOLLAZO_Team_DAL.tm_id);
        MyQuery query = new MyQuery(from);
        query.AddColumn(SOLLAZO_Book_DAL.b_id);
        // The second argument becomes an alias: "tm_name as b_tid".
        query.AddColumn(SOLLAZO_Team_DAL.tm_name, SOLLAZO_Book_DAL.b_tid);
        query.AddOrder(SOLLAZO_Book_DAL.b_sort, true);
        query.AddOrder(SOLLAZO_Book_DAL.b_index);
        // Equal gives "=", BLike matches from the start, and Like matches anywhere. The conditions
        // are joined with AND in the order they were added.
        query.AddParam(SOLLAZO_Book_DAL.b_tidParam(), System.Guid.Empty, OperType.Equal);
        query.AddParam(SOLLAZO_Book_DAL.b_nameParam(), "Ma", OperType.BLike);
        query.AddParam(SOLLAZO_Book_DAL.b_sortParam(), 3, OperType.Like);

        Assert.Equal("SOLLAZO_Book inner join SOLLAZO_Team on SOLLAZO_Book.b_tid=SOLLAZO_Team.tm_id", query.ToFrom());
        Assert.Equal("b_tid=@b_tid AND b_name LIKE CONCAT(@b_name,'%') AND b_sort LIKE CONCAT('%',@b_sort,'%')", query.ToWhere());
        Assert.Equal("b_sort Desc,b_index ASC", query.ToOrder());
        // The reverse order flips every direction. Paging relies on this.
        Assert.Equal("b_sort ASC,b_index DESC", query.ToReverseOrder());
        Assert.Equal("SELECT b_id,tm_name as b_tid FROM " + query.ToFrom() + " WHERE " + query.ToWhere() + " Order by b_sort Desc,b_index ASC", query.ToSql());
        // Index 1 is the b_name parameter. It must carry the value typed as NVarChar.
        SqlParameter name = query.ToParameter()[1];
        Assert.Equal("Ma", name.Value);
        Assert.Equal(SqlDbType.NVarChar, name.SqlDbType);
    }

    [Fact]
    public void RawConditionHasNoParameter()
    {
        MyQuery query = new MyQuery(new MyFrom("SOLLAZO_Grade"));
        query.AddParam("g_sort > 1");
        Assert.Equal("SELECT * FROM SOLLAZO_Grade WHERE g_sort > 1", query.ToSql());
        // A raw condition still takes a slot in the parameter array, but that slot is null.
        Assert.Null(query.ToParameter()[0]);
    }

    [Fact]
    public void EncryptionRoundTripsWithDefaultKeyAndDiffersByKey()
    {
        string text = "pass word/密码+=";
        string byDefault = EncryptString.Encrypt(text, EncryptString.defaultKey);
        string byPass = EncryptString.Encrypt(text, EncryptString.passKey);
        Assert.Equal(text, EncryptString.Decrypt(byDefault));
        // The same key and text always encrypt to the same string.
        Assert.Equal(byPass, EncryptString.Encrypt(text, EncryptString.passKey));
        Assert.NotEqual(byDefault, byPass);
        // The output uses only letters, digits, "_" and "-". Decrypt takes no key and recovers
        // text encrypted with defaultKey.
        Assert.DoesNotMatch("[^A-Za-z0-9_-]", byDefault + byPass);
    }

    [Fact]
    public void InputTextTrimsAndCuts()
    {
        // The text is trimmed first, then cut to the length given. null gives an empty string.
        Assert.Equal("abc", PageValidate.InputText("  abcdef ", 3));
        Assert.Equal("ab", PageValidate.InputText(" ab ", 50));
        Assert.Equal("", PageValidate.InputText(null, 5));
    }
}
