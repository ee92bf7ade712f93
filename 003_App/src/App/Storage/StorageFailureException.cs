/*
 * Defines an IOException subtype for storage failures, so handlers catching IOException also catch
 * it; its constructors pass message and cause to the base.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace App.Storage
{
	public class StorageFailureException : IOException
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StorageFailureException()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StorageFailureException(string message) : base(message)
		{
		}

		/// <summary>
		/// Keeps the underlying exception as InnerException, preserving the original cause.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StorageFailureException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
