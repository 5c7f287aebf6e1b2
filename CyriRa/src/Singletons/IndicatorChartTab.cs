using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

using Steema.TeeChart;
using Steema.TeeChart.Tools;

using CyriRa;
using VPModel;
using VPUI;
using GaldaZa;

namespace Singletons {

  internal sealed partial class IndicatorChartTab : CyriRa.TabView {

    private SortedList<EIndicatorUnit, SortedList<ChartIndicator, AxisSubLineGroup>> indicatorsByUnit;
    private ChartIndicator candleIndicator;
    private ChartIndicator firstBandIndicator;
    private ChartIndicator secondBandIndicator;
    private ChartIndicator selectedIndicator;
    private Dictionary<object, ChartIndicator> indicatorsByKey;
    private bool isInitialized;
    private string captionText;
    private readonly string chartHeaderText;
    private SeriesBandTool bandTool;
    private SeriesBandTool lowerBandTool;
    private ContractData contractData;
    private ContractData previousContract;
    private int leftMargin;
    private Axis leftAxis2;
    private Axis leftAxis;
    private Axis topAxis;
    private Axis bottomAxis;
    private Axis secondaryLeftAxis;
    private Axis secondaryRightAxis;
    private Axis volumeAxis;
    private Axis indicatorAxis;
    private Axis dateAxis;
    private Axis priceAxis;
    private Axis marginAxis;
    private Axis auxiliaryAxis;
    private double bandWidth;
    private bool dateLabelsDrawn;
    private Dictionary<Guid, LineStyleHolder> trendLinesById;
    private SortedList<SeriesBandTool, Guid> bandToolIds;
    private TrendLineController chartSettings;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.HelpProvider helpProvider;
    private System.Windows.Forms.HScrollBar horizontalScrollBar;
    private Steema.TeeChart.TChart chart;
    private CursorTool cursorTool;
    private System.Windows.Forms.ContextMenuStrip chartContextMenu;
    private System.Windows.Forms.ToolStripMenuItem propertiesMenuItem;
    private System.Windows.Forms.ToolStripMenuItem subMenuItem;
    private System.Windows.Forms.ToolStripMenuItem subMenuFirstItem;
    private System.Windows.Forms.ToolStripMenuItem subMenuSecondItem;
    private System.Windows.Forms.ToolTip tooltip;
    private System.Windows.Forms.ToolStripMenuItem refreshMenuItem;
    private System.Windows.Forms.Label statusLabel;
    private System.Windows.Forms.ToolStripMenuItem removeTrendLineMenuItem;
    private System.Windows.Forms.ToolStripMenuItem placeholderMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem placeholderMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem flatMenuItem;
    private System.Windows.Forms.ToolStripMenuItem firstIndicatorOneMenuItem;
    private System.Windows.Forms.ToolStripMenuItem firstIndicatorTwoMenuItem;
    private System.Windows.Forms.ToolStripMenuItem firstIndicatorThreeMenuItem;
    private System.Windows.Forms.ToolStripMenuItem firstIndicatorFourMenuItem;
    private System.Windows.Forms.ToolStripMenuItem rayMenuItem;
    private System.Windows.Forms.ToolStripMenuItem secondIndicatorOneMenuItem;
    private System.Windows.Forms.ToolStripMenuItem secondIndicatorTwoMenuItem;
    private System.Windows.Forms.ToolStripMenuItem secondIndicatorThreeMenuItem;
    private System.Windows.Forms.ToolStripMenuItem secondIndicatorFourMenuItem;
    private System.Windows.Forms.ToolStripMenuItem extendedMenuItem;
    private System.Windows.Forms.ToolStripMenuItem thirdIndicatorOneMenuItem;
    private System.Windows.Forms.ToolStripMenuItem thirdIndicatorTwoMenuItem;
    private System.Windows.Forms.ToolStripMenuItem thirdIndicatorThreeMenuItem;
    private System.Windows.Forms.ToolStripMenuItem thirdIndicatorFourMenuItem;
    private System.Windows.Forms.ToolStripMenuItem verticalMenuItem;
    private System.Windows.Forms.ToolStripMenuItem fourthIndicatorOneMenuItem;
    private System.Windows.Forms.ToolStripMenuItem fourthIndicatorTwoMenuItem;
    private System.Windows.Forms.ToolStripMenuItem fourthIndicatorThreeMenuItem;
    private System.Windows.Forms.ToolStripMenuItem fourthIndicatorFourMenuItem;
    private System.Windows.Forms.ToolStripMenuItem opportunityCalculatorMenuItem;
    private System.Windows.Forms.ToolStripMenuItem maximizeMenuItem;
    private System.Windows.Forms.ToolStripMenuItem restoreMenuItem;
    private System.Windows.Forms.ToolStripMenuItem drawLineMenuItem;
    private System.Windows.Forms.ToolStripSeparator firstSeparator;
    private System.Windows.Forms.ToolStripSeparator secondSeparator;

