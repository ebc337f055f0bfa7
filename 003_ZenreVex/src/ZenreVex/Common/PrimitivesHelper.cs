/*
 * Builds filled right-angled triangles whose legs are both edge long, drawn inside an edge-by-edge
 * square where y grows downward.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
	public class PrimitivesHelper
	{
		/// <summary>
		/// Создает треугольник с вершиной вниз и углом 90 градусов
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Polygon CreateTriangleDown(double edge, Brush fill)
		{
			// The right angle sits at (0, edge), bottom-left; the Up variant puts it at (edge, 0),
			// top-right, so the two triangles together fill the square.
			var polygon = new Polygon
			{
				Points = new PointCollection { new Point( 0, 0 ), new Point( edge, edge ), new Point( 0, edge ) },
				Fill = fill,
			};
			return polygon;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Polygon CreateTriangleUp(double edge, Brush fill)
		{
			var polygon = new Polygon
			{
				Points = new PointCollection { new Point( 0, 0 ), new Point( edge, 0), new Point( edge, edge ) },
				Fill = fill,
			};
			return polygon;
		}
	}
}
