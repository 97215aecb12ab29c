using System;

namespace Telvimex.LC120.ControlKit
{
  /// <summary>
  /// Specifies that a given <see cref="IChartSeries"/> instance must be ignored when 
  /// selecting <see cref="ChartSeriesAppearance"/> instances in <see cref="ChartSeriesDataAccess"/>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
  public sealed class IgnoreSerieInSelectionAttribute : Attribute
  {
  }
}
