/*
 * Declares a drawn chart line anchored by two points, each given as a DateTime, a double distance
 * and a Y value, plus display options such as selection, colour, profit calculator position and
 * kind.
 */
using System;

namespace Shared
{
    public interface ICustomLine
    {
        /// <summary>
        /// Id and Duration have only getters, so they cannot be changed through this interface.
        /// </summary>
        long Id { get; }
        string Name { get; set; }
        DateTime DataPointX1 { get; set; }
        double DataPointDistanceX1 { get; set; }
        DateTime DataPointX2 { get; set; }
        double DataPointDistanceX2 { get; set; }
        double Y1 { get; set; }
        double Y2 { get; set; }
        BarDuration Duration { get; }
        CustomLineLinkType LinkType { get; set; }
        bool IsSelected { get; set; }
        bool ShowTargetShooter { get; set; }
        bool UseDefaultColor { get; set; }
        double ProfitCalcLeft { get; set; }
        double ProfitCalcTop { get; set; }
        bool ShowProfitCalc { get; set; }
        int Region { get; set; }
        CustomLineKind Kind { get; set; }
    }
}
