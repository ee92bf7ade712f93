using System;
using System.Runtime.InteropServices;

namespace ComServices
{
  /// <summary>
  /// Registers the assembly of a type for COM clients (as regasm /codebase does), or removes it.
  /// </summary>
  public static class ComRegistrationService
  {
    public static void Register(Type type, RegistrationCategory bitness)
    {
      new RegistrationServices().RegisterAssembly(type.Assembly, AssemblyRegistrationFlags.SetCodeBase);
    }

    public static void Unregister(Type type, RegistrationCategory bitness)
    {
      new RegistrationServices().UnregisterAssembly(type.Assembly);
    }
  }
}
