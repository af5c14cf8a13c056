using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("MediaLibrary")]
[assembly: InternalsVisibleTo("MediaLibrary.Tests")]
