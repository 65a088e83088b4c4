using System;
using Dalverex;

namespace Dalverex
{
	internal static class Wmi
	{

		/// <summary>
		/// Returns 0 if AdapterRAM is null or not an integer; with several controllers a later
		/// value overwrites an earlier one. Exceptions are logged and the value so far returned.
		/// </summary>
		internal static long CheckAdapterRAM()
		{
			long result = 0;
			try
			{
				using (var mos = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_VideoController"))
				{
					using (var moc = mos.Get())
					{

						var key = "AdapterRAM";
						foreach (var mo in moc)
						{
							foreach (var obj in mo.Properties)
							{
								if (key == obj.Name)
								{
									if (obj.Value is string[])
									{
										return 0;
									}
									else if (obj.Value is string)
									{
										return 0;
									}
									else if (obj.Value is bool)
									{
										return 0;
									}
									else if (obj.Value == null)
									{
										return 0;
									}
									else if (obj.Value is uint)
									{
										result = (uint)obj.Value;
									}
									else if (obj.Value is UInt64)
									{
										result = (long)(ulong)obj.Value;
									}
									else if (obj.Value is Int64)
									{
										result = (long)obj.Value;
									}
									else
									{
										return 0;
									}
								}

							}

						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.Error(ex.ToString());
				return result;
			}
		}
	} 
}
