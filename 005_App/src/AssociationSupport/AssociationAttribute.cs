/*
 * Tags a class with a shell item kind and a list of association strings, and reads them back by
 * reflection. Both static readers look up the attribute on the type, inherited ones included, and
 * read only the first instance returned even though several may be applied. A type without the
 * attribute yields an empty list or ShellItemKind.None instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Shell.Kinds;

namespace AssociationSupport

{

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]

	public class AssociationAttribute : Attribute

	{

		private readonly ShellItemKind _kind;



		private readonly string[] _associations;



		public AssociationAttribute(ShellItemKind kind, params string[] associations)

		{

			_kind = kind;

			_associations = associations;

		}



		public static IEnumerable<string> GetAssociations(Type type)

		{

			object[] customAttributes = type.GetCustomAttributes(typeof(AssociationAttribute), inherit: true);

			// Casts straight to an attribute array when possible, otherwise filters by type, then
			// takes the first match or null when there is none.
			if (((IEnumerable<object>)(customAttributes as AssociationAttribute[] ?? customAttributes.OfType<AssociationAttribute>().ToArray())).FirstOrDefault() is not AssociationAttribute attribute)

			{

				return new string[0];

			}

			// Hands back the array given to the constructor as is, so an attribute applied with no
			// strings yields an empty sequence.
			return attribute.Associations();

		}



		public static ShellItemKind GetKind(Type type)

		{

			object[] customAttributes = type.GetCustomAttributes(typeof(AssociationAttribute), inherit: true);

			if (((IEnumerable<object>)(customAttributes as AssociationAttribute[] ?? customAttributes.OfType<AssociationAttribute>().ToArray())).FirstOrDefault() is not AssociationAttribute attribute)

			{

				return ShellItemKind.None;

			}

			return attribute.Kind();
		}



		public ShellItemKind Kind()

		{

			return _kind;

		}



		public IEnumerable<string> Associations()

		{

			return _associations;

		}

	}

}
