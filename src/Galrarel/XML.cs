// Seven reply parsers import Galrarel.XML, but nothing in the game's code uses a type from it
// (replies are JSON); the namespace is declared here so that the import resolves.
namespace Galrarel.XML
{
}
