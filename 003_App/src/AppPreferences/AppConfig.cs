/*
 * Holds the application settings and makes them JSON-serializable with Newtonsoft.Json in opt-in
 * mode, so only members marked with JsonProperty are written or read, which here means the public
 * properties and none of the private fields. The constructor seeds a few fields and then calls
 * ResetDefaults. Newtonsoft.Json builds the object with that parameterless constructor before it
 * assigns the values found in the JSON, so any key missing from a saved file keeps its default.
 * Most setters raise OnPropertyChanged, also while the object is being deserialized, but
 * IconOverlayPath, ApplyAnimation, the two lists and ColorsManager do not.
 */
using CyneBex.Common.Models;
using AppInfo;
using Newtonsoft.Json;
using Sys = global::System;
using Runtime = global::System.Runtime;
using System.Collections.Generic;
using AppPreferences;

namespace AppPreferences;

[JsonObject(MemberSerialization.OptIn)]
public partial class AppConfig : SettingsBase
{
	private FontSizeItem selectFontSizeItem;

	private LanguageItem selectLanguageItem;

	private IconLocalType iconLocalType;

	private bool synchronizeRename;

	private bool rightMenu;

	private bool simpleRightMenu;

	private bool leftNavigation;

	private bool myComputer;

	private bool autoRun;

	private bool checkUpdate;

	private bool iconOverlay;

	private bool systemDefault;

	private CloseType closeType;

	private string iconOverlayPath;

	private string ownerIconCachePath;

	private bool vipEffect;

	private bool fileDefaultIcon;

	private bool winService;

	private bool applyAnimation;

	/// <summary>
	/// Null until it is assigned or loaded from JSON; neither the constructor nor ResetDefaults
	/// creates it, so code that reads it must allow for null.
	/// </summary>
	private List<HotKeyItem> hotKeyList;

	/// <summary>
	/// Also starts null, like hotKeyList.
	/// </summary>
	private List<FileIconItem> fileIconList;

	/// <summary>
	/// Starts null like the two lists, and ResetDefaults does not touch it.
	/// </summary>
	private AlternatingRowColors colorsManager;

	/// <summary>
	/// The base constructor has already run when this body starts, so the OnPropertyChanged calls
	/// made by the setters inside ResetDefaults reach a fully built base. applyAnimation is set
	/// only here, so it is true on a new object but ResetDefaults will not restore it later.
	/// checkUpdate and closeType are set here and again by ResetDefaults.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public AppConfig()
	{
		checkUpdate = true;
		closeType = CloseType.Hide;
		applyAnimation = true;
		ResetDefaults();
	}

	/// <summary>
	/// Restores only the settings listed here. SimpleRightMenu, FileDefaultIcon, WinService, the
	/// language and font-size selections, ApplyAnimation, the hot key and file icon lists and
	/// ColorsManager all keep their current values. The first group goes through the properties and
	/// so raises a change notification for each one. The last three lines write fields directly and
	/// raise none, so bound listeners do not see iconOverlayPath, systemDefault or closeType
	/// change.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void ResetDefaults()
	{
		SynchronizeRename = false;
		VipEffect = true;
		IconOverlay = true;
		CheckUpdate = true;
		AutoRun = false;
		RightMenu = true;
		LeftNavigation = true;
		MyComputer = true;
		IconLocalType = IconLocalType.Owner;
		OwnerIconCachePath = AppPaths.CachesPathName;
		iconOverlayPath = null;
		systemDefault = false;
		closeType = CloseType.Hide;
	}

