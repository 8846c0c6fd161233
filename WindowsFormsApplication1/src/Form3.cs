namespace WindowsFormsApplication1
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	public partial class Form3 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the calendar, which starts on its fixed designer-set CurrentDate.
		/// </summary>
		public Form3()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();
		}
	}
}
