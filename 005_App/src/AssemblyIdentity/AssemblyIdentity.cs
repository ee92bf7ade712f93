/*
 * Holds an assembly's identity (name, version, processor architecture and culture name) as values
 * fixed at construction and only read afterwards.
 */
namespace AssemblyIdentity {
	using System;
	using System.Reflection;
	using asVss3iNMPGr8fAurYp;

	public class AssemblyIdentity {

		private readonly IdentityName m_Name;

		private readonly Version m_Version;

		private readonly ProcessorArchitecture m_Architecture;
		private readonly string m_CultureName;

		/// <summary>
		/// Stores the arguments as given, without checks, so null values pass through unchanged to
		/// the getters.
		/// </summary>
		public AssemblyIdentity(IdentityName a,
			Version b,
			ProcessorArchitecture c,
			string d) {
			m_Name = a;
			m_Version = b;
			m_Architecture = c;
			m_CultureName = d;
		}

		public IdentityName GetName() {
			return m_Name;
		}

		public Version Version => m_Version;

		public ProcessorArchitecture GetProcessorArchitecture() {
			return m_Architecture;
		}

		public string GetCultureName() {
			return m_CultureName;
		}
	}
}
