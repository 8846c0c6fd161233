/*
 * Defines a 50-character Character field spec, which Form1's rightSLE1 names through FieldSpec.
 */
namespace WindowsFormsApplication1
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	public class Char_50_Caps : solvoVia.PictureSpec
	{
		public Char_50_Caps() : base(solvoVia.SLEType.Character, 50)
		{
			// One "!" plus 49 "X" gives 50 picture positions, matching the length passed to the
			// base constructor.
			base.Picture = "!" + VulcanRTFuncs.Functions.Replicate("X", 49u);
		}
	}
}
