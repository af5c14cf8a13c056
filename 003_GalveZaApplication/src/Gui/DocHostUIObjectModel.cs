/*
 * COM interop declarations for hosting an MSHTML document: the IDocHostUIHandler callback
 * interface with its info struct, flag enums, message struct and HRESULT codes, plus ICustomDoc
 * and two script-callable IDispatch interfaces. A host object implementing IDocHostUIHandler is
 * passed to ICustomDoc.SetUIHandler on the document. The document then calls back into it, for
 * example GetHostInfo to read a DOCHOSTUIINFO whose dwFlags holds OR-ed DOCHOSTUIFLAG bits, and
 * ShowContextMenu or TranslateAccelerator, whose results use the HRESULT constants.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using mshtml;

namespace GalveZa.Application.Gui
{
	#region Coclasses

	#region IDocHostUIHandler

	/// <summary>
	/// Filled by the host in GetHostInfo: cbSize holds the struct size, dwFlags combines
	/// DOCHOSTUIFLAG values, dwDoubleClick takes a DOCHOSTUIDBLCLK value, and both strings are
	/// marshaled as BSTRs.
	/// </summary>
	public struct DOCHOSTUIINFO
		{
		public uint cbSize;
		public uint dwFlags;
		public uint dwDoubleClick;
		[MarshalAs(UnmanagedType.BStr)] 
		public string pchHostCss;
		[MarshalAs(UnmanagedType.BStr)] 
		public string pchHostNS;

		};

	#region Constants

	public enum DOCHOSTUIDBLCLK
		{
		DOCHOSTUIDBLCLK_DEFAULT    = 0,
		DOCHOSTUIDBLCLK_SHOWPROPERTIES = 1,
		DOCHOSTUIDBLCLK_SHOWCODE = 2
		};

	/// <summary>
	/// Every value is a distinct power of two so flags combine with OR, e.g. NO3DBORDER | SCROLL_NO
	/// = 4 | 8 = 12.
	/// </summary>
	public enum DOCHOSTUIFLAG
		{
		DOCHOSTUIFLAG_DIALOG = 1,
		DOCHOSTUIFLAG_DISABLE_HELP_MENU = 2,
		DOCHOSTUIFLAG_NO3DBORDER = 4,
		DOCHOSTUIFLAG_SCROLL_NO = 8,
		DOCHOSTUIFLAG_DISABLE_SCRIPT_INACTIVE = 16,
		DOCHOSTUIFLAG_OPENNEWWIN = 32,
		DOCHOSTUIFLAG_DISABLE_OFFSCREEN = 64,
		DOCHOSTUIFLAG_FLAT_SCROLLBAR = 128,
		DOCHOSTUIFLAG_DIV_BLOCKDEFAULT = 256,
		DOCHOSTUIFLAG_ACTIVATE_CLIENTHIT_ONLY = 512,
		DOCHOSTUIFLAG_OVERRIDEBEHAVIORFACTORY = 1024,
		DOCHOSTUIFLAG_CODEPAGELINKEDFONTS = 2048,
		DOCHOSTUIFLAG_URL_ENCODING_DISABLE_UTF8 = 4096,
		DOCHOSTUIFLAG_URL_ENCODING_ENABLE_UTF8 = 8192,
		DOCHOSTUIFLAG_ENABLE_FORMS_AUTOCOMPLETE = 16384,
		DOCHOSTUIFLAG_ENABLE_INPLACE_NAVIGATION = 65536,
		DOCHOSTUIFLAG_IME_ENABLE_RECONVERSION = 131072,
		DOCHOSTUIFLAG_THEME = 262144,
		DOCHOSTUIFLAG_NOTHEME = 524288,
		DOCHOSTUIFLAG_NOPICS = 1048576,
		DOCHOSTUIFLAG_NO3DOUTERBORDER = 2097152,
		DOCHOSTUIFLAG_DELEGATESIDOFDISPATCH = 4194304,
		};

	public enum DOCHOSTUITYPE
		{
		DOCHOSTUITYPE_BROWSE = 0,
		DOCHOSTUITYPE_AUTHOR = 1
		};
	#endregion

	/// <summary>
	/// Sequential layout so the fields line up with the native message passed by reference to
	/// TranslateAccelerator.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagMSG
		{
		public IntPtr hwnd;
		public uint message;
		public uint wParam;
		public Int32 lParam;
		public uint time;
		public mshtml.tagPOINT pt;
		};

	/// <summary>
	/// Standard COM result codes; the unchecked casts are needed because values such as 0x80004001
	/// exceed int.MaxValue, and an overflowing constant conversion would not compile otherwise.
	/// </summary>
	internal struct HRESULT
		{
		public const int S_OK = 0x00000000;
		public const int S_FALSE = 0x00000001;
		public const int E_NOTIMPL = unchecked((int)0x80004001); //-2147467263;
		public const int E_INVALIDARG = unchecked((int)0x80070057); //-2147024809;
		public const int E_NOINTERFACE = unchecked((int)0x80004002);
		public const int E_FAIL = unchecked((int)0x80004005);
		public const int E_UNEXPECTED = unchecked((int)0x8000FFFF);
		}

	/// <summary>
	/// ComImport over an IUnknown vtable: methods are called by slot, so their order must match the
	/// native interface exactly, and PreserveSig hands return values through raw instead of turning
	/// failures into exceptions.
	/// </summary>
	[ComImport,
	Guid("BD3F23C0-D43E-11CF-893B-00AA00BDCE1A"), 
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDocHostUIHandler
		{
		/// <summary>
		/// Returning S_OK tells the document the host handled the menu; S_FALSE lets the default
		/// menu appear.
		/// </summary>
		[PreserveSig]
		uint ShowContextMenu(uint dwID, 
		                     ref mshtml.tagPOINT ppt, 
		                     [MarshalAs(UnmanagedType.IUnknown)] object pcmdtReserved, 
		                     [MarshalAs(UnmanagedType.IDispatch)] object pdispReserved);

		[PreserveSig]
		void GetHostInfo(ref DOCHOSTUIINFO pInfo);

		[PreserveSig]
		void ShowUI(uint dwID, 
		            IntPtr pActiveObject, 
		            IntPtr pCommandTarget, 
		            IntPtr pFrame, 
		            IntPtr pDoc);

		[PreserveSig]
		void HideUI();

		[PreserveSig]
		void UpdateUI();

		[PreserveSig]
		void EnableModeless(int fEnable);

		[PreserveSig]
		void OnDocWindowActivate(int fActivate);

		[PreserveSig]
		void OnFrameWindowActivate(int fActivate);

		[PreserveSig]
		void ResizeBorder(ref tagRECT prcBorder, 
		                  IntPtr pUIWindow, 
		                  int fRameWindow);

		/// <summary>
		/// S_FALSE lets the document process the key itself; S_OK marks it as handled by the host.
		/// </summary>
		[PreserveSig]
		uint TranslateAccelerator(ref tagMSG lpmsg, ref Guid pguidCmdGroup, uint nCmdID);

		[PreserveSig]
		void GetOptionKeyPath(ref string pchKey, uint dw);

		[PreserveSig]
		void GetDropTarget(IntPtr pDropTarget, 
		                   ref IntPtr ppDropTarget);

		/// <summary>
		/// The object returned here is what page script sees as window.external.
		/// </summary>
		[PreserveSig]
		void GetExternal([MarshalAs(UnmanagedType.IDispatch)] out object ppDispatch);

		[PreserveSig]
		void TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut);

		[PreserveSig]
		void FilterDataObject(IDataObject pDO, ref IDataObject ppDORet);
		};

	#endregion

	#region ICustomDoc
	/// <summary>
	/// The document object is cast to this interface and SetUIHandler installs the host's
	/// IDocHostUIHandler.
	/// </summary>
	[ComImport(), 
	Guid("3050F3F0-98B5-11CF-BB82-00AA00BDCE0B"), 
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ICustomDoc
		{
		[PreserveSig] 
		void SetUIHandler(IDocHostUIHandler pUIHandler);
		};
	#endregion

	#region ITest

	/// <summary>
	/// IDispatch-based, so script can call these members late-bound by name, e.g. through the
	/// object GetExternal returns.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IJSCallable
		{
		bool ZenneNexIsApplicationHost();
		bool ProcessReportSubmit();
		};

	/// <summary>
	/// Declares the same two members as IJSCallable.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ITest
		{
		bool ZenneNexIsApplicationHost();
		bool ProcessReportSubmit();
		};

	#endregion

	#endregion
}
