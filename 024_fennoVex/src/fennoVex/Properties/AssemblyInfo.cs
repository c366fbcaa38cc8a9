using System.Runtime.CompilerServices;

// The tests drive the program's internal classes (saveProject, ReadXmlFile, the Excel writers).
[assembly: InternalsVisibleTo("fennoVex.Tests")]
