// Stand-in for the Lync client model (Microsoft.Lync.Model) that the host machine's Lync would provide.
namespace Microsoft.Lync.Model
{
}
