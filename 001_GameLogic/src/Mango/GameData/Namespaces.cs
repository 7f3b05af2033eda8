// Namespaces that files name in `using` lines only; nothing is declared in them.
namespace Mango.GameData.Commons
{
}

namespace Mango.XMLParser
{
}
