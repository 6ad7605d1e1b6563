using System.Runtime.CompilerServices;

// the tests drive the runtime on a synchronization context of their own
[assembly: InternalsVisibleTo("UCClient.Tests")]
