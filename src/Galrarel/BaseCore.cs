// GameString.cs imports Base.Core, but nothing in the game's code uses a type from it; the
// namespace is declared here so that the import resolves.
namespace Base.Core
{
}
