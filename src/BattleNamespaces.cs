// Battle files import these namespaces (BattlePlayerStat imports Security, the opening battle's
// states Httper, the week dungeon's states UI), but none of them uses a type from them by name;
// they are declared here so that the imports resolve.
namespace Security
{
}

namespace Httper
{
}

namespace UI
{
}
