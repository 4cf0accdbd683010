/*
 * Reads hardware and OS details through WMI: a named property of the first Win32_Processor or
 * Win32_OperatingSystem instance, and total installed memory summed over every
 * Win32_PhysicalMemory module.
 */
using System;
using System.Management;

namespace Calmelix.Core
{
    public class SystemInfo
    {
        public SystemInfo()
	{
	}

	
	// Get CPU information
	public static String GetCPUInfo( string property)
	{
		ManagementClass mc = new ManagementClass("Win32_Processor");  
		ManagementObjectCollection results = mc.GetInstances();	 
		ManagementObjectCollection.ManagementObjectEnumerator em = results.GetEnumerator();  
		em.MoveNext();  
		// Only the first instance is read, so on a machine with several processors the others are
		// ignored.
		ManagementObject mo = (ManagementObject)em.Current;	 
		return mo[property].ToString();
	}
	
	// Get Operating system information
	public static String GetOSInfo( string property)
	{
		ManagementClass os = new ManagementClass("Win32_OperatingSystem");  
		ManagementObjectCollection results = os.GetInstances();	 
		ManagementObjectCollection.ManagementObjectEnumerator em = results.GetEnumerator();
		em.MoveNext();  
		ManagementObject mo = (ManagementObject)em.Current;	 
		return mo[property].ToString();
	}
	
	// Get memory info
	public static long GetMemoryCapacity()
	{
		ManagementClass mc = new ManagementClass("Win32_PhysicalMemory");
		ManagementObjectCollection results = mc.GetInstances();
		ManagementObjectCollection.ManagementObjectEnumerator em = results.GetEnumerator();
		long memsize = 0;
		
		while (em.MoveNext())  
		{
			ManagementObject mo = (ManagementObject)em.Current;	 
			// Capacity is given in bytes per module, so the sum is total physical memory in bytes.
			memsize = memsize + Convert.ToInt64(mo["Capacity"]);
		}
		
		//total physical memory
		return memsize;
	}
	
	//Disk information
	public static String GetDiskInfo(string property)
	{
		return "";
	}
    }
}
