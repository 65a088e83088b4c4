using System;

namespace Dalverex
{
	/// <summary>
	/// An error of the engine; subclasses set _message.
	/// </summary>
	public class DalverexException : Exception
	{
		protected string _message;

		public DalverexException()
		{ }

		public DalverexException(string message)
		{
			_message = message;
		}

		public override string Message
		{
			get { return _message; }
		}
	}

	/// <summary>
	/// A device change that would have to recreate a device that already exists.
	/// </summary>
	public class DalverexDontRecreateDeviceException : DalverexException
	{
		public DalverexDontRecreateDeviceException()
		{
			_message = "The graphics device cannot be recreated.";
		}
	}

	/// <summary>
	/// The graphics device could not be created.
	/// </summary>
	public class DeviceCreationException : Exception
	{
		public DeviceCreationException(string message, Exception innerException)
			: base(message, innerException)
		{ }
	}
}
