using System.Runtime.InteropServices;

// ReadLagXml.GetUUID reads this Guid: it names the registry key and feeds the register code.
[assembly: Guid("6feaf04e-dbf3-402d-bf0a-5d93153923ca")]
