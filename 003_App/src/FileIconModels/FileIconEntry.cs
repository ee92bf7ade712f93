/*
 * Describes the icon chosen for one file extension, stored as JSON with Newtonsoft.Json in opt-in
 * mode. Extension, IconPath, IconIndex and FileExtensionType carry JsonProperty names, so they are
 * saved and restored. The label and visibility values are reached through plain get and set
 * methods with no attribute, so they never reach the JSON and come back null and false after
 * loading. No setter checks its input.
 */
using Newtonsoft.Json;
using Sys = global::System;
using Runtime = global::System.Runtime;
using FileIconModels;

namespace FileIconModels;

[JsonObject(MemberSerialization.OptIn)]
public class FileIconEntry
{
	private string extension;

	private string iconPath;

	/// <summary>
	/// No range is checked; a negative or out-of-range index is stored as given.
	/// </summary>
	private int iconIndex;

	/// <summary>
	/// Kept as a plain int rather than an enum, so any number round-trips through JSON unchanged.
	/// </summary>
	private int fileExtensionType;

	/// <summary>
	/// Not serialized, so it holds a value only for the lifetime of this object.
	/// </summary>
	private string label;

	/// <summary>
	/// Also not serialized; it defaults to false, so a freshly loaded entry reports not visible
	/// until SetVisible(true) is called.
	/// </summary>
	private bool visible;

	[JsonProperty(PropertyName = "Extension")]
	public string Extension
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return extension;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			extension = value;
		}
	}

	[JsonProperty(PropertyName = "IconPath")]
	public string IconPath
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return iconPath;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			iconPath = value;
		}
	}

	[JsonProperty(PropertyName = "IconIndex")]
	public int IconIndex
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return iconIndex;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			iconIndex = value;
		}
	}

	[JsonProperty(PropertyName = "FileExtensionType")]
	public int FileExtensionType
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return fileExtensionType;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			fileExtensionType = value;
		}
	}

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[Runtime.CompilerServices.SpecialName]
	public string GetLabel()
	{
		return label;
	}

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[Runtime.CompilerServices.SpecialName]
	public void SetLabel(string value)
	{
		label = value;
	}

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[Runtime.CompilerServices.SpecialName]
	public bool GetVisible()
	{
		return visible;
	}

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[Runtime.CompilerServices.SpecialName]
	public void SetVisible(bool value)
	{
		visible = value;
	}
}
