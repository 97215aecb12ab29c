/*
 * GraphBasic carries the channel and position that identify a curve; GraphInput adds its
 * fluorescence points.
 */
using Telvimex.LC120.Core;
using System.Collections.Generic;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    public abstract class GraphBasic
    {
        public int ChannelId { get; set; }
        public string PositionId { get; set; }
    }
    public class GraphInput : GraphBasic
    {
        public IEnumerable<DoublePoint> Fluoerscences { get; set; }
    }
}
