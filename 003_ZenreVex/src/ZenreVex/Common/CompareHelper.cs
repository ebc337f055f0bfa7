/*
 * Compares two objects with CompareNetObjects, skipping static members, named members and members
 * carrying OwnerAttribute or any caller-given attribute type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using KellermanSoftware.CompareNetObjects;

namespace ZenreVex.Common
{
  /// <summary>
  /// This is just a wrapper arround KellermanSoftware.CompareNetObjects
  /// </summary>
  public class CompareHelper
  {
    public static ComparisonResult Compare(
      object object1, 
      object object2, 
      List<string> ignoredProperties = null, 
      List<Type> ignoredAttributes = null,
      bool ignoreTypes = false)
    {
      // A new config is built on each call; OwnerAttribute is ignored on every call in addition to
      // the caller's attribute types, and null lists become empty ones.
      var compareLogic = new CompareLogic(new ComparisonConfig()
      {
        CompareStaticFields = false,
        CompareStaticProperties = false,
        MembersToIgnore = ignoredProperties ?? new List<string>(),
        IgnoreObjectTypes = ignoreTypes,
        AttributesToIgnore = new List<Type>()
        {
          typeof(OwnerAttribute)
        }
        .Concat(ignoredAttributes ?? Enumerable.Empty<Type>()).ToList(),
        MaxDifferences = 5
      });

      return compareLogic.Compare(object1, object2);
    }
  }
}
