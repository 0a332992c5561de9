using System;
using Microsoft.Win32;

/// <summary>
/// Thin access to the system registry, as the programs of the family call it: keys are named by a
/// root and a path, and values are written and read under them.
/// </summary>
public class CRegistry
{
	public enum RootKey
	{
		HKEY_CLASSES_ROOT,
		HKEY_CURRENT_USER,
		HKEY_LOCAL_MACHINE,
		HKEY_USERS,
		HKEY_CURRENT_CONFIG
	}

	private static RegistryKey Base(RootKey root)
	{
		switch (root)
		{
			case RootKey.HKEY_CLASSES_ROOT: return Registry.ClassesRoot;
			case RootKey.HKEY_LOCAL_MACHINE: return Registry.LocalMachine;
			case RootKey.HKEY_USERS: return Registry.Users;
			case RootKey.HKEY_CURRENT_CONFIG: return Registry.CurrentConfig;
			default: return Registry.CurrentUser;
		}
	}

	public bool CreateKey(RootKey root, string path)
	{
		using (RegistryKey key = Base(root).CreateSubKey(path))
			return key != null;
	}

	/// <summary>Writes a value; an int becomes a DWORD, a string a string value. The key is created when missing.</summary>
	public bool SetValue(RootKey root, string path, string name, object value, bool create)
	{
		using (RegistryKey key = Base(root).CreateSubKey(path))
		{
			if (key == null) return false;
			key.SetValue(Name(key, name), value);
			return true;
		}
	}
	// A value's name matches whatever its case, as in the Windows registry (Mono's registry keeps the case).
	private static string Name(RegistryKey key, string name) => Array.Find(key.GetValueNames(), other => string.Equals(other, name, StringComparison.OrdinalIgnoreCase)) ?? name;

	/// <summary>
	/// The front end's calls name the root with its own enums (RegistryRoots.RegistryHive, cy.CurrentUserHive),
	/// whose values are those of RootKey.
	/// </summary>
	private static RootKey Key(Enum root)
	{
		return (RootKey)Convert.ToInt32(root);
	}

	/// <summary>Reads a value; defaultValue when the key or the value is missing.</summary>
	public object a(Enum root, string path, string name, object defaultValue)
	{
		using (RegistryKey key = Base(Key(root)).OpenSubKey(path))
			return key == null ? defaultValue : key.GetValue(Name(key, name), defaultValue);
	}

	/// <summary>Reads a number; defaultValue when the key or the value is missing.</summary>
	public int a(Enum root, string path, string name, int defaultValue)
	{
		return Convert.ToInt32(a(root, path, name, (object)defaultValue));
	}

	public object ReadValue(Enum root, string path, string name, object defaultValue)
	{
		return a(root, path, name, defaultValue);
	}

	public object GetValue(Enum root, string path, string name, object defaultValue)
	{
		return a(root, path, name, defaultValue);
	}

	public bool a(Enum root, string path, string name, object value, bool create)
	{
		return SetValue(Key(root), path, name, value, create);
	}

	public bool SetValue(Enum root, string path, string name, object value, bool create)
	{
		return SetValue(Key(root), path, name, value, create);
	}
}
