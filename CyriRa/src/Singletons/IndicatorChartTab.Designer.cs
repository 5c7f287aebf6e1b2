using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Xml.Serialization;
using CyriRa.Properties;
using VPHelper;
using DataAccess;
using VPProv;
using TelmeVo;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListBar;
using Common;
using System.ServiceModel;
using GaldaZa;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Microsoft.Win32;

namespace Singletons
{
    internal sealed partial class IndicatorChartTab : CyriRa.TabView
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndicatorChartTab));
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.horizontalScrollBar = new System.Windows.Forms.HScrollBar();
            this.chart = new Steema.TeeChart.TChart();
            this.cursorTool = new Steema.TeeChart.Tools.CursorTool();
            this.chartContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.propertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeTrendLineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.opportunityCalculatorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.subMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.subMenuFirstItem = new System.Windows.Forms.ToolStripMenuItem();
            this.subMenuSecondItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.placeholderMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.placeholderMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.firstSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.secondSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.maximizeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firstIndicatorOneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firstIndicatorTwoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firstIndicatorThreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firstIndicatorFourMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rayMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.secondIndicatorOneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.secondIndicatorTwoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.secondIndicatorThreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.secondIndicatorFourMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extendedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thirdIndicatorOneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thirdIndicatorTwoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thirdIndicatorThreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thirdIndicatorFourMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verticalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fourthIndicatorOneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fourthIndicatorTwoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fourthIndicatorFourMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fourthIndicatorThreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drawLineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.statusLabel = new System.Windows.Forms.Label();
            this.chartContextMenu.SuspendLayout();
            this.SuspendLayout();
            this.horizontalScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.horizontalScrollBar.Enabled = false;
            this.horizontalScrollBar.Location = new System.Drawing.Point(0, 0);
            this.horizontalScrollBar.Name = ConstantCatalog.GetString(1173);
            this.horizontalScrollBar.Size = new System.Drawing.Size(640, 16);
            this.horizontalScrollBar.TabIndex = 0;
            this.horizontalScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.HandleScroll);
            this.chart.Aspect.View3D = false;
            this.chart.Aspect.ZOffset = 0D;
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.Axes.Bottom.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.chart.Axes.Bottom.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.chart.Axes.Bottom.MinorTicks.Length = 2;
            this.chart.Axes.Bottom.Ticks.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.chart.Axes.Depth.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.chart.Axes.Depth.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.chart.Axes.Depth.MinorTicks.Length = 2;
            this.chart.Axes.Depth.Ticks.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.chart.Axes.DepthTop.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.chart.Axes.DepthTop.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.chart.Axes.DepthTop.MinorTicks.Length = 2;
            this.chart.Axes.DepthTop.Ticks.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            // the percent unit's axis (ScaleUnitThreeAxis scales it, the axis labels read it)
            this.leftAxis = new Steema.TeeChart.Axis(false, false, this.chart.Chart);
            // the spread bands' axis (ScaleSpreadAxis scales it)
            this.bottomAxis = new Steema.TeeChart.Axis(true, false, this.chart.Chart);
            this.chart.Axes.Left.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.chart.Axes.Left.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.chart.Axes.Left.MinorTicks.Length = 2;
            this.chart.Axes.Left.Ticks.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.chart.Axes.Right.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.chart.Axes.Right.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.chart.Axes.Right.MinorTicks.Length = 2;
            this.chart.Axes.Right.Ticks.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.chart.Axes.Top.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.chart.Axes.Top.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.chart.Axes.Top.MinorTicks.Length = 2;
            this.chart.Axes.Top.Ticks.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.chart.Cursor = System.Windows.Forms.Cursors.Default;
            this.chart.Footer.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.chart.Footer.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.chart.Footer.Brush.Gradient.SigmaFocus = 0F;
            this.chart.Footer.Brush.Gradient.SigmaScale = 0F;
            this.chart.Footer.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.chart.Footer.Brush.Gradient.UseMiddle = true;
            this.chart.Footer.Shadow.Visible = false;
            this.chart.Header.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.chart.Header.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.chart.Header.Brush.Gradient.SigmaFocus = 0F;
            this.chart.Header.Brush.Gradient.SigmaScale = 0F;
            this.chart.Header.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.chart.Header.Brush.Gradient.UseMiddle = true;
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = ConstantCatalog.GetString(1194);
            this.chart.Panel.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.chart.Panel.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.chart.Panel.Brush.Gradient.SigmaFocus = 0F;
            this.chart.Panel.Brush.Gradient.SigmaScale = 0F;
            this.chart.Panel.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.chart.Panel.Brush.Gradient.UseMiddle = false;
            this.chart.Panel.Brush.Gradient.Visible = false;
            this.chart.Panel.Brush.Visible = false;
            this.chart.Panel.MarginBottom = 0D;
            this.chart.Panel.MarginLeft = 0D;
            this.chart.Panel.MarginRight = 0D;
            this.chart.Panel.MarginTop = 0D;
            this.chart.Panning.Allow = Steema.TeeChart.ScrollModes.None;
            this.chart.Size = new System.Drawing.Size(640, 464);
            this.chart.TabIndex = 4;
            this.chart.Tools.Add(this.cursorTool);
            this.chart.Walls.Back.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.chart.Walls.Back.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.chart.Walls.Back.Brush.Gradient.SigmaFocus = 0F;
            this.chart.Walls.Back.Brush.Gradient.SigmaScale = 0F;
            this.chart.Walls.Back.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.chart.Walls.Back.Brush.Gradient.UseMiddle = true;
            this.chart.Walls.Back.Brush.Gradient.Visible = false;
            this.chart.Walls.Bottom.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.chart.Walls.Bottom.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.chart.Walls.Bottom.Brush.Gradient.SigmaFocus = 0F;
            this.chart.Walls.Bottom.Brush.Gradient.SigmaScale = 0F;
            this.chart.Walls.Bottom.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.chart.Walls.Bottom.Brush.Gradient.UseMiddle = true;
            this.chart.Walls.Left.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.chart.Walls.Left.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.chart.Walls.Left.Brush.Gradient.SigmaFocus = 0F;
            this.chart.Walls.Left.Brush.Gradient.SigmaScale = 0F;
            this.chart.Walls.Left.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.chart.Walls.Left.Brush.Gradient.UseMiddle = true;
            this.chart.Walls.Right.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.chart.Walls.Right.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.chart.Walls.Right.Brush.Gradient.SigmaFocus = 0F;
            this.chart.Walls.Right.Brush.Gradient.SigmaScale = 0F;
            this.chart.Walls.Right.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.chart.Walls.Right.Brush.Gradient.UseMiddle = true;
            this.chart.GetAxisLabel += new Steema.TeeChart.GetAxisLabelEventHandler(this.OnGetAxisLabel);
            this.chart.DoubleClick += new System.EventHandler(this.OnToggleTitleVisible);
            this.cursorTool.FollowMouse = true;
            this.cursorTool.Style = Steema.TeeChart.Tools.CursorToolStyles.Vertical;
            this.cursorTool.Snap = true;
            this.cursorTool.Change += new Steema.TeeChart.Tools.CursorChangeEventHandler(this.OnCursorChanged);
            this.chartContextMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.chartContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.propertiesMenuItem,
                this.drawLineMenuItem,
                this.removeTrendLineMenuItem,
                this.opportunityCalculatorMenuItem,
                this.subMenuItem,
                this.refreshMenuItem,
                this.placeholderMenuItem1,
                this.placeholderMenuItem2,
                this.secondSeparator,
                this.flatMenuItem,
                this.rayMenuItem,
                this.extendedMenuItem,
                this.verticalMenuItem,
                this.firstSeparator,
                this.maximizeMenuItem,
                this.restoreMenuItem});
            this.chartContextMenu.Name = ConstantCatalog.GetString(1209);
            this.chartContextMenu.Size = new System.Drawing.Size(219, 634);
            this.chartContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
            this.chartContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnClosing2);
            this.firstSeparator.Name = ConstantCatalog.GetString(1244);
            this.firstSeparator.Size = new System.Drawing.Size(234, 6);
            this.secondSeparator.Name = ConstantCatalog.GetString(1283);
            this.secondSeparator.Size = new System.Drawing.Size(234, 6);
            this.maximizeMenuItem.Name = ConstantCatalog.GetString(1322);
            this.maximizeMenuItem.Size = new System.Drawing.Size(237, 30);
            this.maximizeMenuItem.Text = ConstantCatalog.GetString(1373);
            this.maximizeMenuItem.Click += new System.EventHandler(this.OnMaximizeClick);
            this.restoreMenuItem.Name = ConstantCatalog.GetString(1392);
            this.restoreMenuItem.Size = new System.Drawing.Size(237, 30);
            this.restoreMenuItem.Text = ConstantCatalog.GetString(1441);
            this.restoreMenuItem.Click += new System.EventHandler(this.OnRestoreClick);
            this.propertiesMenuItem.Image = UiResources.Configuration_1;
            this.propertiesMenuItem.Name = ConstantCatalog.GetString(1458);
            this.propertiesMenuItem.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
            this.propertiesMenuItem.Size = new System.Drawing.Size(218, 30);
            this.propertiesMenuItem.Text = ConstantCatalog.GetString(1483);
            this.propertiesMenuItem.Click += new System.EventHandler(this.OnShowProperties);
            this.drawLineMenuItem.Name = ConstantCatalog.GetString(1514);
            this.drawLineMenuItem.Size = new System.Drawing.Size(218, 30);
            this.drawLineMenuItem.Text = ConstantCatalog.GetString(1547);
            this.drawLineMenuItem.Visible = true;
            this.drawLineMenuItem.Click += new System.EventHandler(this.OnToggleLineDrawing);
            this.removeTrendLineMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(ConstantCatalog.GetString(1590))));
            this.removeTrendLineMenuItem.Name = ConstantCatalog.GetString(1639);
            this.removeTrendLineMenuItem.Size = new System.Drawing.Size(218, 30);
            this.removeTrendLineMenuItem.Text = ConstantCatalog.GetString(1676);
            this.removeTrendLineMenuItem.Visible = false;
            this.opportunityCalculatorMenuItem.Name = ConstantCatalog.GetString(1715);
            this.opportunityCalculatorMenuItem.Size = new System.Drawing.Size(218, 30);
            this.opportunityCalculatorMenuItem.Text = ConstantCatalog.GetString(1762);
            this.opportunityCalculatorMenuItem.Visible = false;
            this.subMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.subMenuFirstItem,
                this.subMenuSecondItem});
            this.subMenuItem.Name = ConstantCatalog.GetString(1787);
            this.subMenuItem.Size = new System.Drawing.Size(218, 30);
            this.subMenuItem.Text = ConstantCatalog.GetString(1838);
            this.subMenuFirstItem.Image = ((System.Drawing.Image)(resources.GetObject(ConstantCatalog.GetString(1859))));
            this.subMenuFirstItem.Name = ConstantCatalog.GetString(1928);
            this.subMenuFirstItem.Size = new System.Drawing.Size(155, 22);
            this.subMenuFirstItem.Text = ConstantCatalog.GetString(1985);
            this.subMenuFirstItem.Click += new System.EventHandler(this.OnSideBySideViewClick);
            this.subMenuSecondItem.Image = ((System.Drawing.Image)(resources.GetObject(ConstantCatalog.GetString(2012))));
            this.subMenuSecondItem.Name = ConstantCatalog.GetString(2085);
            this.subMenuSecondItem.Size = new System.Drawing.Size(155, 22);
            this.subMenuSecondItem.Text = ConstantCatalog.GetString(2146);
            this.subMenuSecondItem.Click += new System.EventHandler(this.OnStackedViewClick);
            this.refreshMenuItem.Image = UiResources.Planner;
            this.refreshMenuItem.Name = ConstantCatalog.GetString(2177);
            this.refreshMenuItem.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            this.refreshMenuItem.Size = new System.Drawing.Size(218, 30);
            this.refreshMenuItem.Text = ConstantCatalog.GetString(2242);
            this.refreshMenuItem.Click += new System.EventHandler(this.OnRefreshRequested);
            this.flatMenuItem.Name = ConstantCatalog.GetString(2279);
            this.flatMenuItem.Size = new System.Drawing.Size(218, 30);
            this.flatMenuItem.Text = ConstantCatalog.GetString(2304);
            this.flatMenuItem.Click += new System.EventHandler(this.OnAddFirstIndicator);
            this.flatMenuItem.CheckOnClick = true;
            this.flatMenuItem.CheckedChanged += new System.EventHandler(this.OnAddFirstIndicatorSet);
            this.firstIndicatorOneMenuItem.Name = ConstantCatalog.GetString(2329);
            this.firstIndicatorOneMenuItem.Size = new System.Drawing.Size(218, 30);
            this.firstIndicatorOneMenuItem.Text = ConstantCatalog.GetString(2362);
            this.firstIndicatorOneMenuItem.Click += new System.EventHandler(this.OnSetFirstIndicatorOne);
            this.firstIndicatorOneMenuItem.CheckOnClick = true;
            this.firstIndicatorOneMenuItem.Checked = false;
            this.firstIndicatorTwoMenuItem.Name = ConstantCatalog.GetString(2371);
            this.firstIndicatorTwoMenuItem.Size = new System.Drawing.Size(218, 30);
            this.firstIndicatorTwoMenuItem.Text = ConstantCatalog.GetString(2404);
            this.firstIndicatorTwoMenuItem.Click += new System.EventHandler(this.OnSetFirstIndicatorTwo);
            this.firstIndicatorTwoMenuItem.CheckOnClick = true;
            this.firstIndicatorTwoMenuItem.Checked = false;
            this.firstIndicatorThreeMenuItem.Name = ConstantCatalog.GetString(2413);
            this.firstIndicatorThreeMenuItem.Size = new System.Drawing.Size(218, 30);
            this.firstIndicatorThreeMenuItem.Text = ConstantCatalog.GetString(2444);
            this.firstIndicatorThreeMenuItem.Click += new System.EventHandler(this.OnSetFirstIndicatorThree);
            this.firstIndicatorThreeMenuItem.CheckOnClick = true;
            this.firstIndicatorThreeMenuItem.Checked = false;
            this.firstIndicatorFourMenuItem.Name = ConstantCatalog.GetString(2451);
            this.firstIndicatorFourMenuItem.Size = new System.Drawing.Size(218, 30);
            this.firstIndicatorFourMenuItem.Text = ConstantCatalog.GetString(2486);
            this.firstIndicatorFourMenuItem.Click += new System.EventHandler(this.OnSetFirstIndicatorFour);
            this.firstIndicatorFourMenuItem.CheckOnClick = true;
            this.firstIndicatorFourMenuItem.Checked = false;
            this.flatMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.firstIndicatorOneMenuItem,
                this.firstIndicatorTwoMenuItem,
                this.firstIndicatorThreeMenuItem,
                this.firstIndicatorFourMenuItem});
            this.rayMenuItem.Name = ConstantCatalog.GetString(2497);
            this.rayMenuItem.Size = new System.Drawing.Size(218, 30);
            this.rayMenuItem.Text = ConstantCatalog.GetString(2522);
            this.rayMenuItem.Click += new System.EventHandler(this.OnAddSecondIndicator);
            this.rayMenuItem.CheckOnClick = true;
            this.rayMenuItem.CheckedChanged += new System.EventHandler(this.OnAddSecondIndicatorSet);
            this.secondIndicatorOneMenuItem.Name = ConstantCatalog.GetString(2547);
            this.secondIndicatorOneMenuItem.Size = new System.Drawing.Size(218, 30);
            this.secondIndicatorOneMenuItem.Text = ConstantCatalog.GetString(2404);
            this.secondIndicatorOneMenuItem.Click += new System.EventHandler(this.OnSetSecondIndicatorOne);
            this.secondIndicatorOneMenuItem.CheckOnClick = true;
            this.secondIndicatorOneMenuItem.Checked = false;
            this.secondIndicatorTwoMenuItem.Name = ConstantCatalog.GetString(2580);
            this.secondIndicatorTwoMenuItem.Size = new System.Drawing.Size(218, 30);
            this.secondIndicatorTwoMenuItem.Text = ConstantCatalog.GetString(2362);
            this.secondIndicatorTwoMenuItem.Click += new System.EventHandler(this.OnSetSecondIndicatorTwo);
            this.secondIndicatorTwoMenuItem.CheckOnClick = true;
            this.secondIndicatorTwoMenuItem.Checked = false;
            this.secondIndicatorThreeMenuItem.Name = ConstantCatalog.GetString(2613);
            this.secondIndicatorThreeMenuItem.Size = new System.Drawing.Size(218, 30);
            this.secondIndicatorThreeMenuItem.Text = ConstantCatalog.GetString(2444);
            this.secondIndicatorThreeMenuItem.Click += new System.EventHandler(this.OnSetSecondIndicatorThree);
            this.secondIndicatorThreeMenuItem.CheckOnClick = true;
            this.secondIndicatorThreeMenuItem.Checked = false;
            this.secondIndicatorFourMenuItem.Name = ConstantCatalog.GetString(2644);
            this.secondIndicatorFourMenuItem.Size = new System.Drawing.Size(218, 30);
            this.secondIndicatorFourMenuItem.Text = ConstantCatalog.GetString(2486);
            this.secondIndicatorFourMenuItem.Click += new System.EventHandler(this.OnSetSecondIndicatorFour);
            this.secondIndicatorFourMenuItem.CheckOnClick = true;
            this.secondIndicatorFourMenuItem.Checked = false;
            this.rayMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.secondIndicatorOneMenuItem,
                this.secondIndicatorTwoMenuItem,
                this.secondIndicatorThreeMenuItem,
                this.secondIndicatorFourMenuItem});
            this.extendedMenuItem.Name = ConstantCatalog.GetString(2679);
            this.extendedMenuItem.Size = new System.Drawing.Size(218, 30);
            this.extendedMenuItem.Text = ConstantCatalog.GetString(2702);
            this.extendedMenuItem.Click += new System.EventHandler(this.OnAddThirdIndicator);
            this.extendedMenuItem.CheckOnClick = true;
            this.extendedMenuItem.CheckedChanged += new System.EventHandler(this.OnAddThirdIndicatorSet);
            this.thirdIndicatorOneMenuItem.Name = ConstantCatalog.GetString(2725);
            this.thirdIndicatorOneMenuItem.Size = new System.Drawing.Size(218, 30);
            this.thirdIndicatorOneMenuItem.Text = ConstantCatalog.GetString(2444);
            this.thirdIndicatorOneMenuItem.Click += new System.EventHandler(this.OnSetThirdIndicatorOne);
            this.thirdIndicatorOneMenuItem.CheckOnClick = true;
            this.thirdIndicatorOneMenuItem.Checked = false;
            this.thirdIndicatorThreeMenuItem.Name = ConstantCatalog.GetString(2754);
            this.thirdIndicatorThreeMenuItem.Size = new System.Drawing.Size(218, 30);
            this.thirdIndicatorThreeMenuItem.Text = ConstantCatalog.GetString(2362);
            this.thirdIndicatorThreeMenuItem.Click += new System.EventHandler(this.OnSetThirdIndicatorThree);
            this.thirdIndicatorThreeMenuItem.CheckOnClick = true;
            this.thirdIndicatorThreeMenuItem.Checked = false;
            this.thirdIndicatorTwoMenuItem.Name = ConstantCatalog.GetString(2785);
            this.thirdIndicatorTwoMenuItem.Size = new System.Drawing.Size(218, 30);
            this.thirdIndicatorTwoMenuItem.Text = ConstantCatalog.GetString(2404);
            this.thirdIndicatorTwoMenuItem.Click += new System.EventHandler(this.OnSetThirdIndicatorTwo);
            this.thirdIndicatorTwoMenuItem.CheckOnClick = true;
            this.thirdIndicatorTwoMenuItem.Checked = false;
            this.thirdIndicatorFourMenuItem.Name = ConstantCatalog.GetString(2816);
            this.thirdIndicatorFourMenuItem.Size = new System.Drawing.Size(218, 30);
            this.thirdIndicatorFourMenuItem.Text = ConstantCatalog.GetString(2486);
            this.thirdIndicatorFourMenuItem.Click += new System.EventHandler(this.OnSetThirdIndicatorFour);
            this.thirdIndicatorFourMenuItem.CheckOnClick = true;
            this.thirdIndicatorFourMenuItem.Checked = false;
            this.extendedMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.thirdIndicatorOneMenuItem,
                this.thirdIndicatorThreeMenuItem,
                this.thirdIndicatorTwoMenuItem,
                this.thirdIndicatorFourMenuItem});
            this.verticalMenuItem.Name = ConstantCatalog.GetString(2849);
            this.verticalMenuItem.Size = new System.Drawing.Size(218, 30);
            this.verticalMenuItem.Text = ConstantCatalog.GetString(2876);
            this.verticalMenuItem.Click += new System.EventHandler(this.OnAddFourthIndicator);
            this.verticalMenuItem.CheckOnClick = true;
            this.verticalMenuItem.CheckedChanged += new System.EventHandler(this.OnAddFourthIndicatorSet);
            this.fourthIndicatorOneMenuItem.Name = ConstantCatalog.GetString(2903);
            this.fourthIndicatorOneMenuItem.Size = new System.Drawing.Size(218, 30);
            this.fourthIndicatorOneMenuItem.Text = ConstantCatalog.GetString(2486);
            this.fourthIndicatorOneMenuItem.Click += new System.EventHandler(this.OnSetFourthIndicatorOne);
            this.fourthIndicatorOneMenuItem.CheckOnClick = true;
            this.fourthIndicatorOneMenuItem.Checked = false;
            this.fourthIndicatorFourMenuItem.Name = ConstantCatalog.GetString(2940);
            this.fourthIndicatorFourMenuItem.Size = new System.Drawing.Size(218, 30);
            this.fourthIndicatorFourMenuItem.Text = ConstantCatalog.GetString(2362);
            this.fourthIndicatorFourMenuItem.Click += new System.EventHandler(this.OnSetFourthIndicatorFour);
            this.fourthIndicatorFourMenuItem.CheckOnClick = true;
            this.fourthIndicatorFourMenuItem.Checked = false;
            this.fourthIndicatorTwoMenuItem.Name = ConstantCatalog.GetString(2975);
            this.fourthIndicatorTwoMenuItem.Size = new System.Drawing.Size(218, 30);
            this.fourthIndicatorTwoMenuItem.Text = ConstantCatalog.GetString(2404);
            this.fourthIndicatorTwoMenuItem.Click += new System.EventHandler(this.OnSetFourthIndicatorTwo);
            this.fourthIndicatorTwoMenuItem.CheckOnClick = true;
            this.fourthIndicatorTwoMenuItem.Checked = false;
            this.fourthIndicatorThreeMenuItem.Name = ConstantCatalog.GetString(3010);
            this.fourthIndicatorThreeMenuItem.Size = new System.Drawing.Size(218, 30);
            this.fourthIndicatorThreeMenuItem.Text = ConstantCatalog.GetString(2444);
            this.fourthIndicatorThreeMenuItem.Click += new System.EventHandler(this.OnSetFourthIndicatorThree);
            this.fourthIndicatorThreeMenuItem.CheckOnClick = true;
            this.fourthIndicatorThreeMenuItem.Checked = false;
            this.verticalMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fourthIndicatorOneMenuItem,
                this.fourthIndicatorFourMenuItem,
                this.fourthIndicatorTwoMenuItem,
                this.fourthIndicatorThreeMenuItem});
            this.statusLabel.AutoSize = true;
            this.statusLabel.Font = new System.Drawing.Font(ConstantCatalog.GetString(456), 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.Location = new System.Drawing.Point(0, 0);
            this.statusLabel.Name = ConstantCatalog.GetString(3043);
            this.statusLabel.Padding = new System.Windows.Forms.Padding(5);
            this.statusLabel.Size = new System.Drawing.Size(244, 28);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = ConstantCatalog.GetString(3060);
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = false;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ContextMenuStrip = this.chartContextMenu;
            this.ControlBox = false;
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.horizontalScrollBar);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.helpProvider.SetHelpKeyword(this, ConstantCatalog.GetString(3117));
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(ConstantCatalog.GetString(3130))));
            this.Name = ConstantCatalog.GetString(3151);
            this.helpProvider.SetShowHelp(this, true);
            this.Text = ConstantCatalog.GetString(3151);
            this.Activated += new System.EventHandler(this.FormViewInstrumentPane_Activated);
            this.Deactivate += new System.EventHandler(this.FormViewInstrumentPane_Deactivate);
            this.Load += new System.EventHandler(this.FormViewInstrumentPane_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.friendlyTrendlineChart_DragDrop);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormViewInstrumentPane_Closed);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.TabView_DragEnter);
            this.Resize += new System.EventHandler(this.FormViewInstrumentPane_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.friendlyTrendlineChart_KeyDown);
            this.chartContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
