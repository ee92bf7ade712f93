/*
 * Wraps one Win32 menu item, addressed by its command id (ItemId) inside the native menu of its
 * owning NativeItemList. Every native-backed member first calls HasValidHandle. While the owner's
 * handle is still a live menu, it queries or updates the item through
 * GetMenuItemInfo/SetMenuItemInfo. Otherwise it falls back to a cached field. Setters do a
 * read-modify-write: they fetch the current type or state bits, flip one flag, record the cache,
 * and write the bits back, so other flags survive. With no valid handle, setters do nothing, so
 * the caches keep the constructor defaults; Text, ToolTip and Tag are purely managed values and
 * never reach the native menu.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Interop;
using NativeItems;
using FileSystemStructs;

namespace App.NativeMenus;

using NativeMethods = global::Interop.NativeMethods;

public class NativeMenuItem
{
	/// <summary>
	/// Menu list that holds this item. A null owner makes HasValidHandle false, so every member
	/// uses its cached field.
	/// </summary>
	internal NativeItemList OwnerMenu;

	/// <summary>
	/// Label returned by GetLabel when there is no live menu. SetLabel only refreshes it while the
	/// handle is valid.
	/// </summary>
	internal string LabelCache;

	internal bool RadioChecked;

	internal bool MenuBreak;

	internal bool CheckedCache;

	internal bool DefaultItem;

	internal bool HighlightedCache;

	internal bool VisibleCache;

	internal bool EnabledCache;

	internal bool RightJustified;

	internal bool OwnerDrawn;

	internal bool HasSubMenuCache;

	/// <summary>
	/// Managed-only text. No method here passes it to the native menu.
	/// </summary>
	internal string Text;

	internal string ToolTip;

	/// <summary>
	/// Command id used with by-command lookups (the trailing 0 argument in the native calls), not a
	/// position in the menu.
	/// </summary>
	internal int ItemId;

	internal object TagValue;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	internal bool HasValidHandle()
	{
		// Checks more than null: IsMenu also returns zero once the native menu has been destroyed,
		// so stale handles fall back to the caches.
		return OwnerMenu != null && NativeMethods.IsMenu(OwnerMenu.ItemInfo.MenuHandle) != 0;
	}

	public object Tag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return TagValue;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			TagValue = value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public string GetText()
	{
		return Text;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetText(string text)
	{
		Text = text;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public string GetToolTip()
	{
		return ToolTip;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetToolTip(string toolTip)
	{
		ToolTip = toolTip;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public unsafe string GetLabel()
	{
		if (HasValidHandle())
		{
			byte* ptr = stackalloc byte[600];
			NativeMethods.GetMenuString(OwnerMenu.Handle, ItemId, (IntPtr)ptr, 300, 0);
			return Marshal.PtrToStringAuto((IntPtr)ptr);
		}
		return LabelCache;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetLabel(string label)
	{
		if (HasValidHandle())
		{
			LabelCache = label;
			// The mask 64 asks only for the string field, so the write changes the label text and
			// leaves type, state and submenu untouched.
			MenuItemInfo structure = default(MenuItemInfo);
			structure.Size = (uint)Marshal.SizeOf(structure);
			structure.Mask = 64u;
			structure.TypeData = label;
			NativeMethods.SetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public bool HasSubMenu()
	{
		if (!HasValidHandle())
		{
			return HasSubMenuCache;
		}
		MenuItemInfo structure = default(MenuItemInfo);
		structure.Size = (uint)Marshal.SizeOf(structure);
		// The mask 4 requests only the submenu handle. A non-zero handle means the item opens a
		// popup.
		structure.Mask = 4u;
		NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		return structure.SubMenuHandle != IntPtr.Zero;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetHasSubMenu(bool hasSubMenu)
	{
		if (!HasValidHandle())
		{
			return;
		}
		MenuItemInfo structure = default(MenuItemInfo);
		structure.Size = (uint)Marshal.SizeOf(structure);
		structure.Mask = 4u;
		NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		IntPtr previousSubMenu = structure.SubMenuHandle;
		// Acts only when the requested value differs from what the menu has now. Repeated calls
		// with the same value create or destroy nothing.
		if (hasSubMenu != (previousSubMenu != IntPtr.Zero))
		{
			if (hasSubMenu)
			{
				// A fresh empty popup menu is attached. It is then owned by the item and shows no
				// entries until some are added through SubMenu.
				structure.SubMenuHandle = NativeMethods.CreatePopupMenu();
			}
			else
			{
				// The handle is cleared in the struct before the old popup is destroyed, and then
				// the struct is written back. The item therefore no longer points at the destroyed
				// menu.
				structure.SubMenuHandle = IntPtr.Zero;
				NativeMethods.DestroyMenu(previousSubMenu);
			}
			HasSubMenuCache = hasSubMenu;
			NativeMethods.SetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		}
	}

	/// <summary>
	/// Returns null both when the owner is not a live menu and when the item has no popup. Each
	/// read builds a new NativeItemList around the same native handle, with this item's owner
	/// passed as its parent.
	/// </summary>
	public NativeItemList SubMenu
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (!HasValidHandle())
			{
				return null;
			}
			MenuItemInfo structure = default(MenuItemInfo);
			structure.Size = (uint)Marshal.SizeOf(structure);
			structure.Mask = 4u;
			NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
			if (structure.SubMenuHandle == IntPtr.Zero)
			{
				return null;
			}
			return new NativeItemList(structure.SubMenuHandle, OwnerMenu);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public int GetItemId()
	{
		if (!HasValidHandle())
		{
			return ItemId;
		}
		MenuItemInfo structure = default(MenuItemInfo);
		structure.Size = (uint)Marshal.SizeOf(structure);
		// The mask 2 asks for the id field. The lookup itself already uses ItemId as the key, so
		// this reads back the id the native menu stores for that item.
		structure.Mask = 2u;
		NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		return (int)structure.Id;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public bool GetRightJustified()
	{
		if (!HasValidHandle())
		{
			return RightJustified;
		}
		MenuItemInfo structure = default(MenuItemInfo);
		structure.Size = (uint)Marshal.SizeOf(structure);
		structure.Mask = 256u;
		NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		// The mask 256 asks only for the type bits. Type bit 0x4000 means right-justified.
		return (structure.Type & 0x4000) != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetRightJustified(bool rightJustified)
	{
		if (HasValidHandle())
		{
			MenuItemInfo structure = default(MenuItemInfo);
			structure.Size = (uint)Marshal.SizeOf(structure);
			structure.Mask = 256u;
			NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
			if (rightJustified)
			{
				structure.Type |= 16384u;
			}
			else
			{
				// 0xFFFFBFFF is every bit except 0x4000, so only the right-justify flag is cleared.
				structure.Type &= 0xFFFFBFFFu;
			}
			RightJustified = rightJustified;
			NativeMethods.SetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		}
	}

	public bool Enabled
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (!HasValidHandle())
			{
				return EnabledCache;
			}
			MenuItemInfo structure = default(MenuItemInfo);
			structure.Size = (uint)Marshal.SizeOf(structure);
			structure.Mask = 1u;
			NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
			// Disabled is taken to mean both low state bits are set. For example, state 0x0B
			// (checked plus both bits) gives 0x0B & 3 = 3, so false. State 0x01 gives 1 and still
			// counts as enabled.
			return (structure.State & 3) != 3;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			if (HasValidHandle())
			{
				MenuItemInfo structure = default(MenuItemInfo);
				structure.Size = (uint)Marshal.SizeOf(structure);
				structure.Mask = 1u;
				NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
				if (value)
				{
					// Masking with 0xFFFFFFFC clears both low bits and keeps the rest. Enabling
					// leaves a checked item checked.
					structure.State &= 0xFFFFFFFC;
				}
				else
				{
					// Disabling sets both low bits at once, the same pair the getter tests.
					structure.State |= 3u;
				}
				EnabledCache = value;
				NativeMethods.SetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
			}
		}
	}

	public bool Checked
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (!HasValidHandle())
			{
				return CheckedCache;
			}
			MenuItemInfo structure = default(MenuItemInfo);
			structure.Size = (uint)Marshal.SizeOf(structure);
			structure.Mask = 1u;
			NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
			// State bit 8 is the checked flag.
			return (structure.State & 8) != 0;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			if (HasValidHandle())
			{
				MenuItemInfo structure = default(MenuItemInfo);
				structure.Size = (uint)Marshal.SizeOf(structure);
				structure.Mask = 1u;
				NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
				if (value)
				{
					structure.State |= 8u;
				}
				else
				{
					// 0xFFFFFFF7 is every bit except 8, so only the checked flag is cleared.
					structure.State &= 0xFFFFFFF7;
				}
				CheckedCache = value;
				NativeMethods.SetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public bool GetDefaultItem()
	{
		if (!HasValidHandle())
		{
			return DefaultItem;
		}
		MenuItemInfo structure = default(MenuItemInfo);
		structure.Size = (uint)Marshal.SizeOf(structure);
		// 257 is the type mask (256) plus the state mask (1). The default flag is then read from
		// State.
		structure.Mask = 257u;
		NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		// State bit 0x1000 is the default flag.
		return (structure.State & 0x1000) != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetDefaultItem(bool defaultItem)
	{
		if (HasValidHandle())
		{
			MenuItemInfo structure = default(MenuItemInfo);
			structure.Size = (uint)Marshal.SizeOf(structure);
			structure.Mask = 257u;
			NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
			if (defaultItem)
			{
				structure.State |= 4096u;
			}
			else
			{
				// 0xFFFFEFFF is every bit except 0x1000, so only the default flag is cleared.
				structure.State &= 0xFFFFEFFFu;
			}
			DefaultItem = defaultItem;
			NativeMethods.SetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public bool GetRadioChecked()
	{
		if (!HasValidHandle())
		{
			return RadioChecked;
		}
		MenuItemInfo structure = default(MenuItemInfo);
		structure.Size = (uint)Marshal.SizeOf(structure);
		structure.Mask = 256u;
		NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		// Type bit 0x200 is the radio flag. Only the type mask is requested, so state is not read
		// here.
		return (structure.Type & 0x200) != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetRadioChecked(bool radioChecked)
	{
		if (HasValidHandle())
		{
			MenuItemInfo structure = default(MenuItemInfo);
			structure.Size = (uint)Marshal.SizeOf(structure);
			structure.Mask = 256u;
			NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
			if (radioChecked)
			{
				// This sets the radio-style check mark in the type bits. Whether a mark is shown
				// still depends on the checked state bit, which Checked controls.
				structure.Type |= 512u;
			}
			else
			{
				// 0xFFFFFDFF is every bit except 0x200, so only the radio flag is cleared.
				structure.Type &= 0xFFFFFDFFu;
			}
			RadioChecked = radioChecked;
			NativeMethods.SetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public bool GetMenuBreak()
	{
		if (!HasValidHandle())
		{
			return MenuBreak;
		}
		MenuItemInfo structure = default(MenuItemInfo);
		structure.Size = (uint)Marshal.SizeOf(structure);
		structure.Mask = 256u;
		NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		// Type bit 0x20 is the menu-break flag.
		return (structure.Type & 0x20) != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetMenuBreak(bool menuBreak)
	{
		if (HasValidHandle())
		{
			MenuItemInfo structure = default(MenuItemInfo);
			structure.Size = (uint)Marshal.SizeOf(structure);
			structure.Mask = 256u;
			NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
			if (menuBreak)
			{
				structure.Type |= 32u;
			}
			else
			{
				// 0xFFFFFFDF is every bit except 0x20, so only the break flag is cleared.
				structure.Type &= 0xFFFFFFDFu;
			}
			MenuBreak = menuBreak;
			NativeMethods.SetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public bool GetHighlighted()
	{
		if (!HasValidHandle())
		{
			return HighlightedCache;
		}
		MenuItemInfo structure = default(MenuItemInfo);
		structure.Size = (uint)Marshal.SizeOf(structure);
		structure.Mask = 1u;
		NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		// State bit 0x80 is the highlight flag.
		return (structure.State & 0x80) != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetHighlighted(bool highlighted)
	{
		if (HasValidHandle())
		{
			MenuItemInfo structure = default(MenuItemInfo);
			structure.Size = (uint)Marshal.SizeOf(structure);
			structure.Mask = 1u;
			NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
			if (highlighted)
			{
				structure.State |= 128u;
			}
			else
			{
				// 0xFFFFFF7F is every bit except 0x80, so only the highlight flag is cleared.
				structure.State &= 0xFFFFFF7Fu;
			}
			HighlightedCache = highlighted;
			NativeMethods.SetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		}
	}

	public NativeItemList Owner
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return OwnerMenu;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public bool GetOwnerDrawn()
	{
		if (!HasValidHandle())
		{
			return OwnerDrawn;
		}
		MenuItemInfo structure = default(MenuItemInfo);
		structure.Size = (uint)Marshal.SizeOf(structure);
		structure.Mask = 256u;
		NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		// Type bit 0x100 is the owner-drawn flag.
		return (structure.Type & 0x100) != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetOwnerDrawn(bool ownerDrawn)
	{
		if (HasValidHandle())
		{
			MenuItemInfo structure = default(MenuItemInfo);
			structure.Size = (uint)Marshal.SizeOf(structure);
			structure.Mask = 256u;
			NativeMethods.GetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
			if (ownerDrawn)
			{
				structure.Type |= 256u;
			}
			else
			{
				// 0xFFFFFEFF is every bit except 0x100, so only the owner-drawn flag is cleared.
				structure.Type &= 0xFFFFFEFFu;
			}
			OwnerDrawn = ownerDrawn;
			NativeMethods.SetMenuItemInfo(OwnerMenu.Handle, (uint)ItemId, 0, ref structure);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal NativeMenuItem(NativeItemList owner, string label, string text, string toolTip, int itemId)
	{
		OwnerMenu = owner;
		ItemId = itemId;
		LabelCache = label;
		Text = text;
		ToolTip = toolTip;
		RadioChecked = false;
		MenuBreak = false;
		CheckedCache = false;
		DefaultItem = false;
		VisibleCache = true;
		HighlightedCache = false;
		// The enabled and visible caches start true and every other flag starts false. These are
		// the values the getters report until a live menu is available.
		EnabledCache = true;
		RightJustified = false;
		OwnerDrawn = false;
		HasSubMenuCache = false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetBitmap(Bitmap image)
	{
		if (HasValidHandle())
		{
			// The new HBITMAP from GetHbitmap goes in as the unchecked-state bitmap, and the
			// checked-state slot gets IntPtr.Zero. The 0u flag makes the call look the item up by
			// command id, like the other calls.
			NativeMethods.SetMenuItemBitmaps(OwnerMenu.Handle, (uint)ItemId, 0u, image.GetHbitmap(), IntPtr.Zero);
		}
	}
}
