/*
 * Declares a callback type taking a view and a flag.
 */
namespace CyriRa;

/// <summary>
/// Handlers receive the target view and the applyToAll flag.
/// </summary>
public delegate void ApplyProperties(VPModel.View view, bool applyToAll);
