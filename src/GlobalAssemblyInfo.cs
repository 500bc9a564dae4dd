using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("12.0.220.0")]
[assembly: AssemblyFileVersion("12.0.220.0")]
