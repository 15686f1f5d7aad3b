// Stand-in for the sky box changer asset, whose namespace fowcallbacksmod imports and nothing of
// which it uses.
namespace SkyBoxChanger
{
	internal static class SkyBoxChangerNamespace { }
}
