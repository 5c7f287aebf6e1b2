namespace VPHelper { class TrialX {} }
namespace VPHelper.Properties { class TrialX {} }
namespace VPProv { class TrialX {} }
namespace CyriRaMgr.SL.Slp { class TrialX {} }
namespace Common { class TrialX {} }
namespace CyriRaMgr { public class BackgroundResult { public System.Collections.Generic.List<VPModel.View> ViewsNotLoaded; } public class AppMgr { public class ProductUpdateInfo{} } }
