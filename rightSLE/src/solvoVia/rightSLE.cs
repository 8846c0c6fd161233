#region Using Directives

using System;
using System.Windows.Forms;
using System.Timers;

using Vulcan;
using VulcanRTFuncs;


#endregion

namespace solvoVia {
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto,  CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	public class PictureSpec 
	{
		/// <summary>
		/// The nSLEType protected member
		/// </summary>
		protected SLEType nSLEType;
		/// <summary>
		/// The nLength protected member
		/// </summary>
		protected int nLength;
		/// <summary>
		/// The nDecimals protected member
		/// </summary>
		protected int nDecimals;
		/// <summary>
		/// The cPicture protected member
		/// </summary>
		protected string cPicture;
		/// <summary>
		/// The cName protected member
		/// </summary>
		protected string cName = "PictureSpec";
		/// <summary>
		/// default constructor
		/// </summary>
		public PictureSpec()
		{
		}
		/// <summary>
		/// constructor
		/// </summary>
		public PictureSpec(string cDataType)
		{
			SetDataType(cDataType);
			// Numeric and character fields have no usable default width, so they must use a
			// constructor that takes a length.
			if ((nSLEType == SLEType.Numeric ) || (nSLEType == SLEType.Character)) 
			{
				throw new System.ApplicationException("Error - Length Required");
			}
		}
		/// <summary>
		/// constructor
		/// </summary>
		public PictureSpec(string cDataType, int nDataLength)
		{
			SetDataType(cDataType);
			nLength = nDataLength;
			// Type is set first because the length rule depends on it.
			if (((nSLEType == SLEType.Numeric ) || (nSLEType == SLEType.Character)) && (nLength == 0)) {
				throw new System.ApplicationException("Error - Length > 0 Required");
			} 
			nDecimals = 0;
		}
		/// <summary>
		/// constructor
		/// </summary>
		public PictureSpec(string cDataType, int nDataLength, int nDecimalLength)
		{
			SetDataType(cDataType);
			nLength = nDataLength;
			if (((nSLEType == SLEType.Numeric ) || (nSLEType == SLEType.Character)) && (nLength == 0)) {
				throw new System.ApplicationException("Error - Length > 0 Required");
			} 
			nDecimals = nDecimalLength;
		}
		/// <summary>
		/// constructor
		/// </summary>
		public PictureSpec(SLEType nDataType)
		{
			nSLEType = nDataType;
			if ((nSLEType == SLEType.Numeric ) || (nSLEType == SLEType.Character)) 
			{
				throw new System.ApplicationException("Error - Length Required");
			}
		}
		/// <summary>
		/// constructor
		/// </summary>
		public PictureSpec(SLEType nDataType, int nDataLength)
		{
			nSLEType = nDataType;
			nLength = nDataLength;
			if (((nSLEType == SLEType.Numeric ) || (nSLEType == SLEType.Character)) && (nLength == 0)) {
				throw new System.ApplicationException("Error - Length > 0 Required");
			} 
			nDecimals = 0;
		}
		/// <summary>
		/// constructor
		/// </summary>
		public PictureSpec(SLEType nDataType, int nDataLength, int nDecimalLength)
		{
			nSLEType = nDataType;
			nLength = nDataLength;
			if (((nSLEType == SLEType.Numeric ) || (nSLEType == SLEType.Character)) && (nLength == 0)) {
				throw new System.ApplicationException("Error - Length > 0 Required");
			} 
			nDecimals = nDecimalLength;
		}
		/// <summary>
		/// SetDataType method for the PictureSpec class
		/// </summary>
		public void SetDataType(string cDataType)
		{
			String typeChar = Functions.Upper(cDataType);
			// "M" is treated as character and "F" as numeric; any other code, including a
			// lowercase one after Upper, that is not listed throws.
			if (typeChar == "C" || typeChar == "M") {
				nSLEType = SLEType.Character;
			} else if (typeChar == "N" || typeChar == "F") {
				nSLEType = SLEType.Numeric;
			} else if (typeChar == "L") {
				nSLEType = SLEType.Logic;
			} else if (typeChar == "D") {
				nSLEType = SLEType.Date;
			} else {
				throw new System.ApplicationException("Error - Invalid datatype passed");
			}		
		}
		/// <summary>
		/// Transform method for the PictureSpec class
		/// </summary>
		public string Transform(string cValue)
		{
			string cPic;		
			bool showScientific =  false;
            // An explicit Picture always wins; the type-driven masks below apply only while
            // Picture is null.
            if (cPicture == null) 
			{
				if (nSLEType == SLEType.Numeric ) 	
				{
					if (nDecimals == 0)
					{
						// With no decimals every position is a digit: length 5 gives the mask
						// "99999".
						cPic = rightSLE_WPF.Functions.Transform(Functions.Val(cValue), (Functions.Replicate("9",(uint)nLength)));
					}
					else
					{
						// The integer part takes the length minus the decimals and one place for
						// the point: length 8 with 2 decimals gives "99999.99".
						cPic = rightSLE_WPF.Functions.Transform(Functions.Val(cValue), (Functions.Replicate("9",(uint)(nLength - nDecimals - 1)) + "."+ Functions.Replicate("9",(uint)(nDecimals))));
					}
					// A picture result starting with "*" means the value did not fit the generated
					// mask, so the raw value is laid out by hand instead. SetScience returns the
					// previous setting, which is restored right after the ToString call.
					if (Functions.SubStr3(cPic, 1, 1) == "*") {
						showScientific = Functions.SetScience(true);
						string MyString = cValue.ToString();
						Functions.SetScience(showScientific);
						// trim leading/trailing blanks before length check
						if (MyString.Length > nLength) 
						{
							MyString = MyString.Trim();
							if (MyString.Length > nLength) {
								if (showScientific) {
									// Still too long after trimming: zeros in the overflow picture
									// are turned into "*" when the previous science setting was
									// on.
									cPic = Functions.StrTran(cPic,"0","*");
								}
							}
							else if (MyString.Length == nLength)
							{
								cPic = Functions.Left(MyString,(uint)nLength);
							}
							else
							{
								// Right-aligns a trimmed value shorter than the field: with
								// nLength 8 and "12.5" this gives four spaces then "12.5".
								cPic = Functions.Space((uint)(nLength - MyString.Length)) + MyString;
							}
						}
						else
						{
							cPic = MyString;
						}
					} 
				} else {
					// A null value of a non-numeric type displays as empty.
					if (cValue == null) {
						cPic = "";
					} else {
						cPic = cValue.ToString();
					}
				}
			} else {
				cPic = nSLEType == SLEType.Numeric ? rightSLE_WPF.Functions.Transform(Functions.Val(cValue), cPicture) : global::rightSLE.Functions.Transform(cValue, cPicture);
			}
			return(cPic);
		}
		/// <summary>
		/// Val method for the PictureSpec class
		/// </summary>
		public __Usual Val(string cString)
		{
			// Null input yields an empty string for every field type rather than an empty value of
			// that type.
			if (cString != null) {
                string cPic;
				if (nSLEType ==  SLEType.Numeric) {
					cPic = "N";
					return(Functions.Unformat(cString, cPicture, cPic));
				} else if (nSLEType == SLEType.Date) {
					cPic = "D";
					return(Functions.Unformat(cString, cPicture, cPic));
				} else if (nSLEType == SLEType.Logic) {
					cPic = "L";
					return(Functions.Unformat(cString, cPicture, cPic));
				} else if (nSLEType == SLEType.Character) {
					cPic = "C";
					return(Functions.Unformat(cString, cPicture, cPic));
				}
			} else {
				return "";
			}
			// Reached only if nSLEType holds a value outside the four handled types.
			return default(__Usual);
		}
		/// <summary>
		/// Decimals method for the PictureSpec class
		/// </summary>
		/// <value>returns numeric</value>
		public int Decimals
		{
			get{ return( nDecimals);}
			set{ 
				// Decimals may only be set once the type is numeric, so set Type before Decimals.
				if (nSLEType ==  SLEType.Numeric) {
					nDecimals = value;
				} else {
					throw new System.ApplicationException("Decimals not valid for a non numeric SLE");
				}
			}
		}
		/// <summary>
		/// Type method for the PictureSpec class
		/// </summary>
		/// <value>returns numeric</value>
		public SLEType Type
		{
			get{ return( nSLEType);	}
			// Setting Type does not recheck Length or Decimals against the new type.
			set{ nSLEType = value;}
		}
		/// <summary>
		/// Length property for the PictureSpec class
		/// </summary>
		/// <value>returns numeric</value>
		public int Length
		{
			get{ return( nLength);}
			// Zero length is refused for numeric and character fields only; negative values are
			// not checked here.
			set{ if (((nSLEType == SLEType.Numeric ) || (nSLEType == SLEType.Character)) && (value == 0)) {
					throw new System.ApplicationException("Error - Length > 0 Required");
				} 
				nLength = value;
			}
		}
		/// <summary>
		/// Name property of the PictureSpec class
		/// </summary>
		/// <value>returns character</value>
		public string Name
		{
			get { return cName; }
			set{ cName = value;}
		}
		/// <summary>
		/// Picture property of PictureSpec class
		/// </summary>
		/// <value>returns char</value>
		public string Picture
		{
			get{ return(cPicture); }
			set{ cPicture = value; }
		}
		/// <summary>
		/// TypeAsString property of PictureSpec class
		/// </summary>
		/// <value>returns char</value>
		public string TypeasString
		{
			get{
				string cType;
				try {
					if (nSLEType == SLEType.Numeric) {
						cType = "N";
					} else if (nSLEType == SLEType.Character ) {
						cType = "C";
					} else if (nSLEType == SLEType.Date ) {
						cType = "D";
					} else if (nSLEType == SLEType.Logic ) {
						cType = "L";
					} else {
						// Any type not listed reports as character.
						cType = "C";
					}
				} catch (NullReferenceException) {
					return("U");
				}
				return(cType);
			}
		}
	}
	
