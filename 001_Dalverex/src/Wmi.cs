/*
 * Reads the video adapter's memory size through a WMI query of Win32_VideoController, scanning
 * each controller's properties for AdapterRAM. It returns 0 when that value is null or not
 * numeric. If the query throws, it logs the exception and returns the value found so far.
 */
using System;
using Dalverex;

namespace Dalverex
{
	internal static class Wmi
	{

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
							foreach (var property in mo.Properties)
							{
								if (key == property.Name)
								{
									if (property.Value is string[])
									{
										return 0;
									}
									else if (property.Value is string)
									{
										return 0;
									}
									else if (property.Value is bool)
									{
										return 0;
									}
									else if (property.Value == null)
									{
										return 0;
									}
									else if (property.Value is uint)
									{
										// Each numeric match overwrites result, so with several
										// controllers the last one's value is returned.
										result = (uint)property.Value;
									}
									else if (property.Value is UInt64)
									{
										result = (long)(ulong)property.Value;
									}
									else if (property.Value is Int64)
									{
										result = (long)property.Value;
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
