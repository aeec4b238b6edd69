// Imported by some files; nothing in it is needed.
namespace Tools.Extensions
{
}
