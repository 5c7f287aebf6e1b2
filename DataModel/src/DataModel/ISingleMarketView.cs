/*
 * Declares a view bound to one settable symbol; unlike the other views, it does not extend IView.
 */
using Shared;

namespace DataModel
{
  public interface ISingleMarketView
  {
    Symbol Symbol { get; set; }
  }
}
