/*
 * Declares ILLicenseModule, an internal class with no members.
 */
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace ZenreVex.Loading
{
  class ILLicenseModule
  {
  }
}