    /// <summary>
    /// Constructor.
    /// </summary>
    public IndicatorChartTab()
      : base() {
      indicatorsByUnit = new SortedList<EIndicatorUnit, SortedList<ChartIndicator, AxisSubLineGroup>>();
      indicatorsByKey = new Dictionary<object, ChartIndicator>();
      string copyright = UiResources.CyriRaCopyrightFooter;
      DateTime now = DateTime.Now;
      captionText = string.Format(copyright, now.Year);
      bandTool = new Steema.TeeChart.Tools.SeriesBandTool();
      lowerBandTool = new Steema.TeeChart.Tools.SeriesBandTool();
      trendLinesById = new Dictionary<Guid, LineStyleHolder>();
      bandToolIds = new SortedList<Steema.TeeChart.Tools.SeriesBandTool, Guid>(new SeriesBandToolComparer());

      InitializeComponent();
      chartSettings = new TrendLineController(chart, this);
      helpProvider.HelpNamespace = FormMain.HelpFileName;

      FormMain.Instance.EnableChildClose(this, false);
      chartHeaderText = GaldaZa.Utility.ProductName;

      base.ExportableTChart = true;
      chart.Visible = false;

      chart.Aspect.View3D = false;
      chart.Chart.iOpenGL = true;
      chart.Graphics3D.TextAntiAliasing = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      chart.Graphics3D.BufferStyle = Steema.TeeChart.Drawing.BufferStyle.DoubleBuffer;
      chart.Graphics3D.SmoothingMode = global::System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      chart.Header.Font.Color = Color.FromKnownColor(KnownColor.ControlText);
    }

    public override bool ControlVisible {
      get {
        return (!this.IsDisposed && chart != null && chart.Visible && chart.IsHandleCreated);
      }
    }

    private static bool disableLineDrawingFlag = false;
    public static bool DisableLineDrawing {
      get { return disableLineDrawingFlag; }
      set { disableLineDrawingFlag = value; }
    }

    private static System.Drawing.Printing.PrintDocument printDocument = null;
    public override System.Drawing.Printing.PrintDocument PrintDocument {
      get {
        if (printDocument != null) {
          // Must restore the page settings and print in landscape orientation.
          this.chart.Printer.PrintDocument.DefaultPageSettings = printDocument.DefaultPageSettings;
          this.chart.Printer.PrintDocument.PrinterSettings = printDocument.PrinterSettings;
          this.chart.Printer.Landscape = true;
        }
        return printDocument = this.chart.Printer.PrintDocument;
      }
    }

    /// <summary>
    /// This method applies the print page settings to the printer of the main
    /// form's chart.
    /// </summary>
    public override void ApplyPageSettings() {
      chart.Printer.MarginLeft =
        printDocument.DefaultPageSettings.Margins.Left;
      chart.Printer.MarginTop =
        printDocument.DefaultPageSettings.Margins.Top;
      chart.Printer.MarginRight =
        printDocument.DefaultPageSettings.Margins.Right;
      chart.Printer.MarginBottom =
        printDocument.DefaultPageSettings.Margins.Bottom;
      chart.Printer.Landscape =
        printDocument.DefaultPageSettings.Landscape;
      chart.BottomAxisLabelsRect = true;
    }

    /// <summary>
    /// This functions starts the process of zooming in or out of the chart when
    /// the user presses any of the zoom buttons.
    /// </summary>
    /// <param name="applyZoomType">Specifies whether to zoom in or to zoom out of the
    /// chart.</param>	
    public override void ApplyZoom(VPModel.View.applyZoomType applyZoomType) {
      // the zoom step the button asks for, and the range it shows
      if (applyZoomType == VPModel.View.applyZoomType.In ? View.ZoomIn() : View.ZoomOut()) {
        View.Chart.SetDisplayRangeForZoom();
        View.ApplyDisplayRange();
      }
      View.Chart.SetZoomForDisplayRange();
      this.Reset();
      IsDirty = true;
      return;
    }

