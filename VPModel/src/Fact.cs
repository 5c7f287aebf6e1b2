/*
 * Holds the settings of one fact: its normalization and outlier band, scope, PCA flag, picks,
 * output flag and linked Expression. The describe methods turn these settings into display text.
 * Copy and Clone duplicate a fact, and both leave the Expression shared rather than copied.
 */
using System;

namespace VPModel
{
  /// <summary>
  /// This is the FannFact class.
  /// </summary>
  public class Fact : SystemEntity, ICheckable
  {
    private ENormalization normalization = ENormalization.Sigmoidal;
    private int outlierStdDev = 2; // FANN OUTLIER MIN/MAX DEFAULTS TO +/- 2 STD DEV
    private long fannId;
    private long expressionId;
    private bool isOutput;
    private bool isChecked;
    private EScope scope;
    private bool isPCAInput;
    private int picks;
    private Expression expression;
    /// <summary>
    /// Exposed through MaxPicks; the Picks setter itself stores any value.
    /// </summary>
    private static readonly int maxPicks = 9999;

    public static int MaxPicks { get { return maxPicks; } }

    public Fact()
    { }

    public override Entity New()
    {
      return new Fact();
    }

    public long FannId
    { get { return fannId; } set { fannId = value; } }

    public long ExpressionId
    { get { return expressionId; } set { expressionId = value; } }

    public ENormalization Normalization
    { get { return normalization; } set { normalization = value; } }

    public int OutlierStdDev
    { get { return outlierStdDev; } set { outlierStdDev = value; } }

    public bool IsOutput
    { get { return isOutput; } set { isOutput = value; } }

    public bool IsChecked
    { get { return isChecked; } set { isChecked = value; } }

    public EScope Scope
    { get { return scope; } set { scope = value; } }

    public bool IsPCAInput
    { get { return isPCAInput; } set { isPCAInput = value; } }

    public int Picks
    { get { return picks; } set { picks = value; } }

    /// <summary>
    /// The PCA flag takes precedence over scope, so a PCA input reads PCA whatever its scope is.
    /// </summary>
    public string GetScopeDesc()
    {
      if (isPCAInput)
        return "PCA";

      switch (scope)
      {
        case EScope.PrimaryMarket: return "Primary";
        case EScope.Intermarkets: return "Intermarket";
        case EScope.Both: return "All Markets";
        default: return "Unknown";
      }
    }

    /// <summary>
    /// Sigmoidal with 2 gives Sigmoid +/- 2. A deviation of 0 or less drops the suffix, and an
    /// unlisted normalization leaves the name empty.
    /// </summary>
    public static string GetNormalizeDesc(ENormalization eNormalization, int outStdDev)
    {
      string nDesc = String.Empty;

      switch (eNormalization)
      {
        case ENormalization.None: nDesc = "None"; break;
        case ENormalization.Linear: nDesc = "Linear"; break;
        case ENormalization.ZScore: nDesc = "ZScore"; break;
        case ENormalization.Sigmoidal: nDesc = "Sigmoid"; break;
      }

      if (outStdDev > 0)
        nDesc += " +/- " + outStdDev.ToString();

      return nDesc;
    }

    public string GetNormalizeDesc()
    {
      return GetNormalizeDesc(normalization, outlierStdDev);
    }

    public Expression Expression
    {
      get { return expression; }
      set { expression = value; }
    }

    /// <summary>
    /// Shallow copy, so the clone refers to the same Expression object.
    /// </summary>
    new public Fact Clone()
    {
      return (Fact)MemberwiseClone();
    }

    /// <summary>
    /// Copies every field except the inherited dirty flag into an existing instance. The Expression
    /// reference is shared, not duplicated.
    /// </summary>
    public static void Copy(Fact source, Fact dest)
    {
      dest.id = source.id;
      dest.fannId = source.fannId;
      dest.expressionId = source.expressionId;
      dest.normalization = source.normalization;
      dest.outlierStdDev = source.outlierStdDev;
      dest.isOutput = source.isOutput;
      dest.isChecked = source.isChecked;
      dest.scope = source.scope;
      dest.expression = source.expression;
      dest.isPCAInput = source.isPCAInput;
      dest.picks = source.picks;
    }
  }
}
