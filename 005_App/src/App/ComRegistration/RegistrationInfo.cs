namespace App.ComRegistration
{
	/// <summary>
	/// What the InprocServer32 key of a class names: nothing, the .NET runtime or a native server.
	/// </summary>
	public enum RegistrationInfo
	{
		None,
		DotNetAssembly,
		Win32Native
	}
}
