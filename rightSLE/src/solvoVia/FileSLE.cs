/*
 * Extends rightSLE into a file-path box: the button action and a left double-click both open a
 * file dialog and, on OK, put the chosen path into Text. DialogType picks an open dialog for
 * OpenDialog or Auto and a save dialog for any other value; Filter, InitialDirectory and Title are
 * stored and applied each time the dialog opens.
 */
using Vulcan;
using static VulcanRTFuncs.Functions;
namespace solvoVia
{
    public class FileSLE : rightSLE
    {
        /// <summary>
        /// Set to OpenDialog by the constructor until DialogType changes it.
        /// </summary>
        protected FileType nDialogType;
        protected string cFilter;
        public string sInitdir;
        public string sTitle;

        public FileSLE() : base()
        {
            nDialogType = FileType.OpenDialog;
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(HandleMouseDoubleClick);
        }

        public override void HandleButton()
        {
            showFileDialog();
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

        public virtual void showFileDialog()
        {
            if (nDialogType == FileType.OpenDialog || nDialogType == FileType.Auto)
            {
                System.Windows.Forms.OpenFileDialog filedlg = new System.Windows.Forms.OpenFileDialog();
                // Without a set filter, a text/all-files filter is used with index 2, so "All
                // files" is preselected; FilterIndex is 1-based, so a custom filter starts on its
                // first entry.
                if ((cFilter == null) != true)
                {
                    filedlg.Filter = cFilter;
                    filedlg.FilterIndex = 1;
                }
                else
                {
                    filedlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                    filedlg.FilterIndex = 2;
                }
                // The start folder is applied only while the box holds no text.
                if (!Empty((__Usual)sInitdir) && Empty((__Usual)Text))
                    filedlg.InitialDirectory = sInitdir;
                if (!Empty((__Usual)sTitle))
                    filedlg.Title = sTitle;
                // Cancel leaves Text unchanged; focus returns to the box either way.
                if (filedlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    Text = filedlg.FileName;
                Focus();
            }
            else
            {
                // The save branch repeats the filter, folder and title rules of the open branch
                // with a SaveFileDialog.
                System.Windows.Forms.SaveFileDialog filedlg = new System.Windows.Forms.SaveFileDialog();
                if ((cFilter == null) != true)
                {
                    filedlg.Filter = cFilter;
                    filedlg.FilterIndex = 1;
                }
                else
                {
                    filedlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                    filedlg.FilterIndex = 2;
                }
                if (!Empty((__Usual)sInitdir) && Empty((__Usual)Text))
                    filedlg.InitialDirectory = sInitdir;
                if (!Empty((__Usual)sTitle))
                    filedlg.Title = sTitle;
                if (filedlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    Text = filedlg.FileName;
                Focus();
            }
        }

        public FileType DialogType
        {
            get
            {
                return nDialogType;
            }

            set
            {
                nDialogType = value;
            }
        }

        public string InitialDirectory
        {
            set
            {
                sInitdir = value;
            }
        }

        public string Filter
        {
            set
            {
                cFilter = value;
            }
        }
    }
}
