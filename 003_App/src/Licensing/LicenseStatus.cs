using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Windows;
using Newtonsoft.Json;

namespace Licensing
{
	/// <summary>
	/// License and trial state read from JSON; each property maps to the key with its own name,
	/// except WebSocketEnabled.
	/// </summary>
	public class LicenseStatus
	{
		/// <summary>
		/// Gets or sets a value indicating whether [need login].
		/// </summary>
		/// <value>
		///   <c>true</c> if [need login]; otherwise, <c>false</c>.
		/// </value>
		[JsonProperty(PropertyName = "NeedLogin")]
		public bool NeedLogin
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the login URL.
		/// </summary>
		/// <value>
		/// The login URL.
		/// </value>
		[JsonProperty(PropertyName = "LoginUrl")]
		public string LoginUrl
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the trial end time.
		/// </summary>
		/// <value>
		/// The trial end time.
		/// </value>
		[JsonProperty(PropertyName = "TrialEndTime")]
		public DateTime TrialEndTime
		{
			// A missing key leaves DateTime.MinValue, which falls before any real trial start.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the trial start time.
		/// </summary>
		/// <value>
		/// The trial start time.
		/// </value>
		[JsonProperty(PropertyName = "TrialStartTime")]
		public DateTime TrialStartTime
		{
			// Pairs with TrialEndTime to bound the trial period.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the trial permission.
		/// </summary>
		/// <value>
		/// The trial permission.
		/// </value>
		[JsonProperty(PropertyName = "TrialPermission")]
		public string TrialPermission
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [web socket enable].
		/// </summary>
		/// <value>
		///   <c>true</c> if [web socket enable]; otherwise, <c>false</c>.
		/// </value>
		[JsonProperty(PropertyName = "WebSocketEnable")]
		public bool WebSocketEnabled
		{
			get;
			set;
		}
	}
}
