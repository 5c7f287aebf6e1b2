/*
 * User-data entity holding a named formula and a picks count, with a helper that reads the
 * component number from a formula of the form PCA(n).
 */
using System;

namespace VPModel
{
  public class Expression : UserDataEntity
  {
    private string name;
    private string formula;
    private int picks;

    public Expression()
    { }

    public override Entity New()
    {
      return new Expression();
    }

    public string Name
    { get { return name; } set { name = value; } }

    public string Formula
    { get { return formula; } set { formula = value; } }

    public int Picks
    { get { return picks; } set { picks = value; } }

    /// <summary>
    /// Returns 0 unless the formula starts with PCA and has parentheses around a whole number. For
    /// PCA(3), open is 3 and close is 5, so the substring starts at 4 with length 1 and gives 3;
    /// PCA() or PCA(x) gives 0.
    /// </summary>
    public int GetPCAComponent()
    {
      if (!formula.StartsWith("PCA"))
        return 0;

      var pcaOpenParen = formula.IndexOf('(');
      var pcaCloseParen = formula.IndexOf(')');

      if (pcaOpenParen == -1 || pcaCloseParen == -1)
        return 0;

      pcaOpenParen++;

      var pcaParam = formula.Substring(pcaOpenParen, pcaCloseParen - pcaOpenParen);

      if (pcaParam.Length == 0)
        return 0;

      try { return Convert.ToInt32(pcaParam); }
      catch (Exception) { return 0; }
    }

    new public Expression Clone()
    {
      return (Expression)MemberwiseClone();
    }

    public static void Copy(Expression source, Expression dest)
    {
      dest.id = source.id;
      dest.name = source.name;
      dest.formula = source.formula;
      dest.picks = source.picks;
    }
  }
}
