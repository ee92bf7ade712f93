/*
 * Carries one user account's details and the lists of its machines and orders as a Newtonsoft.Json
 * data object, so it can be written to and read from JSON. Each property is a plain get and set
 * over a private field, with no checks or conversion. MachineCount is stored apart from
 * MachineList, and nothing here keeps the two in step. Neither list has an initializer, so either
 * one stays null unless it is set directly or filled from JSON.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace UserAccounts
{
	/// <summary>
	/// Each JsonProperty name matches its property name except Id, which maps to the JSON key "ID",
	/// so renaming Id needs no change to the JSON, but renaming any other property keeps its old
	/// key only while its JsonProperty name stays the same. PassWord is written and read like every
	/// other property. When RegisterTime is missing from the input, it keeps DateTime's default
	/// value.
	/// </summary>
	[JsonObject]
	public class UserProfile : ServiceEntities.EntityBase
	{
		/// <summary>
		/// 唯一标识
		/// </summary>
		private string id;

		/// <summary>
		/// 账号
		/// </summary>
		private string userName;

		/// <summary>
		/// 显示名称
		/// </summary>
		private string displayName;

		/// <summary>
		/// 密码
		/// </summary>
		private string passWord;

		/// <summary>
		/// 邮箱
		/// </summary>
		private string email;

		/// <summary>
		/// 手机号码
		/// </summary>
		private string phoneNumber;

		/// <summary>
		/// 性别
		/// </summary>
		private string sex;

		/// <summary>
		/// 头像图片Url
		/// </summary>
		private string imageUrl;

		/// <summary>
		/// 机器数量
		/// </summary>
		private int machineCount;

		/// <summary>
		/// 注册时间
		/// </summary>
		private DateTime registerTime;

		/// <summary>
		/// 机器列表
		/// </summary>
		private List<AccountMachines.MachineInfo> machineList;

		/// <summary>
		/// 订单列表
		/// </summary>
		private List<AccountOrders.OrderInfo> orderList;

		/// <summary>
		/// 唯一标识
		/// </summary>
		[JsonProperty(PropertyName = "ID")]
		public string Id { [MethodImpl(MethodImplOptions.NoInlining)] get { return id; } [MethodImpl(MethodImplOptions.NoInlining)] set { id = value; } }

		/// <summary>
		/// 账号
		/// </summary>
		[JsonProperty(PropertyName = "UserName")]
		public string UserName { [MethodImpl(MethodImplOptions.NoInlining)] get { return userName; } [MethodImpl(MethodImplOptions.NoInlining)] set { userName = value; } }

		/// <summary>
		/// 显示名称
		/// </summary>
		[JsonProperty(PropertyName = "DisplayName")]
		public string DisplayName { [MethodImpl(MethodImplOptions.NoInlining)] get { return displayName; } [MethodImpl(MethodImplOptions.NoInlining)] set { displayName = value; } }

		/// <summary>
		/// 密码
		/// </summary>
		[JsonProperty(PropertyName = "PassWord")]
		public string PassWord { [MethodImpl(MethodImplOptions.NoInlining)] get { return passWord; } [MethodImpl(MethodImplOptions.NoInlining)] set { passWord = value; } }

		/// <summary>
		/// 邮箱
		/// </summary>
		[JsonProperty(PropertyName = "Email")]
		public string Email { [MethodImpl(MethodImplOptions.NoInlining)] get { return email; } [MethodImpl(MethodImplOptions.NoInlining)] set { email = value; } }

		/// <summary>
		/// 手机号码
		/// </summary>
		[JsonProperty(PropertyName = "PhoneNumber")]
		public string PhoneNumber { [MethodImpl(MethodImplOptions.NoInlining)] get { return phoneNumber; } [MethodImpl(MethodImplOptions.NoInlining)] set { phoneNumber = value; } }

		/// <summary>
		/// 性别
		/// </summary>
		[JsonProperty(PropertyName = "Sex")]
		public string Sex { [MethodImpl(MethodImplOptions.NoInlining)] get { return sex; } [MethodImpl(MethodImplOptions.NoInlining)] set { sex = value; } }

		/// <summary>
		/// 头像图片Url
		/// </summary>
		[JsonProperty(PropertyName = "ImageUrl")]
		public string ImageUrl { [MethodImpl(MethodImplOptions.NoInlining)] get { return imageUrl; } [MethodImpl(MethodImplOptions.NoInlining)] set { imageUrl = value; } }

		/// <summary>
		/// 机器数量
		/// </summary>
		[JsonProperty(PropertyName = "MachineCount")]
		public int MachineCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return machineCount; } [MethodImpl(MethodImplOptions.NoInlining)] set { machineCount = value; } }

		/// <summary>
		/// 注册时间
		/// </summary>
		[JsonProperty(PropertyName = "RegisterTime")]
		public DateTime RegisterTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return registerTime; } [MethodImpl(MethodImplOptions.NoInlining)] set { registerTime = value; } }

		/// <summary>
		/// 机器列表
		/// </summary>
		[JsonProperty(PropertyName = "MachineList")]
		public List<AccountMachines.MachineInfo> MachineList { [MethodImpl(MethodImplOptions.NoInlining)] get { return machineList; } [MethodImpl(MethodImplOptions.NoInlining)] set { machineList = value; } }

		/// <summary>
		/// 订单列表
		/// </summary>
		[JsonProperty(PropertyName = "OrderList")]
		public List<AccountOrders.OrderInfo> OrderList { [MethodImpl(MethodImplOptions.NoInlining)] get { return orderList; } [MethodImpl(MethodImplOptions.NoInlining)] set { orderList = value; } }
		
	}
}
