using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Acts as a browser does against the site: keeps cookies, follows redirects, and posts a page's
/// hidden fields back with a button click.
/// </summary>
public class Browser
{
    public readonly CookieContainer Cookies = new CookieContainer();
    public string Html;

    public string Get(string path)
    {
        return Send(path, null);
    }

    public string Post(string path, IDictionary<string, string> fields)
    {
        return Send(path, string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }

    /// <summary>
    /// Posts the last page's form back to path: its hidden fields, the given fields and the button.
    /// </summary>
    public string Click(string path, string button, IDictionary<string, string> fields)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        form[button] = "x";
        foreach (KeyValuePair<string, string> f in fields)
            form[f.Key] = f.Value;
        return Post(path, form);
    }

    public string Cookie(string name)
    {
        Cookie cookie = Cookies.GetCookies(new Uri(Servers.Url))[name];
        return cookie == null ? null : cookie.Value;
    }

    private string Send(string path, string body)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Servers.Url + path);
        request.CookieContainer = Cookies;
        if (body != null)
        {
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] data = Encoding.UTF8.GetBytes(body);
            using (Stream s = request.GetRequestStream())
                s.Write(data, 0, data.Length);
        }
        HttpWebResponse response;
        try
        {
            response = (HttpWebResponse)request.GetResponse();
        }
        catch (WebException e) when (e.Response != null)
        {
            response = (HttpWebResponse)e.Response;
        }
        using (response)
        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            return Html = reader.ReadToEnd();
    }
}
