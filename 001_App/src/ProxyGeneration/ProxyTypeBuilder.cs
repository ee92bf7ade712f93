/*
 * Generates, at run time, a class that derives from ControllerBase and implements a given
 * interface, one new type per CreateProxyType call. CreateProxyType lazily creates a process-wide
 * dynamic assembly and module. ImplementMethods then walks the interface's methods: for each one,
 * DefineMethod copies the signature and EmitMethodBody writes the IL. A body either forwards its
 * arguments straight to a public ControllerBase method found by name or by LookupAttribute, or,
 * when none exists, packs them into a name-keyed dictionary for one of ControllerBase's non-public
 * helpers. The static builders are shared by every instance, and the instance typeBuilder must be
 * set before any method is emitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DebuggerDetection;
using ControllerLookup;
using ViewBase;

namespace ProxyGeneration
{
    internal class ProxyTypeBuilder
    {
        /// <summary>
        /// Created on the first CreateProxyType call and reused afterwards, so every proxy type
        /// lands in the same dynamic module.
        /// </summary>
        private static AssemblyBuilder assemblyBuilder;

        private static ModuleBuilder moduleBuilder;

        /// <summary>
        /// Set after the first save so the module file is written at most once per process; types
        /// built after that point exist only in memory.
        /// </summary>
        private static bool assemblySaved;

        private Type interfaceType;

        /// <summary>
        /// Set by CreateProxyType before ImplementMethods runs; every define and emit helper below
        /// adds to this builder.
        /// </summary>
        private TypeBuilder typeBuilder;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProxyTypeBuilder(Type type)
        {
            interfaceType = type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Type CreateProxyType()
        {
            if (assemblyBuilder == null)
            {
                AssemblyName assemblyName = new AssemblyName("Colors.Ximmy");
                assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.RunAndSave);
                moduleBuilder = assemblyBuilder.DefineDynamicModule("Colors.Ximmy", "colors.ximmy");
            }
            Guid.NewGuid().ToString("N");
            // The new type is public, derives from ControllerBase and lists the interface, so each
            // method emitted below has to implement one interface member.
            typeBuilder = moduleBuilder.DefineType(assemblyBuilder.GetName().Name + "." + interfaceType.Name + ".guid", TypeAttributes.Public, typeof(ControllerBase), new Type[1] { interfaceType });
            ImplementMethods();
            // CreateType needs a body for every interface method, which ImplementMethods has just
            // emitted.
            Type result = typeBuilder.CreateType();
            // The module is written to disk once, when this mode check is true, after CreateType
            // has finished the type.
            if (!assemblySaved && RuntimeMode.IsDebuggerAttached())
            {
                assemblyBuilder.Save("colors.ximmy");
                assemblySaved = true;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImplementMethods()
        {
            // Property accessors come back here as ordinary methods, so they get bodies like any
            // other member.
            MethodInfo[] methods = interfaceType.GetMethods();
            foreach (MethodInfo method in methods)
            {
                ImplementMethod(method);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImplementMethod(MethodInfo method)
        {
            MethodBuilder methodBuilder = DefineMethod(method);
            EmitMethodBody(methodBuilder, method);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EmitDictionaryInvoke(MethodBuilder methodBuilder, MethodInfo method)
        {
            bool flag = false;
            // Only a generic Task<T> sets the flag; a plain Task or any other return type takes
            // the non-Task route.
            if (typeof(Task).IsAssignableFrom(method.ReturnType) && method.ReturnType.IsGenericType)
            {
                flag = true;
            }
            // Element type used to pick the helper: for Task<List<int>> it is List<int>, and for
            // string Foo() it is string.
            Type type = flag ? method.ReturnType.GetGenericArguments()[0] : method.ReturnType;
            string name = method.Name;
            ILGenerator iLGenerator = methodBuilder.GetILGenerator();
            Type type2 = typeof(object);

            LocalBuilder local = iLGenerator.DeclareLocal(type2);
            iLGenerator.Emit(OpCodes.Ldarg_0);
            iLGenerator.Emit(OpCodes.Stloc, local);
            Type type3 = typeof(Dictionary<string, object>);

            // Maps parameter names to argument values and is built fresh on every call of the
            // emitted method.
            LocalBuilder local2 = iLGenerator.DeclareLocal(type3);
            iLGenerator.Emit(OpCodes.Newobj, type3.GetConstructor(Type.EmptyTypes));
            iLGenerator.Emit(OpCodes.Stloc, local2);
            ParameterInfo[] parameters = method.GetParameters();
            MethodInfo methodInfo;
            for (int i = 0; i < parameters.Length; i++)
            {
                iLGenerator.Emit(OpCodes.Ldloc, local2);
                iLGenerator.Emit(OpCodes.Ldstr, parameters[i].Name);
                // Argument 0 is this, so interface parameter i sits at index i + 1; value types
                // are boxed to fit the object values.
                iLGenerator.Emit(OpCodes.Ldarg, i + 1);
                Type parameterType = parameters[i].ParameterType;
                if (parameterType.IsValueType)
                {
                    iLGenerator.Emit(OpCodes.Box, parameterType);
                }
                iLGenerator.Emit(OpCodes.Callvirt, type3.GetMethod("Add"));
            }
            if (flag)
            {
                // Traces: Task<List<int>> gives TaskGetGeneric, Task<string> gives TaskGet,
                // List<int> Foo() gives InvokeGeneric, and string Foo() or void Bar() gives
                // Invoke.
                name = (type.IsGenericType ? "TaskGetGeneric" : "TaskGet");
            }
            else
            {
                name = (type.IsGenericType ? "InvokeGeneric" : "Invoke");
            }
            methodInfo = typeof(ControllerBase).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[1] { typeof(Dictionary<string, object>) }, null);
            if (type.IsGenericType)
            {
                // The element type's own arguments close the helper, so List<int> makes it
                // TaskGetGeneric<int> or InvokeGeneric<int>.
                methodInfo = methodInfo.MakeGenericMethod(type.GetGenericArguments());
            }
            iLGenerator.Emit(OpCodes.Ldarg_0);
            iLGenerator.Emit(OpCodes.Ldloc, local2);
            iLGenerator.Emit(OpCodes.Callvirt, methodInfo);
            // A void interface method has nothing to return, so the helper's result is dropped
            // from the stack before ret.
            if (method.ReturnType.Name == "Void")
            {
                iLGenerator.Emit(OpCodes.Pop);
            }
            iLGenerator.Emit(OpCodes.Ret);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EmitMethodBody(MethodBuilder methodBuilder, MethodInfo method)
        {
            string name = method.Name;
            // A ControllerBase method whose LookupAttribute names the interface method takes its
            // place.
            MethodInfo[] methods = typeof(ControllerBase).GetMethods();
            // When several methods carry a matching LookupAttribute, the last one seen wins
            // because each match overwrites name.
            foreach (MethodInfo methodInfo in methods)
            {
                object[] customAttributes = methodInfo.GetCustomAttributes(typeof(LookupAttribute), inherit: false);
                if (customAttributes != null && customAttributes.Length != 0)
                {
                    LookupAttribute attribute = customAttributes[0] as LookupAttribute;
                    if (attribute != null && attribute.GetLookupName() == method.Name)
                    {
                        name = methodInfo.Name;
                    }
                }
            }

            // Without a lookup match, the interface method's own name is tried; if no public
            // instance method has that name, the call goes to the dictionary route.
            MethodInfo target = typeof(ControllerBase).GetMethod(name, BindingFlags.Instance | BindingFlags.Public);
            if (target == null)
            {
                EmitDictionaryInvoke(methodBuilder, method);
                return;
            }
            ILGenerator iLGenerator = methodBuilder.GetILGenerator();
            iLGenerator.Emit(OpCodes.Ldarg_0);
            ParameterInfo[] parameters = method.GetParameters();
            // Arguments are passed unchanged in declaration order, so the target has to accept the
            // same parameters and return a value compatible with the interface method.
            for (int i = 0; i < parameters.Length; i++)
            {
                iLGenerator.Emit(OpCodes.Ldarg, i + 1);
            }
            iLGenerator.Emit(OpCodes.Callvirt, target);
            iLGenerator.Emit(OpCodes.Ret);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MethodBuilder DefineMethod(MethodInfo method)
        {
            // FamANDAssem plus Family equals Public, and VtableLayoutMask equals NewSlot. Together
            // with Final, Virtual and HideBySig this gives the sealed, public, virtual shape of an
            // implicit interface implementation matched by name and signature.
            MethodBuilder methodBuilder = typeBuilder.DefineMethod(method.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Final | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask, method.CallingConvention, method.ReturnType, (from p in method.GetParameters()
                                                                                                                                                                                                                                                                                      select p.ParameterType).ToArray());
            if (method.IsGenericMethod)
            {
                Type[] genericArguments = method.GetGenericArguments();
                // Generic parameters keep the interface method's names, attributes and
                // constraints.
                GenericTypeParameterBuilder[] array = methodBuilder.DefineGenericParameters((from T in genericArguments
                                                                                             select T.Name).ToArray());
                for (int i = 0; i < genericArguments.Length; i++)
                {
                    array[i].SetGenericParameterAttributes(genericArguments[i].GenericParameterAttributes);
                    Type[] genericParameterConstraints = genericArguments[i].GetGenericParameterConstraints();
                    foreach (Type baseTypeConstraint in genericParameterConstraints)
                    {
                        array[i].SetBaseTypeConstraint(baseTypeConstraint);
                    }
                }
            }
            ParameterInfo[] parameters = method.GetParameters();
            foreach (ParameterInfo parameterInfo in parameters)
            {
                // DefineParameter counts from 1 because position 0 is the return value, hence
                // Position + 1.
                methodBuilder.DefineParameter(parameterInfo.Position + 1, parameterInfo.Attributes, parameterInfo.Name);
            }
            return methodBuilder;
        }
    }
}
