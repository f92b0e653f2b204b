// Stand-in for System.Runtime.InteropServices.RegistrationServices: Mono leaves that class
// unimplemented and there is no COM here. It is compiled into RegisterExtension only when not
// building on Windows; being in the global namespace, it is found before the framework's class.
// It does what regasm does, in the registry of the current user.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

public class RegistrationServices
{
	private const string ClsidKey = @"Software\Classes\CLSID\";

	public bool RegisterAssembly(Assembly assembly, AssemblyRegistrationFlags flags)
	{
		Type[] types = GetRegistrableTypes(assembly);
		foreach (Type type in types)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ClsidKey + type.GUID.ToString("B") + @"\InprocServer32"))
			{
				key.SetValue("Class", type.FullName);
				key.SetValue("Assembly", assembly.FullName);
				if ((flags & AssemblyRegistrationFlags.SetCodeBase) != 0)
					key.SetValue("CodeBase", new Uri(assembly.Location).AbsoluteUri);
			}
		}
		foreach (Type type in types)
			CallRegistrationFunction(type, typeof(ComRegisterFunctionAttribute));
		return types.Length > 0;
	}

	public bool UnregisterAssembly(Assembly assembly)
	{
		Type[] types = GetRegistrableTypes(assembly);
		foreach (Type type in types)
		{
			CallRegistrationFunction(type, typeof(ComUnregisterFunctionAttribute));
			Registry.CurrentUser.DeleteSubKeyTree(ClsidKey + type.GUID.ToString("B"), false);
		}
		return types.Length > 0;
	}

	// Public classes that COM could create: not abstract, not generic, with a public
	// parameterless constructor.
	private static Type[] GetRegistrableTypes(Assembly assembly)
	{
		return Array.FindAll(assembly.GetExportedTypes(), t => t.IsClass && !t.IsAbstract
			&& !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null);
	}

	private static void CallRegistrationFunction(Type type, Type attribute)
	{
		foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (method.IsDefined(attribute, false))
				method.Invoke(null, new object[] { type });
		}
	}
}
