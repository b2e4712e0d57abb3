// The shop, colosseum and beginner requests and replies import Stores, but none of them uses a type
// from it by name; the namespace is declared here so that the import resolves.
namespace Stores
{
}
