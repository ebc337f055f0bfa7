/*
 * Declares ObjectExtensions as a non-static class with no members.
 */
using Common;

namespace ZenreVex.Common
{
  public class ObjectExtensions
  {

  }
}
