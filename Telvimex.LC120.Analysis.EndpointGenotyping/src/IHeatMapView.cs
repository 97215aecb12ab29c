using System.Drawing;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
   /// <summary>
   /// Interface definition of the view for the heat maps
   /// </summary>
   public interface IHeatMapView : IMaximizable
   {
      /// <summary>
      /// Gets a reference to the heat map
      /// </summary>
      HeatMap<EndpointGenotypingDataSource> HeatMap { get; }

      /// <summary>
      /// Sets the specified display names for the appropriate genotypes
      /// </summary>
      /// <param name="heterozygote">Heterozygote display name.</param>
      /// <param name="homozygoteA">HomozygoteA display name.</param>
      /// <param name="homozygoteB">HomozygoteB display name.</param>
      /// <param name="unknown">Unknown display name.</param>
      /// <param name="negative">Negative display name.</param>
      void SetGenotypeDisplayNamesForEpg(string heterozygote, string homozygoteA, string homozygoteB, string unknown, string negative);

      /// <summary>
      /// Sets the PlateSize
      /// </summary>
      /// <param name="size">Size.</param>
      void SetPlateSize(Size size);
   }
}
