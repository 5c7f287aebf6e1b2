/*
 * View kinds; no member has value 2, and IntelliScanGrid is an alias of IntelliScan at 3.
 */
namespace Shared {
    public enum ViewType {
        Chart = 0,
        HistoryGrid,
        IntelliScan = 3,
		IntelliScanGrid = IntelliScan
    }
}
