/*
 * Projects one WPF Vector onto the direction of another.
 */
using System;
using System.Windows;

namespace ZenreVex.Common
{
  public static class VectorHelper
  {
    public static Vector GetProjection(Vector vector, Vector normalVector)
    {
      // AngleBetween returns degrees; the result is the true projection only when normalVector has
      // length 1.
      return Vector.Multiply(normalVector, vector.Length * Math.Cos(Math.PI / 180 * Vector.AngleBetween(vector, normalVector)));
    }
  }
}
