// Stand-in for the CKEditor.NET and CKFinder ASP.NET controls, which no package registry serves:
// the editor is a plain multi-line text box (no editor script), and the file browser only tells
// the editor where the browser lives.
using System.Web.UI.WebControls;

namespace CKEditor.NET
{
    public class CKEditorControl : TextBox
    {
        public CKEditorControl()
        {
            TextMode = TextBoxMode.MultiLine;
        }
    }
}

namespace CKFinder
{
    public class FileBrowser
    {
        public string BasePath { get; set; }

        public void SetupCKEditor(CKEditor.NET.CKEditorControl editor)
        {
            editor.Attributes["data-filebrowser"] = BasePath;
        }
    }
}
