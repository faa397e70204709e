using System;
using Microsoft.Practices.EnterpriseLibrary.Logging; 
using System.Linq; 
using System.Windows.Forms;

namespace Syrinex.Direct.Branch
{
	/// <summary>
	/// IWin32Window implementation for displaying forms modally from ActiveX controls.
	/// </summary>
	public class ParentWindowHandle : IWin32Window
	{
		IntPtr	    _parent;
		int			_nParent;

		/// <summary>
		/// Creates an instance.
		/// </summary>
		/// <param name="parentHwnd">Parent window handle.</param>
		public ParentWindowHandle (int parentHwnd)
		{ 
			// Stores the raw int so Equals can compare it without converting the IntPtr.
			_nParent	 = parentHwnd;
            _parent = (IntPtr)parentHwnd;
		}

		#region IWin32Window Members

		public IntPtr Handle
		{ 
			get { return _parent; }
		} 

		#endregion

		/// <summary>
		/// Checks for the same parent window.
		/// </summary>
		/// <param name="parentHwnd">Another parent window handle.</param>
		/// <returns>True if same parent window.</returns>
		public bool Equals (int parentHwnd)
		{
           // Compares only the handle value, not whether the window still exists.
           return (_nParent == parentHwnd);
		} 
	} 
}
