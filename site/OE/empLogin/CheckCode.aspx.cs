using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// The login captcha: a PNG of four random characters, kept in Session["CheckCode"] for the
/// login page to compare.
/// </summary>
public partial class OE_empLogin_CheckCode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // I, O, 0 and 1 are left out of the alphabet. Its 32 symbols over four places give 32^4 =
        // 1,048,576 possible codes.
        const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        Random random = new Random();
        string code = string.Empty;
        for (int i = 0; i < 4; i++)
            code += chars[random.Next(chars.Length)];
        // Each request replaces the code held in the session, so only the most recent image
        // matches.
        Session["CheckCode"] = code;

        using (Bitmap image = new Bitmap(64, 24))
        using (Graphics g = Graphics.FromImage(image))
        using (Font font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
        using (MemoryStream png = new MemoryStream())
        {
            g.Clear(Color.White);
            for (int i = 0; i < 6; i++)
                g.DrawLine(Pens.Silver, random.Next(64), random.Next(24), random.Next(64), random.Next(24));
            g.DrawString(code, font, Brushes.DarkBlue, 2, 1);
            image.Save(png, ImageFormat.Png);
            Response.ContentType = "image/png";
            Response.BinaryWrite(png.ToArray());
            // Ends the page so the response body holds only the PNG bytes.
            Response.End();
        }
    }
}
