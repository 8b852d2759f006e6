// Stands in for the Soomla store plugin, which the game only names in `using Soomla;` lines.
// A namespace with no type doesn't reach another assembly, so it holds one internal empty class.
namespace Soomla {
	static class Placeholder {}
}
