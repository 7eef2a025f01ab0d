// Stand-in for the handset's Windows Mobile SDK namespaces, which can't be had here. The program
// names Microsoft.WindowsMobile and Microsoft.WindowsMobile.Status in its usings but calls nothing
// in them, so empty namespaces are all that it needs.
namespace Microsoft.WindowsMobile
{
}

namespace Microsoft.WindowsMobile.Status
{
}