	/// <summary>
	/// The explicit JSON name keeps the saved key fixed even if the C# property is renamed;
	/// changing the string itself would make existing settings files lose this value, which would
	/// then fall back to its default.
	/// </summary>
	[JsonProperty(PropertyName = "RightMenu")]
	public bool RightMenu
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return rightMenu;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			rightMenu = value;
			OnPropertyChanged("RightMenu");
		}
	}

	/// <summary>
	/// ResetDefaults does not cover this, so it starts false and keeps whatever value it was given
	/// or loaded.
	/// </summary>
	[JsonProperty(PropertyName = "SimpleRightMenu")]
	public bool SimpleRightMenu
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return simpleRightMenu;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			simpleRightMenu = value;
			OnPropertyChanged("SimpleRightMenu");
		}
	}

	[JsonProperty(PropertyName = "LeftNavigation")]
	public bool LeftNavigation
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return leftNavigation;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			leftNavigation = value;
			OnPropertyChanged("LeftNavigation");
		}
	}

	[JsonProperty(PropertyName = "MyComputer")]
	public bool MyComputer
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return myComputer;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			myComputer = value;
			OnPropertyChanged("MyComputer");
		}
	}

	[JsonProperty(PropertyName = "AutoRun")]
	public bool AutoRun
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return autoRun;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			autoRun = value;
			OnPropertyChanged("AutoRun");
		}
	}

	[JsonProperty(PropertyName = "CheckUpdate")]
	public bool CheckUpdate
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return checkUpdate;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			checkUpdate = value;
			OnPropertyChanged("CheckUpdate");
		}
	}

	[JsonProperty(PropertyName = "SynchronizeRename")]
	public bool SynchronizeRename
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return synchronizeRename;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			synchronizeRename = value;
			OnPropertyChanged("SynchronizeRename");
		}
	}

	[JsonProperty(PropertyName = "FileDefaultIcon")]
	public bool FileDefaultIcon
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return fileDefaultIcon;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			fileDefaultIcon = value;
			OnPropertyChanged("FileDefaultIcon");
		}
	}

	[JsonProperty(PropertyName = "VipEffect")]
	public bool VipEffect
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return vipEffect;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			vipEffect = value;
			OnPropertyChanged("VipEffect");
		}
	}

	[JsonProperty(PropertyName = "IconLocalType")]
	public IconLocalType IconLocalType
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return iconLocalType;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			iconLocalType = value;
			OnPropertyChanged("IconLocalType");
		}
	}

	/// <summary>
	/// The setter notifies, but the constructor and ResetDefaults assign closeType directly, so
	/// resetting it to Hide raises no change event.
	/// </summary>
	[JsonProperty(PropertyName = "CloseType")]
	public CloseType CloseType
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return closeType;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			closeType = value;
			OnPropertyChanged("CloseType");
		}
	}

	[JsonProperty(PropertyName = "OwnerIconCachePath")]
	public string OwnerIconCachePath
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return ownerIconCachePath;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			ownerIconCachePath = value;
			OnPropertyChanged("OwnerIconCachePath");
		}
	}

	/// <summary>
	/// ResetDefaults writes the field, not this property, so its reset to false raises no
	/// notification.
	/// </summary>
	[JsonProperty(PropertyName = "SystemDefault")]
	public bool SystemDefault
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return systemDefault;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			systemDefault = value;
			OnPropertyChanged("SystemDefault");
		}
	}

	[JsonProperty(PropertyName = "WinService")]
	public bool WinService
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return winService;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			winService = value;
			OnPropertyChanged("WinService");
		}
	}

	/// <summary>
	/// Null on a new object and untouched by ResetDefaults; it gets a value only from a setter call
	/// or from the saved JSON.
	/// </summary>
	[JsonProperty(PropertyName = "SelectLanguageItem")]
	public LanguageItem SelectLanguageItem
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return selectLanguageItem;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			selectLanguageItem = value;
			OnPropertyChanged("SelectLanguageItem");
		}
	}

	/// <summary>
	/// Same lifecycle as SelectLanguageItem: null until it is set or loaded.
	/// </summary>
	[JsonProperty(PropertyName = "SelectFontSizeItem")]
	public FontSizeItem SelectFontSizeItem
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return selectFontSizeItem;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			selectFontSizeItem = value;
			OnPropertyChanged("SelectFontSizeItem");
		}
	}

	[JsonProperty(PropertyName = "IconOverlay")]
	public bool IconOverlay
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return iconOverlay;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			iconOverlay = value;
			OnPropertyChanged("IconOverlay");
		}
	}

	/// <summary>
	/// Unlike most settings here, the setter raises no OnPropertyChanged, so a UI bound to it will
	/// not refresh when it changes; it is still saved and loaded under its JSON name.
	/// </summary>
	[JsonProperty(PropertyName = "IconOverlayPath")]
	public string IconOverlayPath
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return iconOverlayPath;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			iconOverlayPath = value;
		}
	}

	/// <summary>
	/// Also raises no notification when it changes; its default of true comes only from the
	/// constructor, since ResetDefaults does not touch it.
	/// </summary>
	[JsonProperty(PropertyName = "ApplyAnimation")]
	public bool ApplyAnimation
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return applyAnimation;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			applyAnimation = value;
		}
	}

	/// <summary>
	/// The setter stores the given list reference as it is, so later changes made through that
	/// reference show up here, and editing the list's items raises no notification. The value may
	/// be null.
	/// </summary>
	[JsonProperty(PropertyName = "HotKeyList")]
	public List<HotKeyItem> HotKeyList
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return hotKeyList;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			hotKeyList = value;
		}
	}

	/// <summary>
	/// Same as HotKeyList: the reference is stored as given, with no notification, and may be null.
	/// </summary>
	[JsonProperty(PropertyName = "FileIconList")]
	public List<FileIconItem> FileIconList
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return fileIconList;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			fileIconList = value;
		}
	}

	/// <summary>
	/// Stored and serialized like the lists, with no change notification.
	/// </summary>
	[JsonProperty(PropertyName = "ColorsManager")]
	public AlternatingRowColors ColorsManager
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return colorsManager;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			colorsManager = value;
		}
	}
}
