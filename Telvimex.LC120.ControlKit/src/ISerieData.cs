/*
 * Describes one chart series: its display settings, a read-only identifier, an exclusion flag, and
 * two methods returning its points as DoublePoint arrays.
 */
using System.Drawing;
using Telvimex.LC120.Core;
using ChartFX.WinForms;
using System;

namespace Telvimex.LC120.ControlKit
{
	public interface ISerieData
	{
		Color Color{get;set;}
		string Description{get;set;}
		string DyeName {get;}
		bool Excluded {get;set;}
		Gallery GalleryType{get;set;}
		Guid Id{ get;}		 
		MarkerShape MarkerShape{get;set;}
		short MarkerSize{get;set;}
		string Name {get;set;}
		object Tag {get;set;}
		string Tooltip {get;set;}
	
		DoublePoint[] GetDataPoints();
		DoublePoint[] GetRawDataPoints();
	}
}
