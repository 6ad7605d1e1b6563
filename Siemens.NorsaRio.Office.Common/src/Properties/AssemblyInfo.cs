using System.Reflection;

// Read by AddinUtil.getAssemblyTitle/getAssemblyProduct/getAssemblyFileVersion (message box captions, the About tab).
[assembly: AssemblyTitle("Siemens.NorsaRio.Office.Common")]
[assembly: AssemblyProduct("PridaLor Extensions for MS Outlook")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
