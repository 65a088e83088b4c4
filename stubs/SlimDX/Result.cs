// Stand-in for SlimDX (DirectX wrapper): Result (an HRESULT: 0 = success, negative = failure; Last = the last call's result), Configuration and the exception base; all real, nothing here talks to DirectX.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SlimDX
{
	/// <summary>An HRESULT code. default(Result) is success (0); codes below zero are failures.</summary>
	public struct Result
	{
		[ThreadStatic]
		static Result last;

		static readonly Dictionary<int, string> descriptions = new Dictionary<int, string>
		{
			{ 0, "S_OK: The operation completed successfully." },
			{ unchecked((int)0x80004005), "E_FAIL: Unspecified failure." },
			{ unchecked((int)0x88760868), "D3DERR_DEVICELOST: The device has been lost but cannot be reset at this time." },
			{ unchecked((int)0x88760869), "D3DERR_DEVICENOTRESET: The device has been lost but can be reset at this time." },
			{ unchecked((int)0x88760827), "D3DERR_DRIVERINTERNALERROR: Internal driver error." },
			{ unchecked((int)0x8876086A), "D3DERR_NOTAVAILABLE: This device does not support the queried technique." },
			{ unchecked((int)0x8876086C), "D3DERR_INVALIDCALL: Invalid call." },
			{ unchecked((int)0x88760B59), "D3DXERR_INVALIDDATA: The data is invalid." },
		};

		readonly int code;

		internal Result(int code)
		{
			this.code = code;
		}

		public bool IsFailure
		{
			get { return code < 0; }
		}

		public string Description
		{
			get
			{
				string text;
				if (descriptions.TryGetValue(code, out text))
					return text;
				return string.Format(CultureInfo.InvariantCulture, "HRESULT 0x{0:X8}", code);
			}
		}

		/// <summary>The result of the last call made on this thread.</summary>
		public static Result Last
		{
			get { return last; }
		}

		internal static Result Record(Result result)
		{
			last = result;
			return result;
		}

		public static bool operator ==(Result left, Result right)
		{
			return left.code == right.code;
		}

		public static bool operator !=(Result left, Result right)
		{
			return left.code != right.code;
		}

		public override bool Equals(object obj)
		{
			return obj is Result && ((Result)obj).code == code;
		}

		public override int GetHashCode()
		{
			return code;
		}

		public override string ToString()
		{
			return Description;
		}
	}

	/// <summary>Library-wide switches (plain storage).</summary>
	public static class Configuration
	{
		static bool throwOnError = true;

		/// <summary>When true (the default) a failing call throws; otherwise it only returns the failure.</summary>
		public static bool ThrowOnError
		{
			get { return throwOnError; }
			set { throwOnError = value; }
		}
	}

	/// <summary>Base of the exceptions thrown for failing calls.</summary>
	public class SlimDXException : Exception
	{
		internal SlimDXException(Result result)
			: base(result.Description)
		{
		}
	}
}
