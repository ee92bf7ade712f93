namespace ShellExtensionCore {
	using App.Groups;
	using App.TypeAliases;
	using AssociationSupport;
	using Bootstrap;
	using ClipboardFiles;
	using ComRegistration;
	using Logging;
	using Model.Named;
	using ShellHandlers2;

	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// Keeps what Explorer hands over in IShellExtInit.Initialize: the selected paths, or the
	/// folder itself when the menu is opened on its background. regasm runs the register
	/// functions, which write the ShellEx keys of each handler's associations.
	/// </summary>
	[InheritedExport(typeof(INamedItem))]
	public abstract class ReadOnlyContextMenuExtension : IShellExtInit, INamedItem {
		private List<string> _SelectedPaths = new List<string>();

		public CategoryKind GetOwner() {
			return GroupAttribute.GetCategoryOrNone(GetType());
		}

		public Guid GetIdentifier() {
			return GetType().GUID;
		}

		public string DisplayName => TypeAliasAttribute.GetTypeName(GetType());

		[ComRegisterFunction]
		internal static void Register(Type a) {
			ComRegistrar.RegisterCategoryImplementations(a.GUID, GroupAttribute.GetCategoryOrNone(a), TypeAliasAttribute.GetTypeName(a),
				a.GetCustomAttributes(typeof(AssociationAttribute), true).OfType<AssociationAttribute>(), Bootstrapper.ProcessorArchitecture);
		}

		[ComUnregisterFunction]
		internal static void Unregister(Type a) {
			ComRegistrar.UnregisterCategoryImplementations(a.GUID, GroupAttribute.GetCategoryOrNone(a), TypeAliasAttribute.GetTypeName(a),
				a.GetCustomAttributes(typeof(AssociationAttribute), true).OfType<AssociationAttribute>(), Bootstrapper.ProcessorArchitecture);
		}

		int IShellExtInit.Initialize(IntPtr a, IntPtr c, IntPtr i) {
			try {
				var k = new List<string>();
				if (c != IntPtr.Zero) {
					k = ((System.Runtime.InteropServices.ComTypes.IDataObject)Marshal.GetObjectForIUnknown(c)).GetDroppedFilePaths();
				} else if (a != IntPtr.Zero) {
					var l = new StringBuilder(260);
					if (SHGetPathFromIDList(a, l)) {
						k.Add(l.ToString());
					}
				}
				SetSelectedPaths(k);
				return 0;
			} catch (Exception ex) {
				LogUncaughtException("Initialize", ex);
				return -2147467259;
			}
		}

		public void SetSelectedPaths(IEnumerable<string> a) {
			_SelectedPaths = new List<string>(a);
		}

		public IEnumerable<string> GetSelectedPaths() {
			return _SelectedPaths;
		}

		protected IEnumerable<string> Keys() => GetSelectedPaths();

		protected void WriteLine(string a) {
			Logger.Write(GetType().Name + ": " + a);
		}

		protected void LogUncaughtException(string a, Exception c) {
			Logger.Error(GetType().Name + "." + a, c);
		}

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		private static extern bool SHGetPathFromIDList(IntPtr pidl, StringBuilder path);
	}
}
