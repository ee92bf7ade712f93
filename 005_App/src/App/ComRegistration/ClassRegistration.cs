/*
 * Holds the settings of one COM class registration: a class id, a ComCategory value, several
 * string settings, an enabled flag, a RegistrationInfo and a list of EnumValueResolver entries.
 * Every value can be read publicly but written only from inside the assembly, through internal
 * setter methods, internal property setters or the internal Entries list. The public constructor
 * fills in just the registration and the class id, and every other value stays at its default
 * until assembly code sets it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EnumLookup;

namespace App.ComRegistration
{
	public class ClassRegistration
	{
		/// <summary>
		/// GetEntries hands out this same list rather than a copy, so entries added here later show
		/// up through enumerables already returned, and adding while one of them is being
		/// enumerated makes the List enumerator throw.
		/// </summary>
		internal readonly List<EnumValueResolver> Entries = new List<EnumValueResolver>();

		private Guid classId;

		private ComCategory server;

		private string displayName;

		private string progId;

		private string threadingModel;

		private string typeName;

		private string assembly;

		private string className;

		private string runtimeVersion;

		private string codeBase;

		private bool isEnabled;

		private RegistrationInfo registration;

		/// <summary>
		/// Sets nothing, so classId stays Guid.Empty, isEnabled stays false and every string reads
		/// as null until the internal setters are called.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ClassRegistration()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ClassRegistration(RegistrationInfo registration, Guid classId)
		{
			// Neither setter checks its argument, so the registration and class id are stored
			// exactly as passed, and the remaining settings keep their defaults.
			SetRegistration(registration);
			SetClassId(classId);
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Guid GetClassId()
		{
			return classId;
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetClassId(Guid value)
		{
			classId = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public ComCategory GetServer()
		{
			return server;
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetServer(ComCategory value)
		{
			server = value;
		}

		/// <summary>
		/// Like the other string settings, this is public to read but assignable only within the
		/// assembly, and it reads as null if it was never set.
		/// </summary>
		public string DisplayName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return displayName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
				displayName = value;
			}
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetProgId()
		{
			return progId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		internal void SetProgId(string value)
		{
			progId = value;
		}

		public string ThreadingModel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return threadingModel;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
				threadingModel = value;
			}
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetTypeName()
		{
			return typeName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		internal void SetTypeName(string value)
		{
			typeName = value;
		}

		public string Assembly
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return assembly;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
				assembly = value;
			}
		}

		public string Class
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return className;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
				className = value;
			}
		}

		public string RuntimeVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return runtimeVersion;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
				runtimeVersion = value;
			}
		}

		public string CodeBase
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return codeBase;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
				codeBase = value;
			}
		}

		/// <summary>
		/// Stays false after either constructor until SetIsEnabled is called, because neither
		/// constructor sets it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool GetIsEnabled()
		{
			return isEnabled;
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetIsEnabled(bool value)
		{
			isEnabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public RegistrationInfo GetRegistration()
		{
			return registration;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		internal void SetRegistration(RegistrationInfo value)
		{
			registration = value;
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<EnumValueResolver> GetEntries()
		{
			// Returns the Entries list itself typed as IEnumerable, so it reflects later
			// additions.
			return Entries;
		}
	}
}
