namespace WindowsFormsApplication1
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Values are set after InitializeComponent, because the fields exist only once it has run.
		/// </summary>
		public Form1()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();
			this.rightSLE1.Value = "FieldSpec:='Char_50_Caps'  ProcessEnter:=Ignore";
			this.rightSLE2.Value = "FieldSpec:=NULL  ProcessEnter:=Auto";
		}
	}
}
