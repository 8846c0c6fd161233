namespace WindowsFormsApplication1
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	public partial class Form2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Start runs this form, so closing it ends the message loop.
		/// </summary>
		public Form2()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();
		}
	}
}
