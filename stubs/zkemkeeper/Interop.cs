// Stand-in for the vendor's zkemkeeper COM SDK and the clock behind it; not the real SDK.
// The library's files import this namespace without using a type of it; the namespace exists
// for them through this one type.
namespace Interop.zkemkeeper
{
	internal static class Namespace
	{
	}
}