	/// <summary>
	/// SearchSLE subclasses rightSLE object.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto,  CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	public class SearchSLE : rightSLE {
		/// <summary>
		/// cMethodToCall
		/// </summary>
		protected string cMethodToCall;

		public SearchSLE() {
			// Default lookup method name on the owner; SearchSLE.SearchMethod set to null restores
			// it.
			cMethodToCall="sleSearch";
			this.MouseDoubleClick +=new MouseEventHandler(HandleMouseDoubleClick);
		}
			
		public void showSearchDialog() 
		{
			try{
			// The lookup runs only if the owner exposes a method of that name; otherwise the
			// button and double-click do nothing.
			if (global::rightSLE.Functions.CheckMethod(Owner,cMethodToCall)) {
				object[] o = new object[2];
				// changed to the owner because the sleSearch
				// method is on the parent of the SLE.
				// this call has to be exposed or it doesn't work
				o[0] = this;
				o[1] = Text;
				global::rightSLE.Functions.RunDynamicMethod(oOwner,cMethodToCall,o);
			}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			};
		}

		public override void HandleButton() 
		{
			this.showSearchDialog();
		}

		public void HandleMouseDoubleClick(object o, MouseEventArgs e) 
		{
			// Only a left double-click starts the lookup.
			if (e.Button == MouseButtons.Left) {
				this.HandleButton();
			}
		}
		
		public string SearchMethod 
		{
			set {
				if (value == null) {
					cMethodToCall = "sleSearch";
				} else {
					cMethodToCall = value;
				}
			}
		}
	}
}
