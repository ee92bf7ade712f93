/*
 * Marks a static method as a type's initializer. InvokeInitializers finds the first marked method
 * on the type or its bases and calls it with the type and category.
 */
using System;
using System.Linq;
using System.Reflection;

namespace InitializerSupport

{

	[AttributeUsage(AttributeTargets.Method)]

	public class InitializerAttribute : Attribute

	{

		public static void InvokeInitializers(Type type, RegistrationCategory category)

		{

			// FlattenHierarchy adds inherited public and protected statics; the method must take a
			// Type and a RegistrationCategory, or Invoke throws.
			MethodInfo methodInfo = type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy).FirstOrDefault((MethodInfo m) => m.GetCustomAttributes(typeof(InitializerAttribute), inherit: false).Any());

			if (methodInfo != null)

			{

				methodInfo.Invoke(null, new object[2] { type, category });

			}

		}

	}

}