    /// <summary>
    /// This function puts the chart on the windows clip-board.
    /// </summary>
    public void CopyChartToClipboard() {
      if (this.chart.Visible) {
        Steema.TeeChart.Tools.Annotation annotation = new Steema.TeeChart.Tools.Annotation(this.chart.Chart);
        Pen pen = new Pen(Color.Black);
        Graphics graphics = null;
        Bitmap chartImage = null;
        Image logo = UiResources.VPLogo;
        try {
          annotation.Shape.Brush.Color = Color.FromArgb(0, annotation.Shape.Brush.Color);
          DateTime now = DateTime.Now;
          annotation.Text = string.Format(UiResources.CyriRaCopyright, now.Year);
          Rectangle chartRect = this.chart.Chart.ChartRect;
          annotation.Left = chartRect.Left + 30;
          annotation.Top = chartRect.Bottom - 80;

          chartImage = chart.Bitmap;

          Size size = new Size(chartImage.Size.Width, chartImage.Size.Height + logo.Size.Height);
          Bitmap bitmap = new Bitmap(size.Width, size.Height);
          graphics = Graphics.FromImage(bitmap);
          graphics.SmoothingMode = SmoothingMode.HighQuality;
          graphics.FillRectangle(Brushes.White, 0, 0, size.Width, size.Height);
          pen.Width = 1;
          graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
          graphics.DrawRectangle(pen, new Rectangle(0, 0, size.Width - 1, size.Height - 1));
          graphics.DrawImage(logo, (size.Width / 2) - (logo.Size.Width / 2), 0);
          graphics.DrawImage(chartImage, 0, logo.Size.Height);
          Clipboard.SetDataObject(bitmap);
        } catch (Exception exc) {
          VPUI.UI.ShowError(this, string.Format(UiResources.CyriRaUnableToCopyToClipboard, exc));
        } finally {
          if (annotation != null) annotation.Dispose();
          if (pen != null) pen.Dispose();
          if (graphics != null) graphics.Dispose();
          if (chartImage != null) chartImage.Dispose();
          if (logo != null) logo.Dispose();
        }
      }
    }

    public override void FinishReplaceContract() {
      this.cursorTool.XValue = 0d;
      this.chart.Enabled = true;
      this.chart.Visible = true;
      base.FinishReplaceContract();
      this.UpdateCursorStyle();

      this.chartSettings.Initialize();
      this.cursorTool.Change +=
        new Steema.TeeChart.Tools.CursorChangeEventHandler(this.OnCursorChanged);
    }

    /// <summary>
    /// This function moves the view to the previous page and updates its zoom.
    /// </summary>
    private void ResetViewState() {
      this.View.PrevPage();
      this.View.Chart.SetZoomForDisplayRange();
#if OTHERPRODUCT
      this.View.Zoom.Reset();
#endif
    }

    /// <summary>
    /// This function displaying the previous set of datapoints in the chart.
    /// </summary>
    public override void PrevPage() {
      this.ResetViewState();
      IsDirty = true;
      this.chart.AutoRepaint = true;
      this.UpdateScrollBar();
      this.HandleScroll(null, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.EndScroll, this.horizontalScrollBar.Value));
    }

    /// <summary>
    /// This function moves the view to the next page and updates its zoom.
    /// </summary>
    private void RefreshViewState() {
      this.View.NextPage();
      this.View.Chart.SetZoomForDisplayRange();
#if OTHERPRODUCT
      this.View.Zoom.Reset();
#endif
    }

    /// <summary>
    /// This function displaying the next set of datapoints in the chart.
    /// </summary>
    public override void NextPage() {
      this.RefreshViewState();
      IsDirty = true;
      this.chart.AutoRepaint = true;
      this.UpdateScrollBar();
      this.HandleScroll(null, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.EndScroll, this.horizontalScrollBar.Value));
    }

    /// <summary>
    /// Opens a dialog box for editing the parameters of the selected trend line.
    /// Once the user confirms, the properties are applied to the chart.
    /// </summary>
    public override void Properties() {

      System.Guid trendLineId = this.chartSettings.SelectedTrendLineId;
      IndicatorSettingsForm dialog = new IndicatorSettingsForm(this.View.Clone(), trendLineId);
      try {
        dialog.ApplyPropertiesChanged += this.applyPropertiesDelegate;
        if (dialog.ShowDialog() == DialogResult.OK) {
          this.RunApplyProperties(dialog.View, false);
        }
        dialog.ApplyPropertiesChanged -= this.applyPropertiesDelegate;
      } finally {
        if (dialog != null) dialog.Dispose();
      }
    }
  }
}
