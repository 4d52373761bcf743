/*
 * Exception type with the usual four constructors, each passing its arguments unchanged to
 * Exception.
 */
using System.Runtime.Serialization;
using System;

namespace Quaritro.Xamarin.PhotoEditor
{
	public class PhotoEditorException : Exception
	{
		public PhotoEditorException ()
		{
		}

		/// <summary>
		/// Rebuilds an instance from serialized data; being protected, only derived types call it
		/// directly.
		/// </summary>
		protected PhotoEditorException (SerializationInfo info, StreamingContext context)
			: base (info, context)
		{
		}

		public PhotoEditorException (string message)
			: base (message)
		{
		}

		public PhotoEditorException (string message, Exception innerException)
			: base (message, innerException)
		{
		}
	}
}
