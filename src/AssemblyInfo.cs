using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;

[assembly: AssemblyTitle("CodeSmith Studio")]
[assembly: AssemblyDescription("CodeSmith Code Editor")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyProduct("CodeSmith Studio")]
[assembly: AssemblyCulture("")]		
[assembly: System.CLSCompliant(false)]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("3.1.6.594")]
[assembly: AssemblyFileVersion("3.1.6.594")]
[assembly: NeutralResourcesLanguage("en-US")]
[assembly: AssemblyDelaySign(false)]
