/*
 * Runs a static method that carries this attribute on the given type, passing it the type and its
 * registration category. Types without such a method are skipped without error.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Composition;

namespace App.Startup
{
    /// <summary>
    /// Marks a static method that is invoked with the type and its registration category.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class StartupMethodAttribute : Attribute
    {
        public static void InvokeStartupMethod(Type type, RegistrationCategory category)
        {
            // FlattenHierarchy with Static includes public and protected static methods of base
            // classes, so a derived type can use an inherited initializer.
            var methods = type.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy);
            // If several methods are marked, the order GetMethods returns decides which one runs.
            var initializer = methods.FirstOrDefault(m => m.GetCustomAttributes(typeof(StartupMethodAttribute), false).Any());
            if (initializer != null)
            {
                // The marked method must take exactly a Type and a RegistrationCategory, or Invoke
                // throws.
                initializer.Invoke(null, new object[] { type, category });
            }
        }
    }
}
