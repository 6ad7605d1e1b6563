using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("OCDIAG")]
[assembly: AssemblyDescription("PridaLor Client Diagnosis")]
[assembly: AssemblyProduct("PridaLor Client Diagnosis")]
[assembly: AssemblyCompany("Siemens")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
