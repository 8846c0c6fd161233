/*
 * Extends rightSLE into a folder-path box: the button action and a left double-click open a folder
 * browser and, on OK, write the chosen folder into Text.
 */
using Vulcan;
using static VulcanRTFuncs.Functions;
namespace solvoVia
{
    public class FolderSLE : rightSLE
    {
        protected string sInitdir;
        protected string sTitle;

        public FolderSLE() : base()
        {
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(HandleMouseDoubleClick);
        }

        public override void HandleButton()
        {
            showFolderDialog();
        }

        public void HandleMouseDoubleClick(object o, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
                HandleButton();
        }

        public string Title
        {
            set
            {
                sTitle = value;
            }
        }

        public virtual void showFolderDialog()
        {
            System.Windows.Forms.FolderBrowserDialog filedlg = new System.Windows.Forms.FolderBrowserDialog();
            // The current text, when present, preselects that folder; sTitle becomes the browser's
            // description text.
            if (this.Text.Length > 0)
                filedlg.SelectedPath = this.Text;
            if (!Empty((__Usual)sTitle))
                filedlg.Description = sTitle;
            // Cancel keeps the text; focus returns to the box either way.
            if (filedlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                this.Text = filedlg.SelectedPath;
            Focus();
        }

        public string InitialDirectory
        {
            set
            {
                sInitdir = value;
            }
        }
    }
}
