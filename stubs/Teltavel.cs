// Stand-in for the outside package Teltavel.Analytics, which three scripts name in a using line and
// of which nothing is used.
namespace Teltavel.Analytics
{
    internal static class Unused { }
}
